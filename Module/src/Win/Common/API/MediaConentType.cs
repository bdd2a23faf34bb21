namespace Win.Common.API
{
    /// <summary>
    /// Media type strings used for Accept headers and request bodies.
    /// </summary>
    public class MediaConentType
    {
        public const string Json = "application/json";
        public const string FormUrlEncoded = "application/x-www-form-urlencoded";
    }
}
