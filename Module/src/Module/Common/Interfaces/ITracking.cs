namespace Module.Common.Interfaces
{
    using System;
    /// <summary>
    /// Audit timestamps and the acting user for a record.
    /// </summary>
    public interface ITracking
    {
        /// <summary>
        /// Data de criação
        /// </summary>
        DateTime CreatedAt { get; set; }
        /// <summary>
        /// Data da última atualização
        /// </summary>
        DateTime UpdatedAt { get; set; }
        /// <summary>
        /// Usuário que inseriu ou alterou a informação
        /// </summary>
        string UserId { get; set; }
    }
}
