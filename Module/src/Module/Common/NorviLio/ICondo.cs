namespace Module.Common.NorviLio
{
    /// <summary>
    /// Separate from the Interfaces ICondo with the same shape; BiometryLog implements this one.
    /// </summary>
    public interface ICondo
    {
        /// <summary>
        /// COD. condominio
        /// </summary>
        string CON_ID { get; set; }
    }
}
