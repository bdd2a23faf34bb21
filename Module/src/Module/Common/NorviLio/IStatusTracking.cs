namespace Module.Common.NorviLio
{
    /// <summary>
    /// A record with both a status and audit fields.
    /// </summary>
    public interface IStatusTracking : IStatus, ITracking
    {
    }
}
