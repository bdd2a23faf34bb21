/*
 * Holds one condo's biometry sync state in the fw_biometry_condo table: when the last run started,
 * its status (Idle by default), and the last and next sync dates. CON_ID and BPC_ID link the row
 * to its condo and plugin binding. The two navigation objects and IsActive are not stored.
 * ProcessData reads this record through the API, changes the status and start time, and posts it
 * back.
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    [Attributes.Table("fw_biometry_condo")]
    public class BiometryCondo : IStatusTracking, ICondo
    {
        [Attributes.Key]
        public string BCD_ID { get; set; }
        public DateTime BCD_START_SYNC { get; set; }
        /// <summary>
        /// Starts as Idle. UpdateProcessAsync sets InProgress when a run starts and Done when it
        /// finishes.
        /// </summary>
        public int BCD_STATUS_SYNC { get; set; } = (int)EnumBiometryStatus.Idle;
        public DateTime? BCD_LAST_DATE_SYNC { get; set; }
        public DateTime BCD_NEXT_DATE_SYNC { get; set; }

        public string CON_ID { get; set; }
        public string BPC_ID { get; set; }
        public int Status { get; set; } = (int)Common.Enum.EnumStatus.Active;

        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UserId { get; set; }

        [Attributes.NotMapped] public BiometryDBConfgClient BiometryDBConfgClient { get; set; }
        [Attributes.NotMapped] public BiometryPluginCondo BiometryPluginCondo { get; set; }
        /// <summary>
        /// This is true only when Status equals Active. Any other status value counts as inactive.
        /// </summary>
        [Attributes.NotMapped] public bool IsActive => Status == (int)Common.Enum.EnumStatus.Active;
    }
}
