namespace Win.Common
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Retorno da validação do usuário
    /// </summary>
    [Serializable]
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum UserStatus
    {
        /// <summary>
        /// Marked Flags but the values are sequential, so Disabled (3) equals Ok | WrongPassword;
        /// compare with == instead.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Operação realizada com sucesso
        /// </summary>
        Ok = 1,
        WrongPassword = 2,
        Disabled = 3,
        Unconfirmed = 4,
        Expired = 5
    }
}
