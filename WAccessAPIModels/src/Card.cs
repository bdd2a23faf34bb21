/*
 * Maps one card row to the CHCards table, keyed by CardID alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    [Table("CHCards")]
    public class Card
    {
        [Key]
        public int CardID { get; set; }
        
        /// <summary>
        /// ClearCode must be present and at most 20 characters long; Required rejects null and, by
        /// default, an empty string too.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string ClearCode { get; set; }
        
        public long CardNumber { get; set; }
        public long FacilityCode { get; set; }
        
        /// <summary>
        /// Range limits CardType to 0 or 1 when validated, so any other short value fails.
        /// </summary>
        [Range(0, 1)]
        public short CardType { get; set; }
        
        /// <summary>
        /// CHID is nullable, so a card can exist without a linked CHID.
        /// </summary>
        public int? CHID { get; set; }
        public bool CardDownloadRequired { get; set; }
        public short CardState { get; set; }
        public int PartitionID { get; set; }
        public DateTime CardStartValidityDateTime { get; set; }
        public DateTime CardEndValidityDateTime { get; set; }
        public int TempCardLink { get; set; }
        public short OriginalCardState { get; set; }
        public int? IPRdrUserID { get; set; }
        public bool IPRdrAlwaysEnabled { get; set; }
        public bool VisitorTemporaryCard { get; set; }
        public bool IsAutomaticCard { get; set; }
    }
}
