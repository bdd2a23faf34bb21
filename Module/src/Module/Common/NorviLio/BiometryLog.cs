/*
 * Serializable log entry for the biometry integration, mapped to the fw_biometry_log table with
 * BLG_ID as its key, carrying condo, status and tracking data.
 */
namespace Module.Common.NorviLio
{
    using Attributes;
    using System;

    /// <summary>
    /// fw_biometry_log
    /// </summary>
    [Table("fw_biometry_log")]
    [Serializable]
    public class BiometryLog :ICondo, IStatusTracking
    {
        [Key]
        public string BLG_ID { get; set; }
        public string CON_ID { get; set; }
        /// <summary>
        /// Defaults to Information, which is 0, until set.
        /// </summary>
        public int BLG_TYPE { get; set; } = (int)EnumBiometryLog.Information;
        public string BLG_DESC { get; set; }
        public DateTime? BLG_DATE { get; set; }
        public string BLG_LOG { get; set; }        
        /// <summary>
        /// Defaults to EnumStatus.Active, which is 1.
        /// </summary>
        public int Status { get; set; } = (int)Common.Enum.EnumStatus.Active;
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UserId { get; set; }
    }
}
