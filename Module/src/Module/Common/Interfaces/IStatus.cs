namespace Module.Common.Interfaces
{
    /// <summary>
    /// Numeric status, often an EnumStatus value.
    /// </summary>
    public interface IStatus
    {
        /// <summary>
        /// Situação do registro
        /// </summary>
        int Status { get; set; }
    }

}
