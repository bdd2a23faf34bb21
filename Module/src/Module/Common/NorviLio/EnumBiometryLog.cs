namespace Module.Common.NorviLio
{
    using JetBrains.Annotations;
    using System;

    /// <summary>
    /// Stored as an int in BiometryLog.BLG_TYPE, so the numbers must stay fixed.
    /// </summary>
    [Serializable]
    [PublicAPI]
    public enum EnumBiometryLog
    {
        /// <summary>
        /// Log de informações gerais
        /// </summary>
        Information = 0,
        /// <summary>
        /// Log de alertas, no qual a integração pode funcionar mesmo assim
        /// </summary>
        Alert = 1,
        /// <summary>
        /// Log de erros críticos
        /// </summary>
        Error = 2

    }
}
