/*
 * Static helpers for a Windows client: date and text utilities, registry-backed configuration,
 * event-log writing, system reports, remote error logging and cached license checks. Registry
 * reads go through a static dictionary, so a property is looked up in the registry only until a
 * value is found. The SaveLog overloads funnel into one method that adds GetOperatingSystemInfo,
 * writes through WriteEventLog and posts remotely. License checks share one lazily loaded license
 * that stays until ResetCondoLicenseInfo clears it.
 */
using Module.Common;
using Module.Common.NorviLio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Win.Common.API;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Win.Common
{
    public class Utils
    {
        #region Internal

        internal const int TIMEOUT_WAITER = 5000;
        #endregion
        #region Private
        /// <summary>
        /// Cache of configuration values keyed by property name, filled by CreateOrAddProperty and
        /// read first by GetConfigurationData; entries are never removed or replaced.
        /// </summary>
        private static Dictionary<string, string> _PropertyFind = new Dictionary<string, string>();
        /// <summary>
        /// License for the selected condo, loaded on the first read of CondoLicenseInfo and kept
        /// until ResetCondoLicenseInfo sets it back to null.
        /// </summary>
        private static CondoLicenseInfo _condoLicenseInfo;
        #endregion
        #region Puiblic

        /// <summary>
        /// Representa uma data mínima de sistema válida para sql server 2005, 2008
        /// </summary>
        public static DateTime MinValueDateTime = new DateTime(1900, 1, 1);
        /// <summary>
        /// One shared instance; WriteEventLog sets its Source and Log before every write.
        /// </summary>
        public static EventLog EventLog = new System.Diagnostics.EventLog();

        /// <summary>
        /// Adiciona um determinado número de dias utéis a uma data.
        /// </summary>
        /// <param name="date">Data que será feita a operação</param>
        /// <param name="days">Número de dias uteis a ser adicionado</param>
        /// <returns></returns>
        public static DateTime AddBusinessDays(DateTime date, int days)
        {
            // Negative counts are rejected, and zero returns the date unchanged even on a weekend.
            if (days < 0)
            {
                throw new ArgumentException("days cannot be negative", "days");
            }

            if (days == 0) return date;

            // A weekend start moves to the next Monday, which counts as the first business day, so
            // Saturday plus 1 returns Monday.
            if (date.DayOfWeek == DayOfWeek.Saturday)
            {
                date = date.AddDays(2);
                days -= 1;
            }
            else if (date.DayOfWeek == DayOfWeek.Sunday)
            {
                date = date.AddDays(1);
                days -= 1;
            }

            // Each full five business days equals one calendar week, which keeps the weekday; the
            // remainder is added next.
            date = date.AddDays(days / 5 * 7);
            int extraDays = days % 5;

            // A remainder that would run past Friday (DayOfWeek 5) skips the weekend. From
            // Wednesday with 3 days, 3 + 3 = 6 > 5, so 5 calendar days are added and the result is
            // Monday.
            if ((int)date.DayOfWeek + extraDays > 5)
            {
                extraDays += 2;
            }

            return date.AddDays(extraDays);
        }

        /// <summary>
        /// Retorna a idade de acordo com a data de nascimento informada
        /// </summary>
        /// <param name="bday">Data de nascimento</param>
        /// <returns>Idade</returns>
        public static int GetAge(DateTime bday)
        {
            DateTime now = DateTime.Today;
            int age = now.Year - bday.Year;
            // Subtracts one when the birthday has not yet come this year: born in June and checked
            // in March 24 years later, age starts at 24 and drops to 23.
            if (bday > now.AddYears(-age)) age--;

            return age;
        }

        /// <summary>
        /// Retorna uma string contendo somente os números contidos na string informada
        /// </summary>
        /// <param name="value">String com caracteres alfa e numéricos</param>
        /// <returns>String somente com números</returns>
        public static string GetOnlyNumbers(string value)
        {
            // Null or empty input returns null, not an empty string; otherwise every run of
            // non-digits is removed, so "(12) 3-4" gives "1234".
            string result = null;

            if (!string.IsNullOrEmpty(value))
                result = Regex.Replace(value, @"\D+", string.Empty);

            return result;
        }

        /// <summary>
        /// Retorna uma string contendo somente as letras e números contidos na string informada
        /// </summary>
        /// <param name="txt">String com caracteres alfa e numéricos</param>
        /// <param name="preserveSpace">Se preserva caracter de espaço ou não</param>
        /// <returns>String somente com  letras e números</returns>
        public static string GetOnlyLettersAndNumber(string txt, bool preserveSpace = false)
        {
            string pattern = preserveSpace ? "[^0-9a-zA-Z ]+" : "[^0-9a-zA-Z]+";
            // Accents are removed first, so a letter such as é is kept as e rather than dropped by
            // the pattern; empty input comes back as null.
            txt = RemoveAccent(txt);
            if (string.IsNullOrEmpty(txt))
                return txt;

            // Only ASCII letters and digits survive, plus spaces when preserveSpace is set; a
            // match running longer than a quarter second throws RegexMatchTimeoutException.
            return Regex.Replace(
                txt,
                pattern,
                string.Empty,
                RegexOptions.None,
                TimeSpan.FromSeconds(0.25)
            );
        }
        /// <summary>
        /// Retorna o caminho onde o .Net Framework foi instalado na máquina de acordo com a compilação em 32 ou 64 bits
        /// </summary>
        /// <returns>Diretório de instalação da Framework</returns>
        public static string GetFrameworkInstallDir()
        {
            string result = "";
            try
            {
                // An application setting takes precedence and is returned exactly as configured,
                // without the trailing separator check.
                result = System.Configuration.ConfigurationManager.AppSettings["FrameworkInstallDir"];
                if (string.IsNullOrEmpty(result))
                {
                    // A missing registry value throws, so this branch always returns a non-empty
                    // path ending in the directory separator.
                    result = GetConfigurationData("InstallDir");
                    if (string.IsNullOrEmpty(result))
                        throw new Exception("Diretório de instalação da framework não encontrado.");

                    if (result != null && result[result.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                        result = result + System.IO.Path.DirectorySeparatorChar;
                }
            }
            catch
            {
                throw;
            }

            return result;
        }

        public static void CreateOrAddProperty(string propertyName, string value)
        {
            // The first value stored for a name wins; later calls with the same name are ignored.
            if (!_PropertyFind.ContainsKey(propertyName))
                _PropertyFind.Add(propertyName, value);
        }

        public static object GetValueRegisterKey(string parent, string key)
        {
            // Walks HKLM System, CurrentControlSet, Services, the parent name, then Parameters.
            // The parent is opened writable so CreateSubKey can add Parameters when it is missing.
            // A missing parent makes that call throw NullReferenceException, and an absent value
            // returns null.
            using (var system = Registry.LocalMachine.OpenSubKey("System"))
            using (var curCntrlSet = system.OpenSubKey("CurrentControlSet"))
            using (var services = curCntrlSet.OpenSubKey("Services"))
            using (var nameSearch = services.OpenSubKey(parent, true))
            using (var nameSearchSub = nameSearch.CreateSubKey("Parameters"))
                return nameSearchSub.GetValue(key);
        }

        public static string GetConfigurationData(string Property)
        {
            try
            {
                if (_PropertyFind.ContainsKey(Property))
                    return _PropertyFind[Property];

                using (RegistryKey softKey = Registry.LocalMachine.OpenSubKey("SOFTWARE"))
                {
                    RegistryKey keyVersion = null;
                    // A 64-bit process reads the 32-bit view under Wow6432Node, so both process
                    // types reach the same version key.
                    if (Environment.Is64BitProcess)
                        keyVersion = softKey.OpenSubKey("Wow6432Node")?.OpenSubKey("DalnoVel")?.OpenSubKey("1.0.0.0");
                    else
                        keyVersion = softKey.OpenSubKey("DalnoVel")?.OpenSubKey("1.0.0.0");

                    using (keyVersion)
                    if (keyVersion != null)
                    {
                        var value = keyVersion.GetValue(Property);

                        // Only a found value is cached; a missing one returns an empty string and
                        // is read again on the next call.
                        if (value != null)
                        {
                            CreateOrAddProperty(Property, value.ToString());
                            return value.ToString();
                        }
                        else
                            return string.Empty;
                    }
                    else
                    {
                        // A missing version key is reported to the event log, and the method then
                        // returns an empty string.
                        Utils.WriteEventLog(string.Format("Chave HKEY_LOCAL_MACHINE\\SOFTWARE\\DalnoVel\\{0}\\{1} não foi encontrada", "1.0.0.0", Property), EventLogEntryType.Error);
                    }

                    if (keyVersion != null)
                        keyVersion.Dispose();
                }
            }
            catch
            {

            }
            // Any exception while reading the registry is swallowed and also yields an empty
            // string.
            return "";
        }

        public static void WriteEventLog(string message, EventLogEntryType type)
        {
            try
            {
                // Creating the source needs administrative rights; if that or the write fails, the
                // message goes to Trace output and no exception reaches the caller.
                if (!System.Diagnostics.EventLog.SourceExists("DalnoVelServiceSource"))
                {
                    System.Diagnostics.EventLog.CreateEventSource("DalnoVelServiceSource", "DalnoVelServiceSourceLog");
                }

                EventLog.Source = "DalnoVelServiceSource";
                EventLog.Log = "DalnoVelServiceSourceLog";
                EventLog.WriteEntry(message, type);
            }
            catch
            {
                string MSG = string.Format("ALERTA: Não foi possível gravar a mensagem abaixo no Log de Eventos do Windows.\r\nMensagem: {0}\r\nTipo: {1}",
                    message, type.ToString());
                System.Diagnostics.Trace.WriteLine(MSG);
            }
        }

        public static string Base64Encode(string decodedString)
        {
            // Encodes the UTF-8 bytes, so "ab" becomes "YWI="; a null string throws
            // ArgumentNullException.
            byte[] encbuff = System.Text.Encoding.UTF8.GetBytes(decodedString);
            return Convert.ToBase64String(encbuff);
        }
        public static string RemoveAccent(string txt)
        {
            string result = null;
            if (!string.IsNullOrEmpty(txt))
            {
                // Marks are taken off first, as not every runtime's Cyrillic encoding maps an
                // accented letter to the plain one.
                txt = new string(txt.Normalize(NormalizationForm.FormD).Where(c => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark).ToArray());
                // Null or empty input returns null. The encoded bytes are then read as ASCII,
                // which turns every byte above 127 into a question mark.
                byte[] bytes = System.Text.Encoding.GetEncoding("Cyrillic").GetBytes(txt);
                result = System.Text.Encoding.ASCII.GetString(bytes);
            }
            return result;
        }
        /// <summary>
        /// Copies from self into to. Only public instance properties declared on T itself are
        /// copied, and only those whose type IsSimpleType accepts and that are not in ignore. A
        /// null on either side copies nothing.
        /// </summary>
        public static void FillPropertes<T>(T self, T to, params string[] ignore) where T : class
        {
            if (self != null && to != null)
            {
                var type = typeof(T);
                var ignoreList = (ignore != null && ignore.Length > 0) ? new List<string>(ignore) : new List<string>();
                var copiedProperties =
                    from pi in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    where !ignoreList.Contains(pi.Name) && pi.DeclaringType == typeof(T) && pi.GetUnderlyingType().IsSimpleType() && pi.GetIndexParameters().Length == 0
                    select pi;

                // Each selected property needs a public setter; a get-only one such as
                // CondoItem.NormalizedAddress must be named in ignore, or SetValue throws
                // ArgumentException.
                foreach (var item in copiedProperties)
                    type.GetProperty(item.Name).SetValue(to, type.GetProperty(item.Name).GetValue(self, null), null);
            }
        }

        public static async Task StartHubAsync<THubConnection, TAction>(string endpointUrl, string conId, string hubUrl, Action<TAction> actionReceivedMessage) 
            where THubConnection: NotificationHubConnection where TAction: class
        {
            // Builds the hub wrapper from the endpoint, conId, hub URL and callback, and completes
            // when its StartHubAsync completes.
            var hub = new Hub<THubConnection, TAction>(endpointUrl, conId, hubUrl, actionReceivedMessage);
            await hub.StartHubAsync();
        }

        public static string GetOperatingSystemInfo()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.AppendLine("Informações do SO....");
                sb.AppendLine("Hostname: " + System.Environment.MachineName);

                // Queries WMI Win32_OperatingSystem and adds the caption, architecture and service
                // pack only when each is non-null.
                using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("select * from Win32_OperatingSystem"))
                using (System.Management.ManagementObjectCollection results = searcher.Get())
                foreach (System.Management.ManagementObject managementObject in results)
                using (managementObject)
                {
                    if (managementObject["Caption"] != null)
                        sb.AppendLine("Operating System Name  :  " + managementObject["Caption"].ToString());
                    if (managementObject["OSArchitecture"] != null)
                        sb.AppendLine("Operating System Architecture  :  " + managementObject["OSArchitecture"].ToString());
                    if (managementObject["CSDVersion"] != null)
                        sb.AppendLine("Operating System Service Pack   :  " + managementObject["CSDVersion"].ToString());
                }

                sb.AppendLine(Utils.GetProcessorInfo());
            }
            catch
            {
                // Any failure above discards the partial text and builds a fallback report from
                // Environment values and the logical drives.
                sb = new StringBuilder();
                if (Environment.Is64BitOperatingSystem)
                    sb.AppendFormat("\t\t  64 Bit SO\n");
                else
                    sb.AppendFormat("\t\t  32 Bit SO\n");
                sb.AppendFormat("SystemDirectory:  {0}\n", Environment.SystemDirectory);
                sb.AppendFormat("ProcessorCount:  {0}\n", Environment.ProcessorCount);
                sb.AppendFormat("UserDomainName:  {0}\n", Environment.UserDomainName);
                sb.AppendFormat("UserName: {0}\n", Environment.UserName);

                sb.AppendFormat("LogicalDrives:\n");

                foreach (var item in System.IO.DriveInfo.GetDrives())
                {
                    // Each drive has its own try because properties such as VolumeLabel throw for
                    // drives that are not ready; such a drive is left out entirely.
                    try
                    {
                        sb.AppendFormat("\t Drive: {0}\n\t\t VolumeLabel: {1}\n\t\t DriveType: {2}\n\t\t DriveFormat: {3}\n\t\t TotalSize: {4}\n\t\t AvailableFreeSpace: {5}\n",
                            item.Name, item.VolumeLabel, item.DriveType, item.DriveFormat, item.TotalSize, item.AvailableFreeSpace);

                    }
                    catch { }
                }
            }
            return sb.ToString();
        }

        public static string GetProcessorInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Informações do processador....");
            // Reads the first processor's key; if the key or its name value is missing, only the
            // header line is returned.
            using (RegistryKey processor_name = Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0", RegistryKeyPermissionCheck.ReadSubTree))   //This registry entry contains entry for processor info.
            if (processor_name != null)
            {
                if (processor_name.GetValue("ProcessorNameString") != null) sb.AppendLine(processor_name.GetValue("ProcessorNameString").ToString());    //Where to get get processor name
            }
            return sb.ToString();
        }

        public static async Task SaveLog(AuthResultTicket ticket, string conId, EnumBiometryLog typeLog, Exception ex)
        {
            // A null exception logs nothing; otherwise its message becomes the description.
            if (ex == null)
                return;

            await SaveLog(ticket, conId, typeLog, ex.Message, ex).ConfigureAwait(false);
        }
        public static async Task SaveLog(AuthResultTicket ticket, string conId, EnumBiometryLog typeLog, string message)
        {
            if (string.IsNullOrEmpty(message))
                return;

            await SaveLog(ticket, conId, typeLog, message, null).ConfigureAwait(false);
        }

        public static async Task SaveLog(AuthResultTicket ticket, string conId, EnumBiometryLog typeLog, string message, Exception ex)
        {
            try
            {
                // Without a conId, or with neither a message nor an exception, nothing is logged
                // or posted.
                if (!string.IsNullOrEmpty(conId) && (ex != null || !string.IsNullOrEmpty(message)))
                {
                    var infoSO = Utils.GetOperatingSystemInfo();
                    var apiLog = new ApiBiometryLog(ticket);
                    // The detailed text joins the message, the exception's stack and inner
                    // exception (blank when ex is null), the current call stack and the system
                    // report.
                    var bl = new BiometryLog
                    {
                        CON_ID = conId,
                        BLG_DESC = message,
                        BLG_LOG = "Mensagem: " + message + Environment.NewLine +
                                  "Pilha do erro: " + ex?.StackTrace + Environment.NewLine + 
                                  "Exceções internas: " + ex?.InnerException + Environment.NewLine + 
                                  "Pilha execução: " + System.Environment.StackTrace + Environment.NewLine + 
                                  infoSO,
                        BLG_TYPE = (int)typeLog
                    };

                    // Written to the local event log as an error whatever typeLog is, and before
                    // the post, so the entry exists even if posting fails.
                    Utils.WriteEventLog("SaveLog: " + bl.BLG_DESC + Environment.NewLine + bl.BLG_LOG, EventLogEntryType.Error);
                    
                    await apiLog.PostBiometryLogAsync(bl);
                }
            }
            catch (Exception e)
            {
                // Every failure, including one from the post, is only written to the event log;
                // SaveLog does not throw to its caller.
                Utils.WriteEventLog("Erro ao salvar log: " + e.Message, EventLogEntryType.Error);
            }
        }

        public static CondoLicenseInfo CondoLicenseInfo
        {
            get
            {
                // Loaded with the ticket and condo selected at first access; choosing another
                // condo keeps the old license until ResetCondoLicenseInfo. A null result is not
                // cached, so the next read asks the API again.
                if(_condoLicenseInfo == null)
                {
                    ApiLicenseInfo api = new ApiLicenseInfo(WinAppContext.AuthenticationTicket, WinAppContext.SelectedCondoId);
                    _condoLicenseInfo =  api.Get();
                }

                return _condoLicenseInfo;
            }
        }

        /// <summary>
        /// Reset da licença do condominio atual
        /// </summary>
        public static void ResetCondoLicenseInfo()
        {
            _condoLicenseInfo = null;
        }

        private static bool HasLicense(string spuId)
        {
            // False when no license is loaded, when it is not usable, or when it does not enable
            // the given plugin id.
            return (CondoLicenseInfo != null &&
                    CondoLicenseInfo.IsAvaibleToUse &&
                    CondoLicenseInfo.PluginAvailable(spuId));
        }

        /// <summary>
        /// Each of the three properties below checks one fixed plugin identifier through
        /// HasLicense.
        /// </summary>
        public static bool HasLicenseBiometry
        {
            get
            {
                return HasLicense("5605a6c1-e76b-11e8-8565-6030cd78f14f");
            }
        }

        public static bool HasLicensePlate
        {
            get
            {
                return HasLicense("6011633c-e76b-11e8-8565-6030cd78f14f");
            }
        }

        public static bool HasPrint
        {
            get
            {
                return HasLicense("5711a6c1-e76b-11e8-8565-6030cd78f15e");
            }
        }

        #endregion
    }
}
