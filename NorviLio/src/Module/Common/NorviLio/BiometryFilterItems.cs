/*
 * A filter entry built from a sync payload: an id, a related id, and a type code that defaults to
 * "U".
 */
using System;

namespace Module.Common.NorviLio
{
    [Serializable]
    public class BiometryFilterItems
    {
        public string Id { get; set; }
        public string RelatedId { get; set; }
        public string Type { get; set; } = "U";
    }
}
