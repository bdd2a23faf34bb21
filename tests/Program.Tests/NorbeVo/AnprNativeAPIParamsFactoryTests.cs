/*
 * Tests of how AnprNativeAPIParamsFactory turns AnprParams into the native SSDTAPIParams struct:
 * colour schemas become bit flags, named contrast levels become fixed numbers, and country codes
 * are cut to the struct's inline text buffer.
 */
using System;
using System.Runtime.InteropServices;
using NorbeVo;
using Xunit;

namespace Program.Tests.NorbeVo
{
    public class AnprNativeAPIParamsFactoryTests
    {
        [Theory]
        [InlineData(PlateColorSchema.BLACK_WHITE, 1)]
        [InlineData(PlateColorSchema.WHITE_BLACK, 2)]
        [InlineData(PlateColorSchema.YELLOW_BLACK, 4)]
        [InlineData(PlateColorSchema.GREEN_WHITE, 8)]
        [InlineData(AnprColorSchema.ALL, 0)]
        public void ColorSchemaPassesOnlyTheSingleSchemas(int schema, int flag)
        {
            // Each single schema becomes its own bit (1, 2, 4, 8), while ALL becomes 0.
            Assert.Equal(flag, AnprNativeAPIParamsFactory.CreateNativeParams(new AnprParams { ColorSchema = schema }).PlateColorSchemaFlag);
        }

        [Theory]
        [InlineData(AnprContrastLevel.LOW, 5)]
        [InlineData(AnprContrastLevel.MEDIUM, 10)]
        [InlineData(AnprContrastLevel.HIGH, 15)]
        [InlineData(7, 0)]
        public void ContrastPassesOnlyTheNamedLevels(int level, int native)
        {
            // Level 7 is not a named level and maps to 0.
            Assert.Equal(native, AnprNativeAPIParamsFactory.CreateNativeParams(new AnprParams { ContrastLevel = level }).PlateContrastLevel);
        }

        [Theory]
        [InlineData("BR,AR", "BR,AR")]
        [InlineData("BR,AR,CL,CO,EC,MX,PE,PY,UY,VE,BO,GT,HN,NI,PA,SV,CR,DO,CU,PR,US,CA,ES,PT", "BR,AR,CL,CO,EC,MX,PE,PY,UY,VE,BO,GT,HN,NI,PA,SV,CR,DO,CU,PR,US,")]
        public void CountryCodesAreCutToTheInlineBuffer(string codes, string expected)
        {
            Assert.Equal(expected, RoundTrip(codes).CountryCodes);
        }

        /// <summary>
        /// The inline buffer limit applies only when the struct is marshalled, so this writes it to
        /// unmanaged memory and reads it back.
        /// </summary>
        private static SSDTAPIParams RoundTrip(string codes)
        {
            SSDTAPIParams native = AnprNativeAPIParamsFactory.CreateNativeParams(new AnprParams { CountryCodes = codes });
            // The allocation takes its size from the struct's own size field.
            IntPtr buffer = Marshal.AllocHGlobal(native.size);
            try
            {
                // false because the new buffer holds no earlier structure to free.
                Marshal.StructureToPtr(native, buffer, false);
                return (SSDTAPIParams)Marshal.PtrToStructure(buffer, typeof(SSDTAPIParams));
            }
            finally { Marshal.FreeHGlobal(buffer); }
        }
    }
}
