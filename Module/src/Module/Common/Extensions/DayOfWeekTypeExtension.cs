namespace Module.Common.Extensions
{
    public static class DayOfWeekTypeExtension
    {
        /// <summary>
        /// Todos os dias da semana <see cref="AllWeek(DayOfWeekType)"/>
        /// </summary>
        public static bool AllWeek(this DayOfWeekType dayOfWeek)
        {
            // True only when exactly all seven days are set. Any extra flag value makes it false.
            return dayOfWeek == GetAllWeek();
        }

        /// <summary>
        /// Obtém todos os dias da semana <see cref="GetAllWeek"/>
        /// </summary>
        public static DayOfWeekType GetAllWeek()
        {
            // The union of the seven day flags. It is both the default and the "all week"
            // reference value.
            return DayOfWeekType.Domingo
                                    | DayOfWeekType.Segunda
                                    | DayOfWeekType.Terca
                                    | DayOfWeekType.Quarta
                                    | DayOfWeekType.Quinta
                                    | DayOfWeekType.Sexta
                                    | DayOfWeekType.Sabado;
        }
    }
}
