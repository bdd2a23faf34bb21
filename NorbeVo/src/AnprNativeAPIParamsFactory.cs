/*
 * Builds the settings record for the native recognizer from a managed AnprParams. Most values are
 * copied field for field. Contrast level and plate colour schema are copied only when they equal
 * one of the known constants; any other value leaves the native field as the constructor set it.
 * The result is returned by value to the caller, which hands it to the native API.
 */
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace NorbeVo
{
    public class AnprNativeAPIParamsFactory
    {
        public static SSDTAPIParams CreateNativeParams(AnprParams anprParams)
        {
            SSDTAPIParams nativeParams = new SSDTAPIParams();
            // The record carries its own unmanaged byte size, taken from Marshal.SizeOf, so the
            // native side can tell which layout it was given.
            nativeParams.size = Marshal.SizeOf(nativeParams);
            nativeParams.Deinterlace = anprParams.Deinterlace;
            nativeParams.DeinterlacedSource = anprParams.DeinterlacedSource;
            nativeParams.Fps = anprParams.Fps;

            nativeParams.UseMinMaxCharHeight = anprParams.UseMinMaxCharHeight;
            nativeParams.MinCharHeight = anprParams.MinCharHeight;
            nativeParams.MaxCharHeight = anprParams.MaxCharHeight;
            nativeParams.PlatePresenceTimeMs = anprParams.PlatePresenceTimeMs;
            nativeParams.RecognitionTimeoutMs = anprParams.RecognitionTimeoutMs;
            nativeParams.RotateAngle = anprParams.RotateAngle;
            nativeParams.CountryCodes = anprParams.CountryCodes;

            // The source and target names differ here (AngleDeviation becomes DeviationAngle); the
            // value is copied unchanged.
            nativeParams.DeviationAngle = anprParams.AngleDeviation;
            // A value of 5, 10 or 15 is copied as it is; any other value, for example 7, matches
            // no case, and PlateContrastLevel keeps its initial value.
            switch (anprParams.ContrastLevel)
            {
                case AnprContrastLevel.LOW:
                    {
                        nativeParams.PlateContrastLevel = AnprContrastLevel.LOW;
                        break;
                    }
                case AnprContrastLevel.MEDIUM:
                    {
                        nativeParams.PlateContrastLevel = AnprContrastLevel.MEDIUM;
                        break;
                    }
                case AnprContrastLevel.HIGH:
                    {
                        nativeParams.PlateContrastLevel = AnprContrastLevel.HIGH;
                        break;
                    }
            }

            // The colour schema follows the same rule: only the four listed schemas are copied,
            // and anything else leaves PlateColorSchemaFlag at its initial value.
            switch (anprParams.ColorSchema)
            {
                case PlateColorSchema.BLACK_WHITE:
                    {
                        nativeParams.PlateColorSchemaFlag = PlateColorSchema.BLACK_WHITE;
                        break;
                    }
                case PlateColorSchema.WHITE_BLACK:
                    {
                        nativeParams.PlateColorSchemaFlag = PlateColorSchema.WHITE_BLACK;
                        break;
                    }
                case PlateColorSchema.YELLOW_BLACK:
                    {
                        nativeParams.PlateColorSchemaFlag = PlateColorSchema.YELLOW_BLACK;
                        break;
                    }
                case PlateColorSchema.GREEN_WHITE:
                    {
                        nativeParams.PlateColorSchemaFlag = PlateColorSchema.GREEN_WHITE;
                        break;
                    }
            }


            return nativeParams;
        }
    }
}
