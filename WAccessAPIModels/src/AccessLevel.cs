/*
 * Maps one row of CfgACAccessLevels through data annotations, with an integer key, length-capped
 * text columns and a nullable short column.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    [Table("CfgACAccessLevels")]
    public class AccessLevel
    {
        [Key]
        public int AccessLevelID { get; set; }
        public int LocalityID { get; set; }
        public int PartitionID { get; set; }

        /// <summary>
        /// Required makes validation reject a null or empty name, while the strLanguage columns may
        /// stay null.
        /// </summary>
        [StringLength(50)]
        [Required]
        public string AccessLevelName { get; set; }
        [StringLength(100)]
        public string strLanguage1 { get; set; }
        [StringLength(100)]
        public string strLanguage2 { get; set; }
        [StringLength(100)]
        public string strLanguage3 { get; set; }
        [StringLength(100)]
        public string strLanguage4 { get; set; }

        public short? AccessLevelHWID { get; set; }
    }
}
