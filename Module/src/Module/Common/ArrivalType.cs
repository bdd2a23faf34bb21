/*
 * Serializable pair of an identifier and a display name for an arrival type, with three predefined
 * values exposed as static properties.
 */
using System;

namespace Module.Common
{
    [Serializable]
    public class ArrivalType
    {
        public string ART_ID { get; set; }
        public string ART_NAME { get; set; }

        /// <summary>
        /// Each predefined getter builds a new instance on every call, so two reads are never the
        /// same object; compare ART_ID, not references.
        /// </summary>
        public static ArrivalType ArrivalTypeFoot
        {
            get
            {
                return new ArrivalType() { ART_ID = "e9ae23f4-85f6-11e8-9a2b-c86bbe7a295f", ART_NAME = "A pé" };
            }
        }
        public static ArrivalType ArrivalTypeVehicleOwn
        {
            get
            {
                return new ArrivalType() { ART_ID = "e9ae2413-85f6-11e8-9a2b-c86bbe7a295f", ART_NAME = "Veículo próprio" };
            }
        }
        public static ArrivalType ArrivalTypeVehiclePrivate
        {
            get
            {
                return new ArrivalType() { ART_ID = "e9ae2418-85f6-11e8-9a2b-c86bbe7a295f", ART_NAME = "Veículo particular" };
            }
        }
    }
}
