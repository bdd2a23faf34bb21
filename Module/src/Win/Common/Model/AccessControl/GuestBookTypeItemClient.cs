/*
 * Serializable guest type entry as listed by ApiGuestTypes, with its order held as a string.
 */
using System;

namespace Win.Common.Model.AccessControl
{
    [Serializable]
    public class GuestbookTypeItemClient
    {
        public string CGT_ID { get; set; }
        public string CGT_NAME { get; set; }
        public string CGT_ORDER { get; set; }

        public void GuestbookItem() { }
    }
}
