/*
 * Declares the COM-facing contract of an image and video recognition component: dual interfaces
 * for reading still images, reading video streams and handling licenses, two delegates that carry
 * results events, and a sequentially laid-out struct for native interop. Only signatures appear
 * here, and their int return values are defined by the implementations.
 */
namespace NorbeVo
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Dual interface: COM clients can call through the vtable or late-bound through IDispatch by
    /// DispId, so the Guid and every DispId must stay fixed once clients are built against them.
    /// </summary>
    [Guid("CFBF5C92-C461-4e28-8403-4227C1E6C7A0"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INorbeVoImageEngine
    {
        [DispId(1)]
        int Create(string licenseKey, int runnersCount);
        [DispId(2)]
        int Init(AnprParams anprParams);
        [DispId(3)]
        int SetActiveScanRectangle(int Left, int Top, int Right, int Bottom);
        [DispId(4)]
        int ReadImageFile(string FilePath, int PageIngex, object farameParam);
        [DispId(5)]
        int ReadBitmapHandle(IntPtr hBitmap, object farameParam);
        [DispId(6)]
        int ReadImageFileMemBuffer(IntPtr buffer, long size, int fileType, int pageIndex, object tag);
    }

    [Guid("CFBF5C92-C461-4e28-8403-4227C1E6C7A2"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INorbeVoLicManager
    {
        [DispId(1)]
        int Init(string devLicenseKey, string updateLicenseKey);
        [DispId(2)]
        int ActivateServerRuntimeLicense(string runtimeLicenseKey);
        [DispId(3)]
        bool IsServerRuntimeLicenseActivated();
        [DispId(4)]
        int ActivateServerTrialLicense();
        [DispId(5)]
        int GetServerTrialLicenseExpiryDays();
        [DispId(6)]
        int ActivateClientRuntimeLicense();
        [DispId(7)]
        int IsClientRuntimeLicenseActivated();
    }

    [Guid("CFBF5C92-C461-4e28-8403-4227C1E6C7A1"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INorbeVoVideoEngine
    {
        [DispId(1)]
        int Create(string licenseKey, int runnersCount);
        [DispId(2)]
        int Init(AnprParams anprParams);
        [DispId(3)]
        int SetActiveScanRectangle(int left, int top, int right, int bottom);
        [DispId(4)]
        int ReadVideoStream(int streamType, string streamPath, Control parentControl);
        /// <summary>
        /// The numbering jumps from 4 to 6. Late-bound callers match by number, so existing ids
        /// must not be shifted to close the gap.
        /// </summary>
        [DispId(6)]
        int ReadBitmapHandle(IntPtr bitmap, object tag);
        [DispId(7)]
        int ReadImageFileMemBuffer(IntPtr buffer, long size, int fileType, int pageIndex, object tag);
        [DispId(8)]
        int Reset();
    }

    public delegate void ImageRecognitionResultsEventHandler(object sender, AnprResultsEventArgs eventArgs);

    /// <summary>
    /// Fields marshal in declaration order with 4-byte packing and Unicode strings, so reordering
    /// or retyping any field shifts the native offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=4)]
    public struct SSDTAPIParams
    {
        public int size;
        /// <summary>
        /// By default each bool in this struct marshals as a 4-byte Win32 BOOL, not as one byte.
        /// </summary>
        public bool Deinterlace;
        public bool DeinterlacedSource;
        public int DeviationAngle;
        public int Fps;
        public bool UseMinMaxCharHeight;
        public int MinCharHeight;
        public int MaxCharHeight;
        public int PlateContrastLevel;
        public int PlateColorSchemaFlag;
        public int PlatePresenceTimeMs;
        public int RecognitionTimeoutMs;
        public int RotateAngle;
        /// <summary>
        /// Stored inline as a fixed buffer of 64 UTF-16 characters (128 bytes). A longer string is
        /// cut short to fit along with its terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=0x40)]
        public string CountryCodes;
        public bool bMinimizeReallocs;
    }

    /// <summary>
    /// It has the same signature as the image results delegate, so one handler method can serve
    /// both.
    /// </summary>
    public delegate void VideoRecognitionResultsEventHandler(object sender, AnprResultsEventArgs eventArgs);
}
