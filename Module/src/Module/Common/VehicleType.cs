using System;

namespace Module.Common
{
    /// <summary>
    /// Lookup pair of a vehicle type id and name, matching VehicleItem.VET_ID and VET_NAME.
    /// </summary>
    [Serializable]
    public class VehicleType
    {
        /// <summary>
        /// ID do Tipo do Veículo <see cref="VET_ID"/>
        /// </summary>
        public string VET_ID
        {
            get;
            set;
        }
        /// <summary>
        /// Nome do Tipo do Veículo <see cref="VET_NAME"/>
        /// </summary>
        public string VET_NAME
        {
            get;
            set;
        }
    }
}
