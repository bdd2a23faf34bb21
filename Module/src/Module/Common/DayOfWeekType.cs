namespace Module.Common
{
    using JetBrains.Annotations;
    using System;

    /// <summary>
    /// Represents the days of the week.
    /// </summary>
    [Flags][Serializable][PublicAPI]
    public enum DayOfWeekType : short
    {
        /// <summary>
        /// Bit values skip 2, so combined day masks never use that bit; Sunday is 1 and Monday 4.
        /// </summary>
        Domingo = 1,
        Segunda = 4,
        Terca = 8,
        Quarta = 16,
        Quinta = 32,
        Sexta = 64,
        Sabado = 128,
    }
}
