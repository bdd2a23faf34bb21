/*
 * Holds the connection settings for a client database in fw_biometry_dbconfig_client: a provider
 * code, server, instance, credentials and an integrated-security flag. Type defaults to BD. The
 * flag is stored as text, and a computed property reads it.
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    [Attributes.Table("fw_biometry_dbconfig_client")]
    public class BiometryDBConfgClient : IStatusTracking, ICondo
    {
        [Attributes.Key]
        public string BCC_ID { get; set; }
        public string BCC_DESCRIPTION { get; set; }
        public int BCC_PROVIDER { get; set; }
        public string BCC_SERVER { get; set; }
        public string BCC_INSTANCE { get; set; }
        public string BCC_USER { get; set; }
        public string BCC_PASSWORD { get; set; }
        public string BCC_WINDOWS_INTEGRATED_SECURITY { get; set; }
        public int Type { get; set; } = (int)EnumTypeBiometryPluginCondo.BD;
        public int Status { get; set; } = (int)Common.Enum.EnumStatus.Active;

        public string CON_ID { get; set; }

        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// The match is exact and case-sensitive. Only "Y" enables integrated security; "y", null
        /// or any other text gives false.
        /// </summary>
        [Attributes.NotMapped] public bool IsWindowsIntegratedSecurity => BCC_WINDOWS_INTEGRATED_SECURITY == "Y";
    }
}
