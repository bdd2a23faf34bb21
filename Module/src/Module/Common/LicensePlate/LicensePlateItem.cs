using System;

namespace Module.Common.LicensePlate
{
    /// <summary>
    /// Item de Leitura da placa do veículo <see cref="LicensePlateItem"/>
    /// </summary>
    [Serializable]
    public class LicensePlateItem : VehicleItem
    {
        /// <summary>
        /// Indica se a placa é existente no sistema <see cref="EXIST_PLATE"/>
        /// </summary>
        public bool EXIST_PLATE { get; set; } = true;

        /// <summary>
        /// Última leitura do registro <see cref="LAST_ACCESS"/>
        /// </summary>
        public DateTime LAST_ACCESS { get; set; } = DateTime.Now;

        /// <summary>
        /// Construtor padrão <see cref="LicensePlateItem"/>
        /// </summary>
        public LicensePlateItem() : base()
        {
        }

        /// <summary>
        /// Número da unidade condominial (CNU_NUMBER) <see cref="CNU_NUMBER"/>
        /// </summary>
        public int? CNU_NUMBER { get; set; }

        /// <summary>
        /// Andar (CNU_FLOOR) <see cref="CNU_FLOOR"/>
        /// </summary>
        public string CNU_FLOOR { get; set; }

        /// <summary>
        /// User full name <see cref="USR_FULLNAME"/>
        /// </summary>
        public string USR_FULLNAME { get; set; }
        /// <summary>
        /// User photo <see cref="USR_PICTUREURL"/>
        /// </summary>
        public string USR_PICTUREURL { get; set; }

        /// <summary>
        /// Usuário responsável pelo veículo <see cref="USR_VEHICLE_FULLNAME"/>
        /// </summary>
        public string USR_VEHICLE_FULLNAME { get; set; }

        /// <summary>
        /// Item de visitante <see cref="UnitGuestItem"/>
        /// </summary>
        public UnitGuestItem UnitGuestItem { get; set; }

        /// <summary>
        /// Descrição do período autorizado <see cref="AllowedPeriodDescription"/>
        /// </summary>
        public string AllowedPeriodDescription
        {
            // This turns the HTML breaks back into line breaks for non-HTML display. It gives null
            // when there is no guest item.
            get
            {
                return UnitGuestItem?.AllowedPeriodDescription.Replace("<br/>", "\r\n");
            }
        }

        /// <summary>
        /// Acesso permitido <see cref="AccessAllowed"/>
        /// </summary>
        public string AccessAllowed
        {
            // With no guest item the message is always shown, so plates not linked to a guest read
            // as not allowed.
            get
            {
                return UnitGuestItem != null && UnitGuestItem.HasAccessAllowed ? string.Empty : "ACESSO NÃO PERMITIDO NESTE MOMENTO";
            }
        }

        /// <summary>
        /// Alerta de chegada <see cref="AlertArrival"/>
        /// </summary>
        public string AlertArrival
        {
            get
            {
                // This uses the same "Y" rule as UnitGuestItem.AlertArrival, but returns a text
                // instead of a bool.
                return UnitGuestItem != null && UnitGuestItem.UGT_ALERT_ARRIVAL == "Y" ? "INTERFONAR AO CONDÔMINO PARA AVISAR CHEGADA" : string.Empty;
            }
        }
    }
}
