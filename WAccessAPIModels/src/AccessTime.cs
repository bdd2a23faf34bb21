using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    /// <summary>
    /// Maps to table CfgACAccessTimes; one row holds all eight schedules.
    /// </summary>
    [Table("CfgACAccessTimes")]
    public class AccessTime
    {
        [Key]
        public int AccessTimeID { get; set; }
        public int PartitionID { get; set; }
        
        /// <summary>
        /// Both IDs are non-nullable shorts, so a row always carries a value for each, 0 when
        /// unset.
        /// </summary>
        public short AccessTimeHWID { get; set; }
        public short IPRdrAccessTimeID { get; set; }

        // These are the description fields of the table
        // maps as Nvarchar(25), and is a required field
        [Required]
        [StringLength(25)]
        public string strLanguage1 { get; set; }
        /// <summary>
        /// All four language fields are required, so an empty description in any one fails
        /// validation.
        /// </summary>
        [Required]
        [StringLength(25)]
        public string strLanguage2 { get; set; }
        [Required]
        [StringLength(25)]
        public string strLanguage3 { get; set; }
        [Required]
        [StringLength(25)]
        public string strLanguage4 { get; set; }

        // These are where the schedules are defined
        // there are 8 different time schedules that
        // are associated with an [AccessTime]

        // Sunday Schedule
        public bool Sunday { get; set; }
        /// <summary>
        /// Only the time of day is meaningful here, but DateTime also carries a date part, so
        /// comparisons should use TimeOfDay.
        /// </summary>
        public DateTime SundayStartTime { get; set; }
        public DateTime SundayEndTime { get; set; }

        // Monday Schedule
        public bool Monday { get; set; }
        public DateTime MondayStartTime { get; set; }
        public DateTime MondayEndTime { get; set; }

        // Tuesday Schedule
        public bool Tuesday { get; set; }
        public DateTime TuesdayStartTime { get; set; }
        public DateTime TuesdayEndTime { get; set; }

        // Wednesday Schedule
        public bool Wednesday { get; set; }
        public DateTime WednesdayStartTime { get; set; }
        public DateTime WednesdayEndTime { get; set; }

        // Thursday Schedule
        public bool Thursday { get; set; }
        public DateTime ThursdayStartTime { get; set; }
        public DateTime ThursdayEndTime { get; set; }

        // Friday Schedule
        public bool Friday { get; set; }
        public DateTime FridayStartTime { get; set; }
        public DateTime FridayEndTime { get; set; }

        // Saturday Schedule
        public bool Saturday { get; set; }
        public DateTime SaturdayStartTime { get; set; }
        public DateTime SaturdayEndTime { get; set; }

        // Holiday Schedule
        public bool Holiday { get; set; }
        /// <summary>
        /// Holiday follows the same flag-plus-window pattern as the weekdays, making eight
        /// schedules in all.
        /// </summary>
        public DateTime HolidayStartTime { get; set; }
        public DateTime HolidayEndTime { get; set; }
    }
}
