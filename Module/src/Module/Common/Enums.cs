namespace Module.Common
{
    using System;
    using JetBrains.Annotations;

    /// <summary>
    /// Licensa é para Condominio ou Parceiro
    /// </summary>
    [Flags]
    [PublicAPI]
    public enum LicenseSponsor
    {
        /// <summary>
        /// Marked Flags but Partner is 0, so HasFlag(Partner) is always true; compare with ==
        /// instead.
        /// </summary>
        Partner = 0,
        Condo = 1,
    }

    /// <summary>
    /// Status da Licensa de aplicação
    /// </summary>
    [Flags]
    [PublicAPI]
    public enum LicenseStatusInfo
    {
        /// <summary>
        /// Inactive is 0 under Flags, so it cannot be tested with HasFlag.
        /// </summary>
        Inactive = 0,
        Active = 1,
        Suspended = 2,
    }

    /// <summary>
    /// Tipo da Licensa de aplicação
    /// </summary>
    [Flags]
    [PublicAPI]
    public enum LicenseTypeInfo
    {
        /// <summary>
        /// Trial is 0, so it is the default value of an unset field.
        /// </summary>
        Trial = 0,
        Subscription = 1,
    }

    /// <summary>
    /// Tipo dos pacotes
    /// </summary>
    [Obsolete("Utilize o recurso disponível no Module.Dto")]
    [Flags]
    [PublicAPI]
    public enum SubscriptionPackageType
    {
        /// <summary>
        /// Advert (3) equals Subscription | Plugin under Flags, so combinations are ambiguous.
        /// </summary>
        Subscription = 1,
        Plugin = 2,
        Advert = 3
    }
}

namespace Module.Common.Enum
{
    using System;
    using System.ComponentModel;

    [Serializable]
    [Obsolete("Utilize o recurso disponível no Module.Dto")]
    public enum EnumStatus
    {

        /// <summary>
        /// Values are persisted: Inactive 0, Active 1, Removed 2, and All 3 for filtering only.
        /// </summary>
        [Description("Ativo")]
        Active = 1,
        [Description("Todos")]
        All = 3,
        [Description("Inativo")]
        Inactive = 0,
        [Description("Removido")]
        Removed = 2
    }
}
