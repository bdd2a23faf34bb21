/*
 * Serializable record of one guest book entry: string ids, visitor and visit details, vehicle
 * data, picture fields and times. ApiAccessControl posts it, and ApiGuestBook and
 * ApiFindGuestByName return it.
 */
using System;

namespace Win.Common.Model.AccessControl
{
    [Serializable]
    public class GuestBookItemClient
    {
        /// <summary>
        /// Every id is a string, so callers pass ids as text even when they look numeric.
        /// </summary>
        public string CGB_ID { get; set; }
        public string CGV_ID { get; set; }
        public string CGB_RG { get; set; }
        public string CGB_NAME { get; set; }
        public string CGV_COMPANY { get; set; }
        public string CGB_DESC { get; set; }
        /// <summary>
        /// DateTime is a value type, so an entry with no time set holds default(DateTime) rather
        /// than null. The same holds for ALLOWEDDATEIN and ALLOWEDDATEOUT.
        /// </summary>
        public DateTime CGB_DATEIN { get; set; }
        public DateTime CGB_DATEOUT { get; set; }
        public string USR_ID { get; set; }
        public string CGB_VISITEDUSR_ID { get; set; }
        public string CNB_ID { get; set; }
        public string CNU_ID { get; set; }
        public string CON_ID { get; set; }
        public string CON_NAME { get; set; }
        public string CGT_NAME { get; set; }
        public string BlockName { get; set; }
        public string UnitName { get; set; }
        public string STR_Block_Unit { get; set; }
        /// <summary>
        /// A picture can arrive as raw bytes here, as a string in CGB_PICTUREDATA or as ImageUrl.
        /// Nothing in this class keeps these three in step.
        /// </summary>
        public byte[] GuestPicture { get; set; }
        public string UserRegName { get; set; }
        public string ImageUrl { get; set; }
        public string CGB_LICENSEPLATE { get; set; }
        public string VET_ID { get; set; }
        public string VET_NAME { get; set; }
        public string CGB_PICTUREDATA { get; set; }
        public string CGT_ID { get; set; }
        public string CGV_PHONE { get; set; }
        public string CGB_ACCESSTAG { get; set; }
        public string GuestTypeName { get; set; }
        public string VisitedName { get; set; }

        public string CGV_USR_ID { get; set; }
        public string CGV_GENRE { get; set; }
        public string CGV_VEHICLE { get; set; }
        public string CGV_TAG { get; set; }

        public string CRS_ID { get; set; }
        public string ResourceName { get; set; }
        public string UST_ID { get; set; }

        public DateTime ALLOWEDDATEIN { get; set; }
        public DateTime ALLOWEDDATEOUT { get; set; }
    }
}
