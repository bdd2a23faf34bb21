using System;
using System.Runtime.InteropServices;

namespace NorbeVo
{
    /// <summary>
    /// Plate colour schemas as flags understood by the native engine (text colour on background
    /// colour); BLACK_WHITE and WHITE_BLACK have the values of AnprColorSchema.BLACK_ON_WHITE and
    /// WHITE_ON_BLACK.
    /// </summary>
    [ComVisible(true)]
    public class PlateColorSchema
    {
        public const int BLACK_WHITE  = 1;
        public const int WHITE_BLACK  = 2;
        public const int YELLOW_BLACK = 4;
        public const int GREEN_WHITE  = 8;
    }

    /// <summary>
    /// Licence info filled in by the native library; ExpirationTime is a Windows FILETIME read as
    /// one 64-bit value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=4)]
    public struct SSSDTAPIAnprLicenseInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x40)]
        public string LicenseKye;
        public int OemId;
        public int OemSubType;
        public Int64 ExpirationTime;
    }

    /// <summary>
    /// One recognised plate as the native engine reports it; CornersXY holds four x,y pairs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=4)]
    public struct SSDTAPIResultPlate
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x40)]
        public string Text;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public int[] CornersXY;
        public double Confidence;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x10)]
        public string CountryCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x10)]
        public string CountryState;
        public bool IsTwoLayerPlate;
        public bool IsWhiteOnBlack;
        public int RecogntionTimeMs;
        public float TrendX;
        public float TrendY;
    }
}
