/*
 * Serializable base for search filters holding a keyword and optional paging limits.
 */
namespace Module.Common.Base
{
    using System;

    [Serializable]
    public abstract class FilterBase
    {
        #region Properties

        public string Keyword { get; set; }

        public int? LimitMax { get; set; }

        /// <summary>
        /// True only when both values are set; LimitMax 10 with LimitStart null gives false.
        /// </summary>
        public bool LimitMustBeUsed => LimitMax != null && LimitStart != null;

        public int? LimitStart { get; set; }

        #endregion
    }
}
