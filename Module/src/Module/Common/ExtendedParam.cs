/*
 * Two serializable row classes, each tied by a Table attribute to a table name, hold string
 * columns for an extended parameter and for a per-user value. They share BEP_ID and CON_ID
 * properties, and only the user row marks a key column.
 */
using Module.Common.Attributes;
using System;

namespace Module.Common
{
    [Serializable]
    [Table("fw_biometry_extended_param")]
    public class ExtendedParamItem
    {
        public ExtendedParamItem()
        {
            // Every item made by this constructor starts with isInsertable true, and it stays so
            // until a caller sets it false.
            isInsertable = true;
        }

        public string BEP_ID
        {
            get; set;
        }

        public string CON_ID
        {
            get; set;
        }

        public string BEP_TYPE
        {
            get; set;
        }

        public string BEP_VALUE_1
        {
            get; set;
        }

        public string BEP_VALUE_2
        {
            get; set;
        }

        public string BEP_MULTIPLE_VALUE
        {
            get; set;
        }

        public string BPN_ID
        {
            get; set;
        }

        public string showValue
        {
            get; set;
        }

        public bool isInsertable
        {
            get; set;
        }
    }

    [Serializable]
    [Table("fw_biometry_extended_param_user")]
    public class ExtendedParamUserItem
    {
        /// <summary>
        /// BEU_ID is the only property marked as a key here; ExtendedParamItem has none marked.
        /// </summary>
        [Key]
        public string BEU_ID
        {
            get; set;
        }

        public string BEP_ID
        {
            get; set;
        }

        public string CON_ID
        {
            get; set;
        }

        public string CGV_ID
        {
            get; set;
        }

        public string USR_ID
        {
            get; set;
        }

        public string BEU_TYPE
        {
            get; set;
        }

        public string BEU_VALUE_1
        {
            get; set;
        }

        public string BEU_VALUE_2
        {
            get; set;
        }

        /// <summary>
        /// ToRemove and updated start false, since this class has no constructor to set them.
        /// </summary>
        public bool ToRemove
        {
            get; set;
        }

        public bool updated
        {
            get; set;
        }
    }
}
