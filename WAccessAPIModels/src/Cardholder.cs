/*
 * Holds one person's record as public auto-properties with no methods or shared state, so any code
 * that builds or stores it sets and reads each value directly. The only rules are DataAnnotations
 * attributes: a key marker, a 1-to-8 range, one required string and maximum string lengths. They
 * take effect only when a validator or framework reads them, and assigning a property never checks
 * anything. Nullable members can record an absent value, while plain value-type members always
 * hold one, defaulting to 0 or false.
 */
namespace WAccessAPI.Models
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    
    /// <summary>
    /// The class has only the implicit parameterless constructor. A new instance therefore starts
    /// with every reference and nullable member null and every other member at 0 or false, so
    /// CHType is outside its allowed range until it is set.
    /// </summary>
    public class Cardholder
    {
        /// <summary>
        /// Key marks CHID as the identity for frameworks that read the attribute. As a plain int
        /// with no Required or Range, it lets 0 and negative values pass validation.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
    
        public int CHID { get; set; }
        /// <summary>
        /// Range is inclusive, so 1 and 8 pass while 0 (the default) and 9 fail; the short value is
        /// compared against the int bounds.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(1, 8)]
    
        public short CHType { get; set; }
        /// <summary>
        /// Required rejects null, an empty string and, by default, whitespace-only text, so "  "
        /// fails here even though StringLength alone would pass it; 101 characters fail on length.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        [System.ComponentModel.DataAnnotations.Required]
    
        public string FirstName { get; set; }//100
        /// <summary>
        /// Without Required, null passes, because StringLength treats null as valid and checks only
        /// the maximum here.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string LastName { get; set; }//50
        public Nullable<int> CompanyID { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        public string VisitorCompany { get; set; } //50
        [System.ComponentModel.DataAnnotations.StringLength(100)]
    
        public string EMail { get; set; }//100
        /// <summary>
        /// No attribute bounds CHState, so any short value passes validation.
        /// </summary>
        public short CHState { get; set; }
        public bool IsUndesirable { get; set; }//bit as true or false
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string IsUndesirableReason1 { get; set; }//400
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string IsUndesirableReason2 { get; set; }//400
        /// <summary>
        /// These plain value types cannot be null, so an omitted PartitionID or LastModifOnLocality
        /// cannot be told apart from an explicit 0.
        /// </summary>
        public int PartitionID { get; set; }
        public short LastModifOnLocality { get; set; }
        public Nullable<System.DateTime> LastModifDateTime { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string LastModifBy { get; set; }//50
        /// <summary>
        /// The two validity bounds are independent nullable values with no attribute relating them,
        /// so a missing bound, or an end earlier than the start, passes validation.
        /// </summary>
        public Nullable<System.DateTime> CHStartValidityDateTime { get; set; }//date
        public Nullable<System.DateTime> CHEndValidityDateTime { get; set; }//date
        /// <summary>
        /// These nullable bools can hold true, false or null, unlike plain bools such as
        /// IsUndesirable, which default to false.
        /// </summary>
        public Nullable<bool> CHDownloadRequired { get; set; }//bit as true or false
        public Nullable<bool> TraceCH { get; set; }//bit as true or false
        public short Trace_AlmP { get; set; }
        public Nullable<int> Trace_Act { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string TrustedLogin { get; set; }//50
        public Nullable<int> DefFrontCardLayout { get; set; }
        public Nullable<int> DefBackCardLayout { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string IdNumber { get; set; }//50
        /// <summary>
        /// Null in these limits is a separate state from 0, and any int, negatives included, passes
        /// validation because no Range applies.
        /// </summary>
        public Nullable<int> MaxTransits { get; set; }
        public Nullable<int> MaxMeals { get; set; }
        public bool IgnoreTransitsCount { get; set; }//bit as true or false
        public bool IgnoreMealsCount { get; set; }//bit as true or false
        public bool IgnoreAntiPassback { get; set; }//bit as true or false
        public bool IgnoreZoneCount { get; set; }//bit as true or false
        /// <summary>
        /// Only length is checked, so the PIN may hold any characters, letters included, up to ten
        /// of them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(10)]
       
        public string PIN { get; set; }//10
        public bool RequiresEscort { get; set; }//true or false
        public bool CanEscort { get; set; }//true or false
        public bool CanReceiveVisits { get; set; } //true or false
         /// <summary>
         /// DefaultValue(null) is metadata for designers and serializers and assigns nothing; the
         /// property is already null on construction because it is nullable.
         /// </summary>
         [System.ComponentModel.DefaultValue(null)]
        public Nullable<short> SubZoneID { get; set; }//short
        public bool IgnoreRandomInspection { get; set; }//true or false
        [System.ComponentModel.DataAnnotations.StringLength(10)]
    
        public string CHFloor { get; set; }//10
        public short BdccState { get; set; }
        public bool BdccIgnore { get; set; }//true or false
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string BdccCompanies { get; set; }//400
        public Nullable<short> IdNumberType { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText01 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText02 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText03 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText04 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText05 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText06 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText07 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText08 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText09 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText10 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText11 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText12 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText13 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText14 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(50)]
    
        public string AuxText15 { get; set; }
        /// <summary>
        /// The five AuxTextA properties allow 400 characters each, eight times the 50-character cap
        /// on the fifteen AuxText properties above.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string AuxTextA01 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string AuxTextA02 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string AuxTextA03 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string AuxTextA04 { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(400)]
    
        public string AuxTextA05 { get; set; }
        /// <summary>
        /// Fifteen nullable shorts, AuxLst01 to AuxLst15, carry no range, so null or any short
        /// passes.
        /// </summary>
        public Nullable<short> AuxLst01 { get; set; }
        public Nullable<short> AuxLst02 { get; set; }
        public Nullable<short> AuxLst03 { get; set; }
        public Nullable<short> AuxLst04 { get; set; }
        public Nullable<short> AuxLst05 { get; set; }
        public Nullable<short> AuxLst06 { get; set; }
        public Nullable<short> AuxLst07 { get; set; }
        public Nullable<short> AuxLst08 { get; set; }
        public Nullable<short> AuxLst09 { get; set; }
        public Nullable<short> AuxLst10 { get; set; }
        public Nullable<short> AuxLst11 { get; set; }
        public Nullable<short> AuxLst12 { get; set; }
        public Nullable<short> AuxLst13 { get; set; }
        public Nullable<short> AuxLst14 { get; set; }
        public Nullable<short> AuxLst15 { get; set; }
        /// <summary>
        /// The ten nullable bools here and the ten nullable DateTimes below complete the numbered
        /// groups; none has an attribute, so validation never rejects them.
        /// </summary>
        public Nullable<bool> AuxChk01 { get; set; }
        public Nullable<bool> AuxChk02 { get; set; }
        public Nullable<bool> AuxChk03 { get; set; }
        public Nullable<bool> AuxChk04 { get; set; }
        public Nullable<bool> AuxChk05 { get; set; }
        public Nullable<bool> AuxChk06 { get; set; }
        public Nullable<bool> AuxChk07 { get; set; }
        public Nullable<bool> AuxChk08 { get; set; }
        public Nullable<bool> AuxChk09 { get; set; }
        public Nullable<bool> AuxChk10 { get; set; }
        public Nullable<System.DateTime> AuxDte01 { get; set; }
        public Nullable<System.DateTime> AuxDte02 { get; set; }
        public Nullable<System.DateTime> AuxDte03 { get; set; }
        public Nullable<System.DateTime> AuxDte04 { get; set; }
        public Nullable<System.DateTime> AuxDte05 { get; set; }
        public Nullable<System.DateTime> AuxDte06 { get; set; }
        public Nullable<System.DateTime> AuxDte07 { get; set; }
        public Nullable<System.DateTime> AuxDte08 { get; set; }
        public Nullable<System.DateTime> AuxDte09 { get; set; }
        public Nullable<System.DateTime> AuxDte10 { get; set; }




    }
}
