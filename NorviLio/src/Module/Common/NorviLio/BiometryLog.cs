/*
 * One log row in fw_biometry_log for a condo, with a description, a date, a type code (default 0)
 * and the log text. Status defaults to 1.
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    [Attributes.Table("fw_biometry_log")]
    public class BiometryLog : ICondo, IStatusTracking
    {
        [Attributes.Key]
        public string BLG_ID { get; set; }
        public string CON_ID { get; set; }
        public string BLG_DESC { get; set; }
        public DateTime? BLG_DATE { get; set; }

        public int BLG_TYPE { get; set; } = 0;
        public string BLG_LOG { get; set; }

        public int Status { get; set; } = 1;

        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string UserId { get; set; }
    }
}
