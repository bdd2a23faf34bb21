namespace Module.Common.NorviLio
{
    using JetBrains.Annotations;
    using System;

    /// <summary>
    /// Enumerador de status da Integração
    /// </summary>
    [Serializable]
    [PublicAPI]
    public enum EnumBiometryStatus
    {
        /// <summary>
        /// Aguardando na fila
        /// </summary>
        Idle = 30,
        /// <summary>
        /// Em processamento
        /// </summary>
        InProgress = 31,
        /// <summary>
        /// Concluído com sucesso
        /// </summary>
        Done = 32
    }
}
