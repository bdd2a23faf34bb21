/*
 * Maps each row of the CfgSYLocalities table to an entity keyed by LocalityID that holds four
 * language strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    [Table("CfgSYLocalities")]
    public class Locality
    {
        [Key]
        public Int32 LocalityID {get;set;}
        /// <summary>
        /// Each of the four strings must be non-null and at most 25 characters long under
        /// DataAnnotations validation.
        /// </summary>
        [Required]
        [StringLength(25)]
        public String strLanguage1 { get; set; }
        [Required]
        [StringLength(25)]
        public String strLanguage2 { get; set; }
        [Required]
        [StringLength(25)]
        public String strLanguage3 { get; set; }
        [Required]
        [StringLength(25)]
        public String strLanguage4 { get; set; }

    }
}
