/*
 * Serializable pair of a name string and an integer total.
 */
using System;

namespace Win.Common
{
    [Serializable]
    public class CondoMembersTotalItem
    {
        public string UST_NAME { get; set; }
        public int TOTAL { get; set; }
    }
}
