namespace Module.Common.Interfaces
{
    /// <summary>
    /// Identifies records that belong to a condominium by its code.
    /// </summary>
    public interface ICondo
    {
        /// <summary>
        /// COD. condominio
        /// </summary>
        string CON_ID { get; set; }
    }
}
