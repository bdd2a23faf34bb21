/*
 * Maps one audit log row whose key spans all ten columns, so two rows differ only when at least
 * one of these values differs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    public class CHAuditLog
    {
        [Key]
        [Column(Order = 0)]
        public DateTime LogDateTime { get; set; }
        
        /// <summary>
        /// DatabaseGenerated None on the numeric key parts means the database does not generate
        /// them, so each must be set before insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 1)]
        public short GMTOffset { get; set; }
        
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 2)]
        public int CHID { get; set; }
        
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 3)]
        public short CHType { get; set; }
        
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 4)]
        public int PartitionID { get; set; }
        
        /// <summary>
        /// Each string key part is capped by StringLength, so a longer value fails validation;
        /// Column Order 0 to 9 fixes the sequence of the composite key.
        /// </summary>
        [Key]
        [StringLength(50)]
        [Column(Order = 5)]
        public string LogMessageID { get; set; }
        
        [Key]
        [StringLength(50)]
        [Column(Order = 6)]
        public string LogSource { get; set; }
        
        [Key]
        [StringLength(150)]
        [Column(Order = 7)]
        public string LogValue { get; set; }
        
        [Key]
        [StringLength(50)]
        [Column(Order = 8)]
        public string OperName { get; set; }
        
        [StringLength(50)]
        [Key]
        [Column(Order = 9)]
        public string TerminalName { get; set; }
    }
}
