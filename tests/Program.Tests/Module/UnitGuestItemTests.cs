/*
 * Tests of UnitGuestItem's access rules, namely entry and exit dates, daily hour windows including
 * ones past midnight, and weekday flags, plus the conversion between DayOfWeek and DayOfWeekType
 * and the formatted list of days. Most cases call the non-public AccessAllowed with a fixed
 * instant, so they do not depend on the clock.
 */
using System;
using System.Reflection;
using Module.Common;
using Module.Common.Extensions;
using Xunit;

namespace Program.Tests.Module
{
    public class UnitGuestItemTests
    {
        private static DateTime? D(string s) => s == null ? (DateTime?)null : DateTime.Parse(s);

        /// <summary>
        /// days defaults to 253, every day of the week. DateTime.Parse gives hour-only strings
        /// today's date, so these cases pass only if AccessAllowed reads just the time of day from
        /// the hour fields.
        /// </summary>
        private static UnitGuestAccessControlItem Item(string entry, string exit, string hourIn = null, string hourOut = null, short days = 253)
            => new UnitGuestAccessControlItem
            {
                GAC_DATEENTRY = D(entry), GAC_DATEEXIT = D(exit),
                GAC_HOURENTRY = D(hourIn), GAC_HOUREXIT = D(hourOut),
                GAC_DAYSOFWEEK = (DayOfWeekType)days
            };

        /// <summary>
        /// AccessAllowed is non-public, so it is found by reflection and called with the instant to
        /// test.
        /// </summary>
        private static bool Allowed(UnitGuestItem guest, string at)
            => (bool)typeof(UnitGuestItem).GetMethod("AccessAllowed", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(guest, new object[] { DateTime.Parse(at) });

        private static UnitGuestItem Guest(params UnitGuestAccessControlItem[] items)
        {
            var guest = new UnitGuestItem();
            guest.AccessControlItems.AddRange(items);
            return guest;
        }

        [Fact]
        public void HasAccessAllowed_RefusesADayOutsideTheWeekDays()
        {
            // Entry yesterday with no exit and every day allowed, so access holds today.
            var guest = Guest(Item(DateTime.Today.AddDays(-1).ToString("s"), null));
            Assert.True(guest.HasAccessAllowed);

            // Clearing today's flag from the full week is the only change, so the refusal comes
            // from the weekday alone.
            guest.AccessControlItems[0].GAC_DAYSOFWEEK = DayOfWeekTypeExtension.GetAllWeek() & ~guest.ConvertToDayOfWeekType(DateTime.Now.DayOfWeek);
            Assert.False(guest.HasAccessAllowed);
        }

        [Fact]
        public void AccessAllowed_WithoutItemsFollowsTheUser()
        {
            var guest = new UnitGuestItem();
            // With no items, the answer depends only on whether USR_ID is set.
            Assert.False(Allowed(guest, "2024-06-03 10:00"));
            guest.USR_ID = "u1";
            Assert.True(Allowed(guest, "2024-06-03 10:00"));
        }

        // 2024-06-03 is a Monday.
        [Theory]
        [InlineData("2024-06-01", "2024-06-05", "08:00", "18:00", 253, "2024-06-03 12:00", true)]
        [InlineData("2024-06-03", null, "08:00", null, 253, "2024-06-03 07:59", false)]    // first day starts at the entry hour
        [InlineData(null, "2024-06-03", null, null, 253, "2024-06-03 23:59:59", true)]     // exit date without hour: whole day
        [InlineData(null, "2024-06-02", null, null, 253, "2024-06-03 00:00", false)]
        [InlineData("2024-06-01", null, "08:00", "18:00", 253, "2024-06-04 07:59", false)] // hour window every day
        [InlineData("2024-06-01", null, "08:00", "18:00", 253, "2024-06-04 18:00:59", true)] // the exit minute counts
        [InlineData("2024-06-01", null, "08:00", "18:00", 253, "2024-06-04 18:01", false)]
        [InlineData(null, null, null, null, 8, "2024-06-03 10:00", false)]                // only Tuesdays
        [InlineData(null, null, "22:00", "06:00", 253, "2024-06-03 23:30", true)]         // window past midnight
        [InlineData(null, null, "22:00", "06:00", 253, "2024-06-04 05:00", true)]
        [InlineData(null, null, "22:00", "06:00", 253, "2024-06-03 12:00", false)]
        public void AccessAllowed_DatesDaysAndHours(string entry, string exit, string hourIn, string hourOut, short days, string at, bool expected)
        {
            Assert.Equal(expected, Allowed(Guest(Item(entry, exit, hourIn, hourOut, days)), at));
        }

        [Fact]
        public void AccessAllowed_AnyItemThatPassesGrantsAccess()
        {
            var expired = Item(null, "2024-06-02");
            var open = Item("2024-06-01", null);
            var unrestricted = Item(null, null);

            Assert.False(Allowed(Guest(expired), "2024-06-03 10:00"));
            // Items are alternatives: one passing item grants access, in either order.
            Assert.True(Allowed(Guest(expired, open), "2024-06-03 10:00"));
            Assert.True(Allowed(Guest(unrestricted, expired), "2024-06-03 10:00"));
        }

        [Fact]
        public void ConvertDayOfWeek_BothWays()
        {
            var guest = new UnitGuestItem();
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                Assert.Equal(day, guest.ConvertToDayOfWeek(guest.ConvertToDayOfWeekType(day)));
            Assert.Equal(DayOfWeekType.Segunda, guest.ConvertToDayOfWeekType(DayOfWeek.Monday));
            // A value with two flags does not map back to either day; the test pins that it gives
            // Saturday.
            Assert.Equal(DayOfWeek.Saturday, guest.ConvertToDayOfWeek(DayOfWeekType.Segunda | DayOfWeekType.Terca));
        }

        [Theory]
        [InlineData((short)20, "SEG, QUA")]
        [InlineData((short)253, "Toda a semana")]
        public void DisplayWeekOfDaysFormated_ListsDays(short days, string expected)
        {
            // 20 is the Segunda and Quarta flags (4 and 16), listed by their short names.
            Assert.Equal(expected, new UnitGuestAccessControlItem { GAC_DAYSOFWEEK = (DayOfWeekType)days }.DisplayWeekOfDaysFormated);
        }
    }
}
