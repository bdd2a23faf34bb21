/*
 * Serializable filter for querying condo units by block, condo, document status, unit ids,
 * situation or member user, extending FilterBase.
 */
using System;
using System.Collections.Generic;
using Module.Common.Base;

namespace Module.Common
{
    [Serializable]
    public class CondoUnitFilter : FilterBase
    {
        public string CondoBlockId { get; set; }
        public List<string> CondoBlockIdList { get; set; }
        public string CondoId { get; set; }
        public string CondoUnitDocStatusId { get; set; }
        public List<string> CondoUnitIds { get; set; }
        public string CondoUnitSituation { get; set; }
        /// <summary>
        /// Nullable, so a flag can be left unset, distinct from an explicit false.
        /// </summary>
        public bool? MustFilterOnlyLoggedUserUnits { get; set; }
        public bool? MustShowGarageBlock { get; set; }
        public string UnitMemberUserId { get; set; }
    }
}
