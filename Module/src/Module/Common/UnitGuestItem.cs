using Module.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Module.Common
{
    /// <summary>
    /// Informações de visitante da unidade <see cref="UnitGuestItem"/>
    /// </summary>
    [Serializable]
    public class UnitGuestItem
    {
        /// <summary>
        /// This is never assigned in this class. Until something sets it, the status properties
        /// throw when they call Contains on it.
        /// </summary>
        private static List<string> _idAccessControlsRef;

        /// <summary>
        /// Construtor padrão <see cref="UnitGuestItem"/>
        /// </summary>
        public UnitGuestItem()
        {
            // The list starts empty, so AccessStatus reports "not registered" and AccessAllowed
            // falls back to whether USR_ID is set.
            AccessControlItems = new List<UnitGuestAccessControlItem>();
            ArrivalType = new ArrivalType();
            UGT_DATEENTRY = default(DateTime);
            UserInfo = new UserGuestInfo();
        }

        /// <summary>
        /// Controle de Acesso (FW_UNITGUEST_ACCESSCONTROL) <see cref="AccessControlItems"/>
        /// </summary>
        public List<UnitGuestAccessControlItem> AccessControlItems
        {
            get; set;
        }

        /// <summary>
        /// Cor do status do acesso <see cref="AccessStatusColor" />
        /// </summary>
        public string AccessStatusColor
        {
            get
            {
                string result = string.Empty;
                // Color and text are produced only for roles listed in IdAccessControlsRef. Every
                // other role gets an empty string.
                if (IdAccessControlsRef.Contains(ROL_ID))
                {
                    // A null list is not treated as empty here: Count gives null, which does not
                    // equal 0, so it falls through to HasAccessAllowed.
                    if (AccessControlItems?.Count == 0)
                    {
                        result = "#4B4B51";
                    }
                    else if (HasAccessAllowed)
                    {
                        result = "#0EAE19";
                    }
                    else
                    {
                        result = "#FF0000";
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Texto do status do acesso <see cref="AccessStatusText"/>
        /// </summary>
        public string AccessStatusText
        {
            get
            {
                string result = string.Empty;
                // The same three-way rule as AccessStatusColor, so the text and the color always
                // agree.
                if (IdAccessControlsRef.Contains(ROL_ID))
                {
                    if (AccessControlItems?.Count == 0)
                    {
                        result = "ACESSO NÃO CADASTRADO";
                    }
                    else if (HasAccessAllowed)
                    {
                        result = "ACESSO PERMITIDO";
                    }
                    else
                    {
                        result = "ACESSO NÃO PERMITIDO";
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Alerta de chegada (FW_UNITGUEST.UGT_ALERT_ARRIVAL) <see cref="AlertArrival"/>
        /// </summary>
        public bool AlertArrival
        {
            get
            {
                return UGT_ALERT_ARRIVAL == "Y";
            }
        }

        /// <summary>
        /// Descrição da liberação <see cref="AllowedPeriodDescription"/>
        /// </summary>
        public string AllowedPeriodDescription
        {
            // One block per access control item. A date or hour counts as unset when it is null or
            // DateTime.MinValue. Line breaks are turned into <br/> for HTML display.
            get
            {
                StringBuilder result = new StringBuilder();
                foreach (UnitGuestAccessControlItem controlItem in AccessControlItems)
                {
                    if (controlItem.GAC_DATEENTRY.HasValue
                        && controlItem.GAC_DATEENTRY.Value != DateTime.MinValue
                        && controlItem.GAC_DATEEXIT.HasValue
                        && controlItem.GAC_DATEEXIT.Value != DateTime.MinValue)
                    {
                        result.AppendLine(string.Format("- Período: {0} a {1}",
                            controlItem.GAC_DATEENTRY.Value.ToString("dd/MM/yyyy"),
                            controlItem.GAC_DATEEXIT.Value.ToString("dd/MM/yyyy")));
                    }
                    else
                    {
                        if (controlItem.GAC_DATEENTRY.HasValue
                            && controlItem.GAC_DATEENTRY.Value != DateTime.MinValue)
                            result.AppendLine(string.Format("- Data início: {0}",
                                controlItem.GAC_DATEENTRY.Value.ToString("dd/MM/yyyy")));
                        else
                            result.AppendLine("- Data início: Indeterminado");

                        if (controlItem.GAC_DATEEXIT.HasValue
                            && controlItem.GAC_DATEEXIT.Value != DateTime.MinValue)
                            result.AppendLine(string.Format("- Data fim: {0}",
                                controlItem.GAC_DATEEXIT.Value.ToString("dd/MM/yyyy")));
                        else
                            result.AppendLine("- Data fim: Indeterminado");
                    }

                    string weekOfDays = controlItem.DisplayWeekOfDaysFormated;
                    if (!string.IsNullOrEmpty(weekOfDays))
                        result.AppendLine(string.Format("- Dias da Semana: {0}", weekOfDays));

                    if (controlItem.GAC_HOURENTRY.HasValue
                        && controlItem.GAC_HOURENTRY.Value != DateTime.MinValue
                        && controlItem.GAC_HOUREXIT.HasValue
                        && controlItem.GAC_HOUREXIT.Value != DateTime.MinValue)
                    {
                        result.AppendLine(string.Format("- Horário: {0} às {1}",
                            controlItem.GAC_HOURENTRY.Value.ToString("HH:mm"),
                            controlItem.GAC_HOUREXIT.Value.ToString("HH:mm")));
                    }
                    else
                    {
                        if (controlItem.GAC_HOURENTRY.HasValue
                            && controlItem.GAC_HOURENTRY.Value != DateTime.MinValue)
                            result.AppendLine(string.Format("- Hora inicial: {0}",
                                controlItem.GAC_HOURENTRY.Value.ToString("HH:mm")));
                        else
                            result.AppendLine("- Hora inicial: Indeterminado");

                        if (controlItem.GAC_HOUREXIT.HasValue
                            && controlItem.GAC_HOUREXIT.Value != DateTime.MinValue)
                            result.AppendLine(string.Format("- Hora final: {0}",
                                controlItem.GAC_HOUREXIT.Value.ToString("HH:mm")));
                        else
                            result.AppendLine("- Hora final: Indeterminado");
                    }
                }

                string output = result.ToString();
                if (!string.IsNullOrEmpty(output))
                    output = output.Replace("\r\n", "<br/>");

                return output;
            }
        }

        /// <summary>
        /// Tipo da chegada (CED_ARRIVALTYPE) <see cref="ArrivalType"/>
        /// </summary>
        public ArrivalType ArrivalType
        {
            get; set;
        }

        /// <summary>
        /// Identificador da Chegada (API9_ARRIVALTYPE) <see cref="ART_ID"/>
        /// </summary>
        public string ART_ID
        {
            get; set;
        }
        public string CNB_ID
        {
            get; set;
        }
        public string CNB_NAME
        {
            get; set;
        }
        public string CNU_ID
        {
            get; set;
        }
        public string CNU_NAME
        {
            get; set;
        }
        public string CON_ID
        {
            get; set;
        }

        /// <summary>
        /// Unidades (CONDOUNIT) <see cref="CondoUnits"/>
        /// </summary>
        public List<CondoUnitItem> CondoUnits
        {
            get; set;
        }

        /// <summary>
        /// Fuso horário do condomínio <see cref="CondoTimeZone"/>
        /// </summary>
        public string CondoTimeZone
        {
            get; set;
        }

        /// <summary>
        /// Identifica se na data atual possui acesso a porta liberada <see cref="HasAccessAllowed"/>
        /// </summary>
        public bool HasAccessAllowed
        {
            // CondoTimeZone must be a Windows time zone id. An unknown id makes
            // FindSystemTimeZoneById throw.
            get
            {
                DateTime currentDate = DateTime.Now;
                if (!string.IsNullOrEmpty(CondoTimeZone))
                    currentDate = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById(CondoTimeZone));

                return AccessAllowed(currentDate);
            }
        }

        /// <summary>
        /// Lista de IDs de tipo onde possui o controle de acesso <see cref="IdAccessControlsRef"/>
        /// </summary>
        public static List<string> IdAccessControlsRef
        {
            get
            {
                return _idAccessControlsRef;
            }
        }

        public string ROL_ID
        {
            get; set;
        }

        /// <summary>
        /// Alerta de chegada (FW_UNITGUEST.UGT_ALERT_ARRIVAL) <see cref="UGT_ALERT_ARRIVAL"/>
        /// </summary>
        public string UGT_ALERT_ARRIVAL
        {
            get; set;
        }

        /// <summary>
        /// Data de Entrada da Unidade (FW_UNITGUEST.UGT_DATEENTRY) <see cref="UGT_DATEENTRY"/>
        /// </summary>
        public DateTime UGT_DATEENTRY
        {
            get; set;
        }

        /// <summary>
        /// Data de Saída da Unidade (FW_UNITGUEST.UGT_DATEEXIT) <see cref="UGT_DATEEXIT"/>
        /// </summary>
        public DateTime UGT_DATEEXIT
        {
            get; set;
        }

        /// <summary>
        /// Descrição (FW_UNITGUEST.UGT_DESC) <see cref="UGT_DESC"/>
        /// </summary>
        public string UGT_DESC
        {
            get; set;
        }

        /// <summary>
        /// Documento de Identificação (FW_UNITGUEST.UGT_DOCUMENT) <see cref="UGT_DOCUMENT"/>
        /// </summary>
        public string UGT_DOCUMENT
        {
            get; set;
        }

        /// <summary>
        /// Identificador Único (FW_UNITGUEST.UGT_ID) <see cref="UGT_ID"/>
        /// </summary>
        public string UGT_ID
        {
            get; set;
        }

        /// <summary>
        /// Identificador do Usuário (FW_UNITGUEST.UGT_USR_ID) <see cref="UGT_USR_ID"/>
        /// </summary>
        public string UGT_USR_ID
        {
            get; set;
        }

        /// <summary>
        /// Descriptivo das unidades <see cref="UnitName"/>
        /// </summary>
        public string UnitName
        {
            get; set;
        }

        /// <summary>
        /// Informações do visitante <see cref="UserInfo"/>
        /// </summary>
        public UserGuestInfo UserInfo
        {
            get; set;
        }

        public string USR_ID
        {
            get; set;
        }

        #region Métodos Privados

        /// <summary>
        /// With no items, the result depends only on USR_ID. Otherwise the items are combined with
        /// OR: the first item that passes every check grants access, and each failing check resets
        /// the result and moves to the next item.
        /// </summary>
        private bool AccessAllowed(DateTime dateRef)
        {
            bool result = !string.IsNullOrEmpty(USR_ID);

            if (AccessControlItems != null && AccessControlItems.Count > 0)
            {
                DayOfWeek dayOfWeek = dateRef.DayOfWeek;
                // Seconds are kept here, while the hour limits below use :00 for the start and :59
                // for the end, so the whole end minute counts as allowed.
                TimeSpan time = new TimeSpan(dateRef.Hour, dateRef.Minute, dateRef.Second);
                foreach (UnitGuestAccessControlItem condoAccessItem in AccessControlItems)
                {
                    // Inicialmente como verdadeiro para permitir acesso caso nenhum dos parametros estejam parametrizados.
                    result = true;

                    // Caso não possua o parametro de data e de horário de entrada, inicialmente, define acesso ao registro. 
                    // An item that restricts only the days goes on to the day check.
                    if ((condoAccessItem.GAC_DATEENTRY == null || condoAccessItem.GAC_DATEENTRY == DateTime.MinValue)
                        && (condoAccessItem.GAC_DATEEXIT == null || condoAccessItem.GAC_DATEEXIT == DateTime.MinValue)
                        && (condoAccessItem.GAC_HOURENTRY == null || condoAccessItem.GAC_HOURENTRY == DateTime.MinValue)
                        && (condoAccessItem.GAC_HOUREXIT == null || condoAccessItem.GAC_HOUREXIT == DateTime.MinValue)
                        && (!condoAccessItem.GAC_DAYSOFWEEK.HasValue || condoAccessItem.GAC_DAYSOFWEEK.Value.AllWeek()))
                    {
                        // Verifica se não possui algum parametro, para definir acesso ao registro.
                        break;
                    }

                    // Valida o dia da semana permitido
                    if (condoAccessItem.GAC_DAYSOFWEEK is DayOfWeekType allowedDays && !allowedDays.HasFlag(ConvertToDayOfWeekType(dayOfWeek)))
                    {
                        result = false;
                        continue;
                    }

                    DateTime? dateFrom = null;
                    DateTime? dateTo = null;

                    // Obtém os parametros preenchidos de data e horário de entrada e saída
                    if (condoAccessItem.GAC_DATEENTRY != null
                        && condoAccessItem.GAC_DATEENTRY.Value.Date != DateTime.MinValue.Date)
                    {
                        // The entry hour is folded into the start date, so the first day starts at
                        // that hour. The hour window is also applied to every day below.
                        if (condoAccessItem.GAC_HOURENTRY != null)
                            dateFrom = new DateTime(condoAccessItem.GAC_DATEENTRY.Value.Year,
                                condoAccessItem.GAC_DATEENTRY.Value.Month,
                                condoAccessItem.GAC_DATEENTRY.Value.Day,
                                condoAccessItem.GAC_HOURENTRY.Value.Hour,
                                condoAccessItem.GAC_HOURENTRY.Value.Minute,
                                0);
                        else
                            dateFrom = new DateTime(condoAccessItem.GAC_DATEENTRY.Value.Year,
                                condoAccessItem.GAC_DATEENTRY.Value.Month,
                                condoAccessItem.GAC_DATEENTRY.Value.Day,
                                0,
                                0,
                                0);
                    }

                    if (condoAccessItem.GAC_DATEEXIT != null
                        && condoAccessItem.GAC_DATEEXIT.Value.Date != DateTime.MinValue.Date)
                    {
                        if (condoAccessItem.GAC_HOUREXIT != null)
                            dateTo = new DateTime(condoAccessItem.GAC_DATEEXIT.Value.Year,
                                condoAccessItem.GAC_DATEEXIT.Value.Month,
                                condoAccessItem.GAC_DATEEXIT.Value.Day,
                                condoAccessItem.GAC_HOUREXIT.Value.Hour,
                                condoAccessItem.GAC_HOUREXIT.Value.Minute,
                                59);
                        else
                            dateTo = new DateTime(condoAccessItem.GAC_DATEEXIT.Value.Year,
                                condoAccessItem.GAC_DATEEXIT.Value.Month,
                                condoAccessItem.GAC_DATEEXIT.Value.Day,
                                23,
                                59,
                                59);
                    }

                    // Valida se a data de referência está no período parametrizado
                    if (dateFrom != null
                        && dateRef < dateFrom)
                    {
                        result = false;
                        continue;
                    }

                    // An exit date without an hour runs through 23:59:59 of that day.
                    if (dateTo != null
                        && dateRef > dateTo)
                    {
                        result = false;
                        continue;
                    }

                    // Obtém horário de acesso
                    TimeSpan? timeFrom = null;
                    TimeSpan? timeTo = null;
                    if (condoAccessItem.GAC_HOURENTRY != null)
                        timeFrom = new TimeSpan(condoAccessItem.GAC_HOURENTRY.Value.Hour,
                            condoAccessItem.GAC_HOURENTRY.Value.Minute,
                            0);

                    if (condoAccessItem.GAC_HOUREXIT != null)
                        timeTo = new TimeSpan(condoAccessItem.GAC_HOUREXIT.Value.Hour,
                            condoAccessItem.GAC_HOUREXIT.Value.Minute,
                            59);

                    // Valida se o horario de referência está no período parametrizado
                    // An exit hour before the entry hour makes the window run past midnight.
                    if (timeFrom != null
                        && time < timeFrom.Value
                        && !(timeTo < timeFrom && time <= timeTo))
                    {
                        result = false;
                        continue;
                    }

                    if (timeTo != null
                        && time > timeTo.Value
                        && !(timeTo < timeFrom && time >= timeFrom))
                    {
                        result = false;
                        continue;
                    }

                    // Caso permitido - encerra a validação - caso contrario, o laço continua percorrendo os registros e valida novamente.
                    if (result)
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Maps framework days onto flag values. Every value not listed, including Saturday, falls
        /// to Sabado.
        /// </summary>
        public DayOfWeekType ConvertToDayOfWeekType(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return DayOfWeekType.Domingo;

                case DayOfWeek.Monday:
                    return DayOfWeekType.Segunda;

                case DayOfWeek.Tuesday:
                    return DayOfWeekType.Terca;

                case DayOfWeek.Wednesday:
                    return DayOfWeekType.Quarta;

                case DayOfWeek.Thursday:
                    return DayOfWeekType.Quinta;

                case DayOfWeek.Friday:
                    return DayOfWeekType.Sexta;
            }

            return DayOfWeekType.Sabado;
        }

        /// <summary>
        /// The inverse mapping. A combined or unknown flag value returns Saturday.
        /// </summary>
        public DayOfWeek ConvertToDayOfWeek(DayOfWeekType dayOfWeekType)
        {
            switch (dayOfWeekType)
            {
                case DayOfWeekType.Domingo:
                    return DayOfWeek.Sunday;

                case DayOfWeekType.Segunda:
                    return DayOfWeek.Monday;

                case DayOfWeekType.Terca:
                    return DayOfWeek.Tuesday;

                case DayOfWeekType.Quarta:
                    return DayOfWeek.Wednesday;

                case DayOfWeekType.Quinta:
                    return DayOfWeek.Thursday;

                case DayOfWeekType.Sexta:
                    return DayOfWeek.Friday;
            }

            return DayOfWeek.Saturday;
        }

        #endregion Métodos Privados
    }

    /// <summary>
    /// Controle de Acesso (FW_UNITGUEST_ACCESSCONTROL) <see cref="UnitGuestAccessControlItem"/>
    /// </summary>
    [Serializable]
    public class UnitGuestAccessControlItem
    {
        private DayOfWeekType? _GAC_DAYSOFWEEK;
        private string _displayWeekOfDaysFormated;

        /// <summary>
        /// Construtor padrão <see cref="UnitGuestAccessControlItem"/>
        /// </summary>
        public UnitGuestAccessControlItem()
        {
            // This creates a fresh UnitGuestItem, whose constructor builds an empty item list, so
            // there is no recursion. The parent constructor replaces it.
            UnitGuestItem = new UnitGuestItem();
            DaysOfWeek = new List<string>();
            // The default allows the whole week, so a new item does not restrict days until it is
            // changed.
            _GAC_DAYSOFWEEK = DayOfWeekTypeExtension.GetAllWeek();
        }

        /// <summary>
        /// Construtor com parent UnitGuestItem <see cref="UnitGuestAccessControlItem(UnitGuestItem)"/>
        /// </summary>
        public UnitGuestAccessControlItem(UnitGuestItem parent)
            : this()
        {
            UnitGuestItem = parent;
        }

        /// <summary>
        /// Identificador Único (FW_UNITGUEST_ACCESSCONTROL.GAC_ID) <see cref="GAC_ID"/>
        /// </summary>
        public string GAC_ID
        {
            get; set;
        }

        /// <summary>
        /// Identificador Único (FW_UNITGUEST_ACCESSCONTROL.UGT_ID) <see cref="UGT_ID"/>
        /// </summary>
        public string UGT_ID
        {
            get; set;
        }

        /// <summary>
        /// Dias da semana <see cref="GAC_DAYSOFWEEK"/>
        /// </summary>
        public DayOfWeekType? GAC_DAYSOFWEEK
        {
            get
            {
                return _GAC_DAYSOFWEEK;
            }
            set
            {
                _GAC_DAYSOFWEEK = value;
            }
        }

        /// <summary>
        /// Data de Entrada da Unidade (FW_UNITGUEST_ACCESSCONTROL.GAC_DATEENTRY) <see cref="GAC_DATEENTRY"/>
        /// </summary>
        public DateTime? GAC_DATEENTRY
        {
            get; set;
        }

        /// <summary>
        /// Data de Saída da Unidade (FW_UNITGUEST_ACCESSCONTROL.GAC_DATEEXIT) <see cref="GAC_DATEEXIT"/>
        /// </summary>
        public DateTime? GAC_DATEEXIT
        {
            get; set;
        }

        /// <summary>
        /// Identifica se o período está indefinido <see cref="UndefinedDate"/>
        /// </summary>
        public bool UndefinedDate
        {
            get
            {
                // A DateTime.MinValue counts as defined here, even though the display and the
                // access checks treat it as unset.
                return !GAC_DATEENTRY.HasValue && !GAC_DATEEXIT.HasValue;
            }
        }

        /// <summary>
        /// Horário de Entrada da Unidade (FW_UNITGUEST_ACCESSCONTROL.GAC_HOURENTRY) <see cref="GAC_HOURENTRY"/>
        /// </summary>
        public DateTime? GAC_HOURENTRY
        {
            get; set;
        }

        /// <summary>
        /// Horário de Saída da Unidade (FW_UNITGUEST_ACCESSCONTROL.GAC_HOUREXIT) <see cref="GAC_HOUREXIT"/>
        /// </summary>
        public DateTime? GAC_HOUREXIT
        {
            get; set;
        }

        /// <summary>
        /// Identifica se o período de horário está indefinido <see cref="UndefinedHour"/>
        /// </summary>
        public bool UndefinedHour
        {
            get
            {
                return !GAC_HOURENTRY.HasValue && !GAC_HOUREXIT.HasValue;
            }
        }

        /// <summary>
        /// Item pai UnitGuestItem <see cref="UnitGuestItem"/>
        /// </summary>
        public UnitGuestItem UnitGuestItem
        {
            get; set;
        }

        /// <summary>
        /// Descrição dos dias de acesso formatados <see cref="DisplayWeekOfDaysFormated"/>
        /// </summary>
        public string DisplayWeekOfDaysFormated
        {
            get
            {
                // Days are listed in enum declaration order, abbreviated to 3 upper-case letters,
                // for example "SEG, QUA".
                if (!GAC_DAYSOFWEEK.HasValue || GAC_DAYSOFWEEK.Value.AllWeek())
                    _displayWeekOfDaysFormated = "Toda a semana";
                else
                {
                    List<string> dayNames = new List<string>();
                    foreach (DayOfWeekType itemEnum in System.Enum.GetValues(typeof(DayOfWeekType)))
                        if (GAC_DAYSOFWEEK.Value.HasFlag(itemEnum))
                            dayNames.Add(itemEnum.ToString().ToUpper().Substring(0, 3));

                    _displayWeekOfDaysFormated = string.Join(", ", dayNames);
                }

                return _displayWeekOfDaysFormated;
            }
        }

        /// <summary>
        /// Remover registro <see cref="ToRemove"/>
        /// </summary>
        public bool ToRemove
        {
            get; set;
        }

        /// <summary>
        /// Dias da Semana por Flag <see cref="DaysOfWeek"/>
        /// </summary>
        public List<string> DaysOfWeek
        {
            get; set;
        }
    }

    /// <summary>
    /// Informações do Usuário Visitante <see cref="UserGuestInfo"/>
    /// </summary>
    [Serializable]
    public class UserGuestInfo
    {
        /// <summary>
        /// Construtor padrão <see cref="UserGuestInfo"/>
        /// </summary>
        public UserGuestInfo()
        {
        }

        public string AboutMe
        {
            get; set;
        }

        public string FullName
        {
            get; set;
        }

        public string Gender
        {
            get; set;
        }

        public string Id
        {
            get; set;
        }
        /// <summary>
        /// Placa do Veículo (API11_VEHICLE_TAG.VET_LICENSEPLATE) <see cref="LicensePlate"/>
        /// </summary>
        public string LicensePlate
        {
            get; set;
        }

        public string Mail
        {
            get; set;
        }

        public string Phone
        {
            get; set;
        }

        public string UserTypeColor
        {
            get; set;
        }

        public string UserTypeName
        {
            get; set;
        }
    }
}
