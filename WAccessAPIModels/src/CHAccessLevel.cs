/*
 * Maps one row linking a CHID to an AccessLevelID; the pair forms the key, and validity dates are
 * optional.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    public class CHAccessLevel
    {
        /// <summary>
        /// Neither key part is generated by the database, so both must be set before insert; Column
        /// Order fixes their key sequence.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 0)]
        public int CHID { get; set; }
        
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column(Order = 1)]
        public int AccessLevelID { get; set; }
        
        public DateTime? AccessLevelStartValidity { get; set; }
        public DateTime? AccessLevelEndValidity { get; set; }
    }
}
