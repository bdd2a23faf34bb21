/*
 * Tests that pin RFIDConverter's conversion between code-and-site Wiegand text and a single card
 * number, and its random tag generator.
 */
using Module.Common;
using Xunit;

namespace Program.Tests.Module
{
    public class RFIDConverterTests
    {
        /// <summary>
        /// The first three digits are the code and the rest the site, giving code * 65536 + site
        /// padded to eight digits; for example, 123 * 65536 + 1 = 8060929 becomes "08060929".
        /// </summary>
        [Theory]
        [InlineData("25565535", true, "16777215")]       // code FF, site FFFF
        [InlineData("12300001", false, "08060929")]      // decimal split: 123 * 65536 + 1
        [InlineData(" 123 00001 ,99900001", true, "08060929")] // first entry only, blanks dropped
        [InlineData("12399999", true, "08160927")]       // site above FFFF: 123 * 65536 + 99999
        [InlineData("2100000", false, "01376256")]       // two-digit code: 21 * 65536 + 0
        [InlineData("2100000", true, "01376256")]
        [InlineData("65535", true, "65535")]             // below the radix: unchanged
        [InlineData("12A00001", true, "12A00001")]       // not a number: unchanged
        [InlineData(null, true, null)]
        public void ToSimpleCode_SplitsThreeDigitCodeAndSite(string input, bool hexa, string expected)
        {
            Assert.Equal(expected, RFIDConverter.ToSimpleCode(input, hexa));
        }

        /// <summary>
        /// The inverse divides by 65536; for example, 1376256 gives code 21 and remainder 0,
        /// written as "21" then "00000".
        /// </summary>
        [Theory]
        [InlineData("1376256", true, "2100000")]         // site padded to five digits
        [InlineData("8060929", false, "12300001")]       // decimal path
        [InlineData("98304", false, "132768")]           // decimal path truncates: 1 * 65536 + 32768
        [InlineData("65535", true, "65535")]
        [InlineData("x", true, "x")]
        public void ToWiegandAcura_WritesCodeThenSite(string input, bool useInt64, string expected)
        {
            Assert.Equal(expected, RFIDConverter.ToWiegandAcura(input, useInt64));
        }

        [Fact]
        public void GerarTagUsuario_GivesAWiegandTagWithinTheCardLimit()
        {
            string tag = RFIDConverter.GerarTagUsuario();
            // The tag is read on the decimal path, the same path the plain ToWiegandAcura call
            // below uses.
            long value = long.Parse(RFIDConverter.ToSimpleCode(tag, useHexa: false));

            Assert.InRange(value, RFIDConverter.MAX_VALUE_CONST, RFIDConverter.MAX_VALUE_CARDACURA);
            // Converting back must rebuild the exact tag, so the round trip loses nothing.
            Assert.Equal(tag, RFIDConverter.ToWiegandAcura(value.ToString()));
        }
    }
}
