/*
 * One flattened vehicle row: the vehicle's make, model, color, plate, picture and tag, plus the
 * condo, block, unit and owner columns joined to it. VEH_ID is the key. The bio reference and hash
 * are not stored. VEH_ACTIVE defaults to 'Y'.
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    public class BiometryDataVehicle : ICondo
    {
        [Attributes.NotMapped] public string USR_BIOIDREF { get; set; }
        [Attributes.NotMapped] public string HashCodeUser { get; set; }
        [Attributes.Key] public string VEH_ID { get; set; }
        public string CON_NAME { get; set; }
        public string CNB_ID { get; set; }
        public string CNB_NAME { get; set; }
        public string CNU_ID { get; set; }
        public string CNU_NAME { get; set; }
        public int? CNU_NUMBER { get; set; }
        public string USR_FIRSTNAME { get; set; }
        public string USR_LASTNAME { get; set; }
        public string USR_ID { get; set; }
        public string USR_MAIL { get; set; }
        public string USR_GENDER { get; set; }
        public string VEH_MAKE { get; set; }
        public string VEH_MODEL { get; set; }
        public string VEH_COLOR { get; set; }
        public string VEH_LICENSEPLATE { get; set; }
        public DateTime? VEH_CREATEDDATE { get; set; }
        public string USR_ID_VEHICLE { get; set; }
        public string CON_ID { get; set; }
        public string VET_ID { get; set; }
        public byte[] VEH_PICTURE { get; set; }
        public string VEH_TAG { get; set; }
        public string VEH_USR_ID { get; set; }
        public string VET_NAME { get; set; }
        public char? VEH_ACTIVE { get; set; } = 'Y';
    }
}
