using Module.Common;
using Xunit;

namespace Program.Tests.Module
{
    public class RFIDConverterTests
    {
        [Fact]
        public void ToSimpleCode_HexPadsTheSiteToFourDigits()
        {
            Assert.Equal("08060929", RFIDConverter.ToSimpleCode("12300001"));
        }
    }
}
