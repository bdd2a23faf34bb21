using System;
using System.Globalization;

namespace NorviLio.Virdi
{
    /// <summary>
    /// Date formats of the Virdi tables: a date is yyyyMMdd (C_DateLimit holds two, start and end,
    /// in 16 characters) and a date-time is yyyyMMddHHmmss, digits only.
    /// </summary>
    public static class ConfigGeral
    {
        public static string DefaultDateFormat(DateTime date) => date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);

        public static string DefaultDateTimeFormat(DateTime date) => date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

        public static DateTime BeginningOfMonth(DateTime date) => new DateTime(date.Year, date.Month, 1);

        public static DateTime EndOfMonth(DateTime date) => BeginningOfMonth(date).AddMonths(1).AddDays(-1);
    }
}
