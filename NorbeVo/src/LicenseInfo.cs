/*
 * Holds a license key, OEM id, flag and expiration time as plain settable properties.
 */
using System;

namespace NorbeVo
{
    public class LicenseInfo
    {
        public LicenseInfo(String key, int oemId, int flag, Int64 expTimeMs)
        {
            this.Key = key;
            this.Flag = flag;
            this.OEMID = oemId;
            // FromFileTime reads the value as a Windows file time, counted in 100-nanosecond
            // intervals, and returns local time.
            this.ExpirationDate = DateTime.FromFileTime(expTimeMs);
        }

        /// <summary>
        /// OEMID stays 0, and the expiration is set to the time of construction.
        /// </summary>
        public LicenseInfo()
        {
            this.Key = "";
            this.Flag = 0;
            this.ExpirationDate = DateTime.Now;
        }

        public string Key { get; set; }
        public int OEMID { get; set; }
        public int Flag { get; set; }
        public DateTime ExpirationDate { get; set; }
    }
}
