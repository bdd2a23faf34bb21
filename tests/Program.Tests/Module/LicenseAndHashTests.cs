/*
 * Tests that pin the id forms of BiometryUtils.GetHashCodeUser, the availability and grace-period
 * rules of CondoLicenseInfo, and the value of the all-week flag.
 */
using System;
using System.Collections.Generic;
using Module.Common;
using Module.Common.Extensions;
using Module.Common.NorviLio;
using Xunit;

namespace Program.Tests.Module
{
    public class LicenseAndHashTests
    {
        /// <summary>
        /// Guid.ToByteArray stores the first group in reverse, so the first four bytes read as an
        /// Int32 give 0x01020304, which is 16909060.
        /// </summary>
        private const string Guid1 = "01020304-0506-0708-090a-0b0c0d0e0f10";

        [Theory]
        [InlineData("42", Guid1, 10, "CNTT_42")]                    // the person id wins, with its prefix
        [InlineData("0", Guid1, 20, "#506660481424032516")]         // "0" is absent: first 8 GUID bytes as Int64
        [InlineData("0", Guid1, 10, "#16909060")]                   // longer than the size: first 4 bytes as Int32
        [InlineData(" ", "ffffffff-ffff-ffff-0000-000000000000", 10, "#1")] // blank is absent; minus sign dropped
        [InlineData(null, Guid1, 36, "#" + Guid1)]                  // size 36 keeps the GUID text
        public void GetHashCodeUser_PrefixedForm(string idPessoa, string userId, int size, string expected)
        {
            // The size chooses the form: a person id when present, else the GUID text at 36, else
            // a number from the GUID's leading bytes.
            Assert.Equal(expected, BiometryUtils.GetHashCodeUser(idPessoa, userId, size));
        }

        [Theory]
        [InlineData("42", Guid1, "42")]
        [InlineData(null, Guid1, Guid1)]
        public void GetHashCodeUser_PlainFormHasNoPrefixes(string idPessoa, string userId, string expected)
        {
            Assert.Equal(expected, BiometryUtils.GetHashCodeUser(idPessoa, userId));
        }

        [Fact]
        public void GetHashCodeUser_NonGuidUsesStringHashAndEmptyThrows()
        {
            // The expected value is computed in the same process because string.GetHashCode values
            // can differ between processes and runtimes.
            Assert.Equal("#" + "abc".GetHashCode(), BiometryUtils.GetHashCodeUser(null, "abc", 10));
            // An empty user id throws and does not fall back to a hash.
            Assert.Throws<ArgumentNullException>(() => BiometryUtils.GetHashCodeUser("0", "", 10));
        }

        [Theory]
        [InlineData(-1, 0, LicenseStatusInfo.Active, true)]      // not expired
        [InlineData(-1, 0, LicenseStatusInfo.Suspended, false)]  // status must be Active
        [InlineData(7, 0, LicenseStatusInfo.Active, true)]       // fixed grace of 7 days
        [InlineData(9, 10, LicenseStatusInfo.Active, true)]      // extra days replace the grace
        [InlineData(1, -1, LicenseStatusInfo.Active, false)]     // negative extra days: no grace
        public void IsAvaibleToUse_GraceAfterExpiry(int daysExpired, int extraDays, LicenseStatusInfo status, bool expected)
        {
            // Noon on the day daysExpired days ago; for example 7 means a week ago, still inside
            // the 7-day grace.
            var info = new CondoLicenseInfo
            {
                ExpirationDate = DateTime.Now.Date.AddDays(-daysExpired).AddHours(12),
                LicenseExtraDays = extraDays,
                LicenseStatus = status
            };
            Assert.Equal(expected, info.IsAvaibleToUse);
        }

        [Fact]
        public void PluginAvailable_MatchesTheExactSpuId()
        {
            var info = new CondoLicenseInfo();
            Assert.False(info.PluginAvailable(CondoLicenseInfo.Printer));

            info.Packages.Add(new SubscriptionPackageItem { SpuId = CondoLicenseInfo.Printer });
            Assert.True(info.PluginAvailable(CondoLicenseInfo.Printer));
            // The match is case-sensitive, so the upper-cased id is not found.
            Assert.False(info.PluginAvailable(CondoLicenseInfo.Printer.ToUpper()));
            Assert.False(info.PluginAvailable(CondoLicenseInfo.NorviLio));

            info.Packages = null;
            // A null package list gives false and does not throw.
            Assert.False(info.PluginAvailable(CondoLicenseInfo.Printer));
        }

        [Theory]
        [InlineData((short)253, true)]   // the seven day flags
        [InlineData((short)125, false)]  // without Saturday
        public void AllWeek_OnlyTheSevenDays(short value, bool expected)
        {
            // 253 sets bits 1 and 4 through 128. 125 is 253 without the 128 flag.
            Assert.Equal(253, (short)DayOfWeekTypeExtension.GetAllWeek());
            Assert.Equal(expected, ((DayOfWeekType)value).AllWeek());
        }
    }
}
