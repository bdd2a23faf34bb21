/*
 * Describes one access-control window for a user: a date range, hours, a Y/N flag for each weekday
 * and an active flag. It also carries group-access columns whose separate date and hour values are
 * merged into full entry and exit timestamps. Every weekday and ACC_ACTIVE default to allowed.
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    public class BiometryDataUserAccessControl
    {
        [Attributes.Key] public string ACC_ID { get; set; }
        public string USR_ID { get; set; }
        public string DATE_START { get; set; }
        public string DATE_END { get; set; }
        public string HOUR_START { get; set; }
        public string HOUR_END { get; set; }
        public string ACC_SUNDAY { get; set; } = "Y";
        public string ACC_MONDAY { get; set; } = "Y";
        public string ACC_TUESDAY { get; set; } = "Y";
        public string ACC_WEDNESDAY { get; set; } = "Y";
        public string ACC_THURSDAY { get; set; } = "Y";
        public string ACC_FRIDAY { get; set; } = "Y";
        public string ACC_SATURDAY { get; set; } = "Y";
        public char ACC_ACTIVE { get; set; } = 'Y';
        public int USR_BIOIDREF { get; set; }

        public string CON_NAME { get; set; }
        public string CON_ID { get; set; }
        public string GAC_ID { get; set; }
        public string UGT_ID { get; set; }
        public Int16? GAC_DAYSOFWEEK { get; set; }
        public DateTime? GAC_DATEENTRY { get; set; }
        public DateTime? GAC_DATEEXIT { get; set; }
        public DateTime? GAC_HOURENTRY { get; set; }
        public DateTime? GAC_HOUREXIT { get; set; }

        /// <summary>
        /// If the exit date has no hour, the timestamp falls at the very end of that day.
        /// </summary>
        [Attributes.NotMapped] public DateTime? GAC_DateHourExit => BuildDateTime(GAC_DATEEXIT, GAC_HOUREXIT, false);

        /// <summary>
        /// If the entry date has no hour, the timestamp falls at the very start of that day.
        /// </summary>
        [Attributes.NotMapped] public DateTime? GAC_DateHourEntry => BuildDateTime(GAC_DATEENTRY, GAC_HOURENTRY);

        /// <summary>
        /// Takes the year, month and day from date and the time of day from time; the calendar part
        /// of time is ignored. A missing date gives null. A missing time gives 00:00:00.000 for
        /// entry and 23:59:59.999 for exit, so whole days are included. The result has Kind
        /// Unspecified.
        /// </summary>
        private DateTime? BuildDateTime(DateTime? date, DateTime? time, bool isEntry = true)
        {
            if (!date.HasValue)
                return null;

            if (!time.HasValue)
                return isEntry
                    ? new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, 0, 0, 0, 0)
                    : new DateTime(date.Value.Year, date.Value.Month, date.Value.Day,
                                   23, 59, 59, 999);

            return new DateTime(date.Value.Year, date.Value.Month, date.Value.Day,
                                time.Value.Hour, time.Value.Minute, time.Value.Second, time.Value.Millisecond);
        }
    }
}
