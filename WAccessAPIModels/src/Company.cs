/*
 * Maps one company row to the CHCompanies table, keyed by CompanyID, with contact details,
 * undesirable flags and auxiliary fields. Only CompanyName and CNPJ are Required; the other
 * strings may be null, and StringLength caps their length when validated.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WAccessAPI.Models
{
    [Table("CHCompanies")]
    public class Company
    {
        [Key]
        public int CompanyID { get; set; }
        
        [StringLength(50)]
        [Required]
        public string CompanyName { get; set; }
        
        [StringLength(100)]
        public string Description { get; set; }
        
        public int PartitionID { get; set; }
        
        /// <summary>
        /// ResponsibleCHID is nullable, so a company need not name one.
        /// </summary>
        public int? ResponsibleCHID { get; set; }
        
        public DateTime? CompanyStartDate { get; set; }
        
        public DateTime? CompanyEndDate { get; set; }
        
        public bool SynchronizeCHDates { get; set; }
        
        [StringLength(100)]
        public string Address { get; set; }
        
        [StringLength(50)]
        public string City { get; set; }
        
        [StringLength(50)]
        public string State { get; set; }
        
        [StringLength(50)]
        public string Country { get; set; }
        
        [StringLength(50)]
        public string ZIPCode { get; set; }
        
        [StringLength(50)]
        public string Telephone1 { get; set; }
        
        [StringLength(50)]
        public string Telephone2 { get; set; }
        
        [StringLength(50)]
        public string Fax { get; set; }
        
        [StringLength(100)]
        public string ContactPerson { get; set; }
        
        [StringLength(100)]
        public string EMail { get; set; }
        
        /// <summary>
        /// IsUndesirable is a plain flag; no annotation requires either reason field when it is
        /// true.
        /// </summary>
        public bool IsUndesirable { get; set; }
        
        [StringLength(400)]
        public string UndesirableReason1 { get; set; }
        
        [StringLength(400)]
        public string UndesirableReason2 { get; set; }
        
        /// <summary>
        /// Auxiliary fields come in typed groups: 50-character texts, 400-character texts, then
        /// nullable checks, shorts and dates, where null means no value was set.
        /// </summary>
        [StringLength(50)]
        public string CompanyAuxText01 { get; set; }
        
        [StringLength(50)]
        public string CompanyAuxText02 { get; set; }
        
        [StringLength(50)]
        public string CompanyAuxText03 { get; set; }
        
        [StringLength(50)]
        public string CompanyAuxText04 { get; set; }
        
        [StringLength(50)]
        public string CompanyAuxText05 { get; set; }
        
        [StringLength(400)]
        public string CompanyAuxTextA01 { get; set; }
        
        [StringLength(400)]
        public string CompanyAuxTextA02 { get; set; }
        
        public bool? CompanyAuxChk01 { get; set; }
        
        public bool? CompanyAuxChk02 { get; set; }
        
        public short? CompanyAuxLst01 { get; set; }
        
        public short? CompanyAuxLst02 { get; set; }
        
        public DateTime? CompanyAuxDte01 { get; set; }
        
        public DateTime? CompanyAuxDte02 { get; set; }
        
        /// <summary>
        /// CNPJ is Required and capped at 14 characters, so null, an empty string or a longer
        /// string fails validation.
        /// </summary>
        [StringLength(14)]
        [Required]
        public string CNPJ { get; set; }
        
        /// <summary>
        /// CompanyBdccState is a non-nullable short, so it always holds a value and is zero when
        /// left unset.
        /// </summary>
        public short CompanyBdccState { get; set; }
    }
}
