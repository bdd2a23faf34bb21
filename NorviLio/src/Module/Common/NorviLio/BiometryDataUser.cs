/*
 * One flattened user row that joins the user with condo, unit, role, status and address columns.
 * Only USR_ID is the key. The bio reference, hash, source id and computed members are not stored.
 * Two derived properties work out whether the user is active and what the display name is.
 */
using System;
using System.Collections.Generic;

namespace Module.Common.NorviLio
{
    [Serializable]
    public class BiometryDataUser : ICondo
    {
        [Attributes.NotMapped] public string USR_BIOIDREF { get; set; }
        /// <summary>
        /// A null USR_ACTIVE counts as active, as do 'Y' and 'y'. Any other character, such as 'N',
        /// makes the user inactive.
        /// </summary>
        [Attributes.NotMapped] public bool IsActive => !USR_ACTIVE.HasValue || USR_ACTIVE.Value.Equals('Y') || USR_ACTIVE.Value.Equals('y');
        /// <summary>
        /// Each name part is trimmed, the parts are joined with one space, and the result is
        /// trimmed again. For example, "Ana " with a null last name gives "Ana ", which trims to
        /// "Ana". When both parts are null the result is an empty string, never null.
        /// </summary>
        [Attributes.NotMapped] public string FullName => (USR_FIRSTNAME?.Trim() + " " + USR_LASTNAME?.Trim())?.Trim();
        [Attributes.NotMapped] public string HashCodeUser { get; set; }
        [Attributes.NotMapped] public string IdSource { get; set; }

        [Attributes.Key] public string USR_ID { get; set; }
        public string CGV_ID { get; set; }
        public string CON_NAME { get; set; }
        public string CNB_NAME { get; set; }
        public string CON_ID { get; set; }
        public string ROL_ID { get; set; }
        public string ROL_NAME { get; set; }
        public char? UUN_BSSENDMAIL { get; set; }
        public char? UUN_SPONSOR { get; set; }
        public string UMT_NAME { get; set; }
        public sbyte? UMT_OCCUPANT { get; set; }
        public string CNU_NAME { get; set; }
        public int? CNU_NUMBER { get; set; }
        public string CNU_NAME_guest { get; set; }
        public int? CNU_NUMBER_guest { get; set; }
        public char? USR_ACTIVE { get; set; }
        public DateTime? USR_BIRTHDAY { get; set; }
        public string USR_RG { get; set; }
        public string USR_CPFCNPJ { get; set; }
        public string USR_FIRSTNAME { get; set; }
        public string USR_LASTNAME { get; set; }
        public string USR_MAIL { get; set; }
        public string USR_GENDER { get; set; }
        public char? USR_MAILACTIVE { get; set; }
        public string USR_PHONE { get; set; }
        public DateTime? USR_LASTACCESS { get; set; }
        public string USR_TAG { get; set; }
        public string UST_NAME { get; set; }
        public string UST_ID { get; set; }
        public DateTime? CGB_DATEIN { get; set; }
        public DateTime? CGB_DATEOUT { get; set; }
        public string USR_DEFAULT_ADDRESS { get; set; }
        public string ADDRESS { get; set; }
        public string CNA_NEIGHBORHOOD { get; set; }
        public string CNA_CITY { get; set; }
        public string CNA_UF { get; set; }
        public string CNA_ZIPCODE { get; set; }

        /// <summary>
        /// This is a public field, not a property, and it starts as an empty list.
        /// </summary>
        public List<ExtendedParamUserItem> extendedParamUserItems = new List<ExtendedParamUserItem>();
    }
}
