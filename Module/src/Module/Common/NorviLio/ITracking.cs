namespace Module.Common.NorviLio
{
    using System;
    /// <summary>
    /// Audit fields set when a record is created or changed.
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
