/*
 * Holds one event record as a flat set of auto-properties with no behavior of its own. Its
 * DataAnnotations attributes mark which strings are required and set their maximum lengths, and
 * they take effect only when a validator or model binding checks the object.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace WAccessAPI.Models
{
    public class Event
    {
        public long EventID { get; set; }
        public DateTime ServerDateTime { get; set; }
        public DateTime EventDateTime { get; set; }
        public short GMTOffset { get; set; }
        public short EventType { get; set; }
        public short EventHWID { get; set; }
        public int ControllerID { get; set; }
        [Required()]
        [StringLength(15)]
        public string ControllerIPAddress { get; set; }
        [StringLength(20)]
        public string ClearCode { get; set; }

        /// <summary>
        /// Nullable keeps an absent card number as null rather than 0, so a real zero stays
        /// distinguishable from no value.
        /// </summary>
        public Nullable<long> CardNumber { get; set; }
        public Nullable<long> FacilityCode { get; set; }

        public Nullable<int> CHID { get; set; }
        public Nullable<short> CHType { get; set; }
        [StringLength(100)]
        public string FirstName { get; set; }
        [StringLength(50)]
        public string LastName { get; set; }
        [StringLength(50)]
        public string IdNumber { get; set; }

        public Nullable<int> ZoneID { get; set; }
        [StringLength(25)]
        public string ZoneName { get; set; }
        public Nullable<int> SubZoneID { get; set; }
        
        [StringLength(25)]
        public string SubZoneName { get; set; }

        public Nullable<int> ReasonHWID { get; set; }
        public Nullable<bool> TA { get; set; }

        public Nullable<short> SourceType { get; set; }
        public Nullable<int> SourceID { get; set; }
        [StringLength(25)]
        public string SourceName { get; set; }
        public Nullable<short> SourceValue { get; set; }

        /// <summary>
        /// The ID is a non-nullable int, so it reads as 0 when unset, while its paired name must be
        /// present to pass validation.
        /// </summary>
        public int LocalityID { get; set; }
        [Required()]
        [StringLength(50)]
        public string LocalityName { get; set; }

        public int SYPartitionID { get; set; }
        [Required()]
        [StringLength(50)]
        public string SYPartitionName { get; set; }

        public Nullable<int> CHPartitionID { get; set; }
        [StringLength(50)]
        public string CHPartitionName { get; set; }

        public Nullable<int> CardPartitionID { get; set; }
        [StringLength(50)]
        public string CardPartitionName { get; set; }

        /// <summary>
        /// PermissionID is held as text rather than a number, and Required makes validation fail
        /// when it is null or empty.
        /// </summary>
        [Required()]
        [StringLength(50)]
        public string PermissionID { get; set; }
        [StringLength(50)]
        public string OperName { get; set; }
        [StringLength(50)]
        public string TerminalName { get; set; }

        public Nullable<int> CameraID { get; set; }
        public Nullable<short> CameraPresetHWID { get; set; }

        public Nullable<int> DisplayID { get; set; }

        public bool IsAlarm { get; set; }
        public short AlarmPriority { get; set; }
        public int ActionID { get; set; }
        public bool OpenDisplay { get; set; }
        public bool HasAlarmInstruction { get; set; }
        public bool RequestAckResponse { get; set; }
        /// <summary>
        /// StringLength sets only a maximum, so null or empty text passes, and no attribute checks
        /// this value against HasAlarmInstruction.
        /// </summary>
        [StringLength(400)]
        public string AlarmInstruction { get; set; }
    }
}
