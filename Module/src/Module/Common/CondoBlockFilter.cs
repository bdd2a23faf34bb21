/*
 * Serializable set of criteria for selecting condo blocks by condo, block ids and member user;
 * MustShowGarageBlock starts as false.
 */
using System;
using System.Collections.Generic;

namespace Module.Common
{
    [Serializable]
    public class CondoBlockFilter
    {
        public string CondoId { get; set; }
        public List<string> CondoBlockIdList { get; set; }
        public bool MustShowGarageBlock { get; set; } = false;
        public string UnitMemberUserId { get; set; }
    }
}
