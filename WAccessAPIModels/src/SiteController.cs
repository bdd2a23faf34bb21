/*
 * Maps rows of the CfgHWControllers table to a controller entity that holds network endpoints,
 * time-zone and daylight-saving settings, and three alarm groups with the same shape.
 * FieldDevicesUpdate is a separate plain class without table attributes, holding an action, a type
 * and an array of IDs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models

{
    [Table("CfgHWControllers")]
   public class SiteController
    {
        /// <summary>
        /// [Key] is needed because ControllerID matches neither Id nor SiteControllerID, the names
        /// EF picks as the key by convention.
        /// </summary>
        [Key]
        public Int32 ControllerID {get;set;}

        [Required]
        [StringLength(25)]
        public String ControllerName { get; set; }
        [Required]
        [StringLength(50)]
        public String ControllerDescription { get; set; }
        public Int32 PartitionID { get; set; }
        [Required]
        [StringLength(100)]
        public String IPAddress { get; set; }
        public Int32 BaseCommPort { get; set; }
        /// <summary>
        /// Unlike IPAddress, the external address has no [Required], so it may be null, while its
        /// port is a plain Int32 that reads 0 when unset.
        /// </summary>
        [StringLength(100)]
        public String ExtIPAddress { get; set; }
        public Int32 ExtBaseCommPort { get; set; }
        public Int16 ControlGroup { get; set; }
        public Boolean ControllerEnabled { get; set; }
        public Int16 ControllerStatus { get; set; }
        public Int32 LocalityID { get; set; }
        public Boolean VirtualController { get; set; }
        public Int16 LanguageID { get; set; }

        /// <summary>
        /// Time-zone and daylight-saving values are stored as raw Int16 numbers, and nothing here
        /// limits their range.
        /// </summary>
        public Int16 GMTOffset { get; set; }

        public Boolean DSTEnabled { get; set; }
        public Int16 DSTStartMonth { get; set; }

        public Int16 DSTStartWeek { get; set; }

        public Int16 DSTStartDayOfWeek { get; set; }

        public Int16 DSTEndMonth { get; set; }
        public Int16 DSTEndWeek { get; set; }

        public Int16 DSTEndDayOfWeek { get; set; }

        /// <summary>
        /// DSTChangeTime is a non-nullable DateTime, so an unset change time is DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime DSTChangeTime { get; set; }

        public Int16 DSTOffset { get; set; }

        public Boolean TraceEnabled { get; set; }

        /// <summary>
        /// Only the nullable fields can hold no value; non-nullable numbers and flags fall back to
        /// 0 or false.
        /// </summary>
        public Int32? CameraID { get; set; }

        public Int16? CameraPresetHWID { get; set; }

        /// <summary>
        /// The Status_, Database_ and Tamper_ groups have the same shape: an Int16 AlmP, nullable
        /// Act and DisplayID, an OpenDisplay flag, an instruction of up to 400 characters, an
        /// acknowledgement flag and a nullable camera preset.
        /// </summary>
        public Int16 Status_AlmP { get; set; }
        public Int32? Status_Act { get; set; }
        public Int32? Status_DisplayID { get; set; }

        public Boolean Status_OpenDisplay { get; set; }

        [StringLength(400)]
        public String Status_AlarmInstruction { get; set; }

        public Boolean Status_RequestAckResponse { get; set; }

        public Int16? Status_CameraPresetHWID { get; set; }

        
        public Int16 Database_AlmP { get; set; }
        public Int32? Database_Act { get; set; }
        public Int32? Database_DisplayID { get; set; }

        public Boolean Database_OpenDisplay { get; set; }

        [StringLength(400)]
        public String Database_AlarmInstruction { get; set; }

        public Boolean Database_RequestAckResponse { get; set; }

        public Int16? Database_CameraPresetHWID { get; set; }

        
        public Int16 Tamper_AlmP { get; set; }
        public Int32? Tamper_Act { get; set; }
        public Int32? Tamper_DisplayID { get; set; }

        public Boolean Tamper_OpenDisplay { get; set; }

        [StringLength(400)]
        public String Tamper_AlarmInstruction { get; set; }

        public Boolean Tamper_RequestAckResponse { get; set; }

        public Int16? Tamper_CameraPresetHWID { get; set; }

        [StringLength(20)]
        public String ControllerVersion { get; set; }

        public Int16? ReadersFloorOffset { get; set; }

        [StringLength(100)]
        public String TkeTargetMcos { get; set; }
    }
    /// <summary>
    /// It uses public fields rather than properties, and IDs is not initialised, so it stays null
    /// until assigned.
    /// </summary>
    public class FieldDevicesUpdate
    {
        public string Action;
        public string Type;
        public int[] IDs;

    }
}
