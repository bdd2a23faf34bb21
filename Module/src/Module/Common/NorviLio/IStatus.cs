namespace Module.Common.NorviLio
{
    /// <summary>
    /// Holds the numeric status such as EnumStatus values.
    /// </summary>
    public interface IStatus
    {
        /// <summary>
        /// Situação da Model
        /// </summary>
        int Status { get; set; }
    }
}
