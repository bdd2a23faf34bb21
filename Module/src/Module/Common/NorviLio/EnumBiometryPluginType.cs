namespace Module.Common.NorviLio
{
    using JetBrains.Annotations;
    using System;

    /// <summary>
    /// Enumerador de tipos da integração
    /// </summary>
    [Serializable]
    [PublicAPI]
    public enum EnumBiometryPluginType
    {
        /// <summary>
        /// Numbers are persisted identifiers with gaps, such as 3 and 13 to 19 unused; do not
        /// renumber them.
        /// </summary>
        NorviLioVIRDI = 1,
        NorviLioTELTEVEL = 2,
        NorviLioMelneria = 4,
        NorviLioVIRDI_V2 = 5,
        NorviLioAcessoNET = 6,
        NorviLioWAccess = 7,
        NorviLioForacesso = 8,
        HVX = 9,
        Siscond = 10,
        FaceControl = 11,
        AccessBoard = 12,

        Plate = 20,
        PrinterBrother = 100,

        ControliD = 101
    }
}
