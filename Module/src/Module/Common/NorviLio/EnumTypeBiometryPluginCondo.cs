namespace Module.Common.NorviLio
{
    using System;
    using JetBrains.Annotations;

    /// <summary>
    /// Enumerador de tipos da Integração
    /// </summary>
    [Serializable]
    [PublicAPI]
    public enum EnumTypeBiometryPluginCondo
    {
        /// <summary>
        /// Integra diretamente com SQL
        /// </summary>
        BD = 1,
        /// <summary>
        /// Integra via API de um plugin
        /// </summary>
        API = 2
    }
}
