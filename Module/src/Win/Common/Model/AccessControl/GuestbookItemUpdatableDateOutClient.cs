/*
 * Serializable two-field record pairing a CGV_ID with a CGB_DATEOUT time.
 */
using System;

namespace Win.Common.Model.AccessControl
{
    [Serializable]
    public class GuestbookItemUpdatableDateOutClient
    {
        public string CGV_ID { get; set; }
        public DateTime CGB_DATEOUT { get; set; }
    }
}
