namespace Win.Common.Model.AccessControl.DTO
{
    /// <summary>
    /// Answer of a guest book check-in: the entry registered for the visitor.
    /// </summary>
    public class CheckInResultDTO
    {
        public GuestBookItemClient Data { get; set; }
    }
}
