/*
 * Bundles the users, access-control windows and vehicles fetched for one condo (CON_ID). All three
 * lists start empty rather than null. FetchBiometryDataAsync caches one instance of this per
 * process and refetches only while CON_ID is empty.
 */
using System;
using System.Collections.Generic;

namespace Module.Common.NorviLio
{
    [Serializable]
    public class BiometryData : ICondo
    {
        public string CON_ID { get; set; }

        public List<BiometryDataUser> Users { get; set; } = new List<BiometryDataUser>();
        public List<BiometryDataUserAccessControl> AccessControls { get; set; } = new List<BiometryDataUserAccessControl>();
        public List<BiometryDataVehicle> Vehicles { get; set; } = new List<BiometryDataVehicle>();
    }
}
