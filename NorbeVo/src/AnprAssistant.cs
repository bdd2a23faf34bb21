/*
 * Wraps a native licensing library and the data types used around it. AnprLicManager loads two
 * native libraries through AnprLoadDll when it is constructed and keeps the developer and update
 * keys passed to Init. It forwards each license operation to an exported function, which the
 * nested NorbeVoLoader2 looks up by name on first use and caches as a static delegate. Online
 * operations use the main library handle, while the two-step offline activation uses the second
 * handle: step 1 produces a request string and step 2 takes back activation data. The rest of the
 * file holds constant tables for image, buffer, colour and error codes, a recognition parameter
 * holder, and result types that turn native plate records into managed results carried by event
 * arguments.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;


namespace NorbeVo
{
	/// <summary>
	/// Integer codes for image file formats; UNKNOWN is 0, so an unset int field reads as unknown.
	/// </summary>
	public class AnprImageFileType
	{
		public const int UNKNOWN	= 0;
		public const int BMP		= 1;
		public const int JPEG		= 2;
		public const int TIFF		= 3;
		public const int PNG		= 4;
	}

	/// <summary>
	/// Integer codes for raw pixel buffer layouts; RGB24/BGR24 and RGBA/BGRA differ only in channel
	/// order, so the code chosen must match the byte order actually in the buffer.
	/// </summary>
	public class AnprImageBufferType
	{
		public const int UNKNOWN	= 0;
		public const int GRAYSCALE	= 1;
		public const int RGB24		= 2;
		public const int RGBA		= 3;
		public const int YUV420		= 4;
		public const int BGR24		= 5;
		public const int BGRA		= 6;
	}



    /// <summary>
    /// Exposed to COM with no generated class interface, so COM clients reach it only through
    /// INorbeVoLicManager. Each instance holds its own library handles and keys, but the resolved
    /// function delegates are static and shared by all instances.
    /// </summary>
    [Guid("AC5621EE-7A93-4d8e-B1F2-B4B870162EE9")]
    [ComVisible(true)]
    [ProgId("NorbeVo.NorbeVoLicManager")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(INorbeVoLicManager))]
    public class AnprLicManager : INorbeVoLicManager, IDisposable
    {
		// data members
        string	mDevLicKey;
        /// <summary>
        /// Developer and update keys set by Init and passed as the first two arguments to the
        /// online native calls; they stay null until Init runs, so Init must be called before any
        /// license method.
        /// </summary>
        string  mUpgradeLicKey;
        /// <summary>
        /// Set after the first Dispose so that an instance unloads the main library at most once.
        /// </summary>
        private bool m_bIsDisposed = false;

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        // Delegates
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoActivateClientRuntimeLicense(string sDevLicenseKey, string updateLicenseKey);
        /// <summary>
        /// The native function writes raw bytes into outStringBuffer up to OutStringBuffLen and
        /// returns a byte count; [Out] copies the filled array back after the call. The loader
        /// first calls it with a null buffer and a zero length to learn the size.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoActivateLicenseOfflineStep1(string sDevLicenseKey, string serverLicenseKey, [Out] byte[] outStringBuffer, int OutStringBuffLen);

        /// <summary>
        /// Receives the activation data string given to either OfflineStep2 method of
        /// AnprLicManager and returns an int status.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoActivateLicenseOfflineStep2(string sDevLicenseKey, string serverLicenseKey, string activatioData);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoActivateServerRuntimeLicense(string sDevLicenseKey, string updateLicenseKey, string runtimeLicenseKey);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoActivateServerTrialLicense(string sDevLicenseKey, string updateLicenseKey);

        /// <summary>
        /// The native function fills the struct in place through the ref argument; the loader
        /// treats a return of 0 as success.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoGetActivatedServerRuntimeLicenseInfo(string sDevLicenseKey, string updateLicenseKey, ref SSSDTAPIAnprLicenseInfo licInfo);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoGetServerTrialLicenseExpiryDays(string sDevLicenseKey, string updateLicenseKey);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoIsClientRuntimeLicenseActivated(string sDevLicenseKey, string updateLicenseKey);

        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate int DelegateNorbeVoIsServerRuntimeLicenseActivated(string sDevLicenseKey, string updateLicenseKey);


        // delegates holders
        private static DelegateNorbeVoActivateServerRuntimeLicense m_fpActivateServerRuntimeLicense = null;
        /// <summary>
        /// Each holder is null until the matching NorbeVoLoader2 method first resolves its export.
        /// Because the holders are static, a delegate resolved through one instance's handle is
        /// reused by every later call from any instance.
        /// </summary>
        private static DelegateNorbeVoIsServerRuntimeLicenseActivated m_fIsServerRuntimeLicenseActivated = null;
        private static DelegateNorbeVoActivateServerTrialLicense m_fpActivateServerTrialLicense = null;
        private static DelegateNorbeVoGetServerTrialLicenseExpiryDays m_fpGetServerTrialLicenseExpiryDays = null;

        private static DelegateNorbeVoActivateClientRuntimeLicense m_fpNorbeVoActivateClientRuntimeLicense = null;
        private static DelegateNorbeVoIsClientRuntimeLicenseActivated m_fpNorbeVoIsClientRuntimeLicenseActivated = null;
        private static DelegateNorbeVoGetActivatedServerRuntimeLicenseInfo m_fpNorbeVoGetActivatedServerRuntimeLicenseInfo = null;

        private static DelegateNorbeVoActivateLicenseOfflineStep1 m_fpNorbeVoActivateLicenseOfflineStep1 = null;
        private static DelegateNorbeVoActivateLicenseOfflineStep2 m_fpNorbeVoActivateLicenseOfflineStep2 = null;

        // fields
        IntPtr m_hDllInstance;
        /// <summary>
        /// Handle of the second native library, used only by the offline activation methods. It is
        /// IntPtr.Zero when the default constructor could not load it, and the offline methods then
        /// return their failure values without calling native code.
        /// </summary>
        IntPtr m_hDllLxrInstance;

        /// <summary>
        /// A failure to load the main library propagates to the caller, while a failure to load the
        /// second library is swallowed, so online licensing still works without the second library.
        /// </summary>
        public AnprLicManager()
        {
            // init native dll
			m_hDllInstance = AnprLoadDll.LoadDll();
            try
            {
            	m_hDllLxrInstance = AnprLoadDll.LoadLxrDll();
            }
            catch (Exception) { m_hDllLxrInstance = IntPtr.Zero; }
        }

        /// <summary>
        /// Loads both libraries from an explicit folder; unlike the default constructor, an
        /// exception from either load reaches the caller.
        /// </summary>
        public AnprLicManager(string nativeRootFolder)
        {
            // init native dll
			m_hDllInstance = AnprLoadDll.LoadDll(nativeRootFolder);
            m_hDllLxrInstance = AnprLoadDll.LoadLxrDll(nativeRootFolder);
        }


        /// <summary>
        /// Finalizer path: unloads the main library if Dispose was never called.
        /// </summary>
        ~AnprLicManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Unloads the main library handle once. UnloadDll swallows its own exceptions, so this
        /// does not throw. Disposing makes no difference here because the class holds no managed
        /// resources that need releasing.
        /// </summary>
        protected void Dispose(bool Disposing)
        {
            if (!m_bIsDisposed)
            {
                if (Disposing)
                {
                }
                try
                {
                    AnprLoadDll.UnloadDll(m_hDllInstance);
                }
                finally
                {

                }
            }
            m_bIsDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running Dispose(false) again after an explicit dispose.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stores the keys for all later calls and reports only whether the main library loaded: 0
        /// when the handle is non-zero, -1 otherwise. The keys themselves are not checked here.
        /// </summary>
        public int Init(string devLicenseKey, string updateLicenseKey)
        {
            mDevLicKey			= devLicenseKey;
            mUpgradeLicKey		= updateLicenseKey;

            return (m_hDllInstance != IntPtr.Zero) ? 0 : -1;
        }

        // runtime license
        public int ActivateServerRuntimeLicense(string runtimeLicenseKey)
        {
            // -1, the same value as AnprError.GENERIC_ERROR, is returned without calling native
            // code when the main library is missing; otherwise the native status passes through
            // unchanged.
            if (m_hDllInstance == IntPtr.Zero) return -1;

			return (int)NorbeVoLoader2.NorbeVoActivateServerRuntimeLicens(m_hDllInstance, mDevLicKey, mUpgradeLicKey, runtimeLicenseKey);
        }
        
        // server runtime license
        public bool IsServerRuntimeLicenseActivated()
        {
            if (m_hDllInstance == IntPtr.Zero) return false;

			int nRes = (int)NorbeVoLoader2.NorbeVoIsServerRuntimeLicenseActivated (m_hDllInstance, mDevLicKey, mUpgradeLicKey);
			// Any non-zero native result counts as activated. When the export cannot be found, the
			// loader returns 0, which therefore reads as not activated.
			return (nRes == 0) ? false : true;
        }

        public int ActivateServerTrialLicense()
        {
            if (m_hDllInstance == IntPtr.Zero) return -1;

			return (int)NorbeVoLoader2.NorbeVoActivateServerTrialLicense(m_hDllInstance, mDevLicKey, mUpgradeLicKey);
        }
        
        public int GetServerTrialLicenseExpiryDays()
        {
            if (m_hDllInstance == IntPtr.Zero) return -1;

			return (int)NorbeVoLoader2.NorbeVoGetServerTrialLicenseExpiryDays(m_hDllInstance, mDevLicKey, mUpgradeLicKey);
        }
        
       
       
        // client runtime license
        public int ActivateClientRuntimeLicense()
        {
            if (m_hDllInstance == IntPtr.Zero) return -1;

			return (int)NorbeVoLoader2.NorbeVoActivateClientRuntimeLicense(m_hDllInstance, mDevLicKey, mUpgradeLicKey);
        }

        public int IsClientRuntimeLicenseActivated()
        {
            // Unlike IsServerRuntimeLicenseActivated, this returns the raw int, which is -1 when
            // the library or the export is missing, so callers interpret the native value
            // themselves.
            if (m_hDllInstance == IntPtr.Zero) return -1;
			
			return (int)NorbeVoLoader2.NorbeVoIsClientRuntimeLicenseActivated(m_hDllInstance, mDevLicKey, mUpgradeLicKey);
        }
        
        public LicenseInfo GetActivatedServerRuntimeLicenseInfo()
        {
			// The loader returns null when the export is missing or when the native call reports a
			// non-zero status, so callers must handle a null result.
			LicenseInfo licInfo = NorbeVoLoader2.NorbeVoGetActivatedServerRuntimeLicenseInfo(m_hDllInstance, mDevLicKey, mUpgradeLicKey);
			return licInfo;
        }

        public string ActivateServerRuntimeLicenseOfflineStep1(string serverLicenseKey)
        {
            // Returns an empty string when the second library is missing, whereas the loader
            // returns null for its own failures, so callers should treat both values as failure.
            if (m_hDllLxrInstance == IntPtr.Zero) return "";

			// Only the developer key and the given server key are passed; the update key takes no
			// part in offline activation.
			return NorbeVoLoader2.NorbeVoActivateLicenseOfflineStep1(m_hDllLxrInstance, mDevLicKey, serverLicenseKey);
        }


        public int ActivateServerRuntimeLicenseOfflineStep2(string serverLicenseKey, string activationData)
        {
            if (m_hDllLxrInstance == IntPtr.Zero) return -1;
			
			return NorbeVoLoader2.NorbeVoActivateLicenseOfflineStep2(m_hDllLxrInstance, mDevLicKey, serverLicenseKey, activationData);
        }

		public string ActivateClienrRuntimeLicenseOfflineStep1()
        {
            // Client offline activation reuses the same native step with a fixed key literal in
            // place of a server license key; here a missing library yields null.
            if (m_hDllLxrInstance == IntPtr.Zero) return null;

			return NorbeVoLoader2.NorbeVoActivateLicenseOfflineStep1(m_hDllLxrInstance, mDevLicKey, "ROYALTYFREE");
        }


        public int ActivateClientRuntimeLicenseOfflineStep2(string activationData)
        {
            if (m_hDllLxrInstance == IntPtr.Zero) return -1;
			
			// The key literal matches the one in ActivateClienrRuntimeLicenseOfflineStep1;
			// changing one without the other makes the two steps pass different keys.
			return NorbeVoLoader2.NorbeVoActivateLicenseOfflineStep2(m_hDllLxrInstance, mDevLicKey, "ROYALTYFREE", activationData);
        }


        /// <summary>
        /// Instance of function delegates static class
        /// </summary>
        private static class NorbeVoLoader2
        {
            // server runtime license
            public static int NorbeVoActivateServerRuntimeLicens(IntPtr dllHandle, string sDevLicenseKey, string updateLicenseKey, string runtimeLicenseKey)
            {
                // Fast path: once the delegate is cached, the dllHandle argument is ignored and
                // the cached function is called directly.
                if (m_fpActivateServerRuntimeLicense != null)
                    return m_fpActivateServerRuntimeLicense(sDevLicenseKey, updateLicenseKey, runtimeLicenseKey);
                else
                {
                    // -1 is returned when the export is not found. The cache then stays null, so
                    // the next call tries the lookup again.
                    int nRes = -1;
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoActivateServerRuntimeLicense");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpActivateServerRuntimeLicense =
                           (DelegateNorbeVoActivateServerRuntimeLicense)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoActivateServerRuntimeLicense));
                    }

                    if (m_fpActivateServerRuntimeLicense != null)
                    {
                        nRes = m_fpActivateServerRuntimeLicense(sDevLicenseKey, updateLicenseKey, runtimeLicenseKey);
                    }
                    return nRes;
                }
            }

            public static int NorbeVoIsServerRuntimeLicenseActivated(IntPtr dllHandle, string sDevLicenseKey, string updateLicenseKey)
            {
                if (m_fIsServerRuntimeLicenseActivated != null)
                    return m_fIsServerRuntimeLicenseActivated(sDevLicenseKey, updateLicenseKey);
                else
                {
                    // Starts at 0 rather than -1, so a missing export reports not activated
                    // through the caller's nRes == 0 test.
                    int nRes = 0;
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoIsServerRuntimeLicenseActivated");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fIsServerRuntimeLicenseActivated =
                           (DelegateNorbeVoIsServerRuntimeLicenseActivated)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoIsServerRuntimeLicenseActivated));
                    }

                    if (m_fIsServerRuntimeLicenseActivated != null)
                    {
                        nRes = m_fIsServerRuntimeLicenseActivated(sDevLicenseKey, updateLicenseKey);
                    }
                    return nRes;
                }
            }


            public static int NorbeVoActivateServerTrialLicense(IntPtr dllHandle, string sDevLicenseKey, string updateLicenseKey)
            {
                if (m_fpActivateServerTrialLicense != null)
                    return m_fpActivateServerTrialLicense(sDevLicenseKey, updateLicenseKey);
                else
                {
                    // Same bind-then-call pattern as NorbeVoActivateServerRuntimeLicens, returning
                    // -1 for a missing export.
                    int nRes = -1;
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoActivateServerTrialLicense");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpActivateServerTrialLicense =
                           (DelegateNorbeVoActivateServerTrialLicense)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoActivateServerTrialLicense));
                    }

                    if (m_fpActivateServerTrialLicense != null)
                    {
                        nRes = m_fpActivateServerTrialLicense(sDevLicenseKey, updateLicenseKey);
                    }
                    return nRes;
                }
            }
                        
            public static int NorbeVoGetServerTrialLicenseExpiryDays(IntPtr dllHandle, string sDevLicenseKey, string updateLicenseKey)
            {
                if (m_fpGetServerTrialLicenseExpiryDays != null)
                    return m_fpGetServerTrialLicenseExpiryDays(sDevLicenseKey, updateLicenseKey);
                else
                {
                    int nRes = -1;
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoGetServerTrialLicenseExpiryDays");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpGetServerTrialLicenseExpiryDays =
                           (DelegateNorbeVoGetServerTrialLicenseExpiryDays)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoGetServerTrialLicenseExpiryDays));
                    }

                    if (m_fpGetServerTrialLicenseExpiryDays != null)
                    {
                        nRes = m_fpGetServerTrialLicenseExpiryDays(sDevLicenseKey, updateLicenseKey);
                    }
                    return nRes;
                }
            }
                        
                        
            // client runtime license
            public static int NorbeVoActivateClientRuntimeLicense(IntPtr dllHandle, string sDevLicenseKey, string updateLicenseKey)
            {
                if (m_fpNorbeVoActivateClientRuntimeLicense != null)
                    return m_fpNorbeVoActivateClientRuntimeLicense(sDevLicenseKey, updateLicenseKey);
                else
                {
                    int nRes = -1;
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoActivateClientRuntimeLicense");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpNorbeVoActivateClientRuntimeLicense =
                           (DelegateNorbeVoActivateClientRuntimeLicense)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoActivateClientRuntimeLicense));
                    }

                    if (m_fpNorbeVoActivateClientRuntimeLicense != null)
                    {
                        nRes = m_fpNorbeVoActivateClientRuntimeLicense(sDevLicenseKey, updateLicenseKey);
                    }
                    return nRes;
                }
            }


            public static int NorbeVoIsClientRuntimeLicenseActivated(IntPtr dllHandle, string sDevLicenseKey, string updateLicenseKey)
            {
                if (m_fpNorbeVoIsClientRuntimeLicenseActivated != null)
                    return m_fpNorbeVoIsClientRuntimeLicenseActivated(sDevLicenseKey, updateLicenseKey);
                else
                {
                    // -1 on a missing export, which IsClientRuntimeLicenseActivated passes
                    // straight to its caller.
                    int nRes = -1;
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoIsClientRuntimeLicenseActivated");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpNorbeVoIsClientRuntimeLicenseActivated =
                           (DelegateNorbeVoIsClientRuntimeLicenseActivated)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoIsClientRuntimeLicenseActivated));
                    }

                    if (m_fpNorbeVoIsClientRuntimeLicenseActivated != null)
                    {
                        nRes = m_fpNorbeVoIsClientRuntimeLicenseActivated(sDevLicenseKey, updateLicenseKey);
                    }
                    return nRes;
                }
            }

            
            public static LicenseInfo NorbeVoGetActivatedServerRuntimeLicenseInfo(IntPtr dllHandle, string sDevLicenseKey, string updateLicenseKey)
            {
                // Resolves the export only when it is not cached. A single null check afterwards
                // then covers both the cached path and the freshly resolved path.
                if (m_fpNorbeVoGetActivatedServerRuntimeLicenseInfo == null)
                {
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoGetActivatedServerRuntimeLicenseInfo");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpNorbeVoGetActivatedServerRuntimeLicenseInfo =
                           (DelegateNorbeVoGetActivatedServerRuntimeLicenseInfo)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoGetActivatedServerRuntimeLicenseInfo));
                    }
                }

                if (m_fpNorbeVoGetActivatedServerRuntimeLicenseInfo != null)
                {
                    // A fresh struct is passed by ref for the native side to fill; its fields are
                    // read only after a zero status.
                    SSSDTAPIAnprLicenseInfo coreLicInfo = new SSSDTAPIAnprLicenseInfo();
                    int nRes = m_fpNorbeVoGetActivatedServerRuntimeLicenseInfo(sDevLicenseKey, updateLicenseKey, ref coreLicInfo);
                    if (nRes != 0) return null;    // error

                    // Copies four fields of the filled struct, under their struct names, into the
                    // managed LicenseInfo returned to callers.
                    LicenseInfo licInfo = new LicenseInfo(coreLicInfo.LicenseKye, coreLicInfo.OemId, coreLicInfo.OemSubType, coreLicInfo.ExpirationTime);
                    return licInfo;
                }
                else
                    return null;
            }


            // offline activation
            public static string NorbeVoActivateLicenseOfflineStep1(IntPtr dllHandle, string sDevLicenseKey, string serverLicenseKey)
            {
                if (m_fpNorbeVoActivateLicenseOfflineStep1 == null)
                {
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoActivateLicenseOfflineStep1");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpNorbeVoActivateLicenseOfflineStep1 =
                           (DelegateNorbeVoActivateLicenseOfflineStep1)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoActivateLicenseOfflineStep1));
                    }
                }

                if (m_fpNorbeVoActivateLicenseOfflineStep1 != null)
                {
                    // call twice: first to get how many bytes will need and second to get actual string
                    byte [] outStringBuffer =null;
                    int OutStringBuffLen = 0;    
                    int nBytes = m_fpNorbeVoActivateLicenseOfflineStep1(sDevLicenseKey, serverLicenseKey, outStringBuffer, OutStringBuffLen);
                    // A zero or negative size ends the method with null and skips the second call.
                    if( nBytes <=0) return null;
                    
                    OutStringBuffLen = nBytes;
                    // The array gets one byte beyond the reported size. For example, a reported 40
                    // gives a 41-byte array whose index 40 is zeroed after the second call, while
                    // the native side is still told the length is 40.
                    outStringBuffer = new byte[OutStringBuffLen+1];
                    nBytes = m_fpNorbeVoActivateLicenseOfflineStep1(sDevLicenseKey, serverLicenseKey, outStringBuffer, OutStringBuffLen);
                    outStringBuffer[OutStringBuffLen]=0;    // terminator

                    // Encoding.Unicode decodes the whole array, terminator byte included, as
                    // UTF-16 little-endian.
                    System.Text.Encoding encoding = System.Text.Encoding.Unicode;
                    string encodedString = encoding.GetString(outStringBuffer);
                    // A non-empty decoded string is appended as the query part of a fixed
                    // activation address and returned; an empty string yields null.
                    if( encodedString != null && encodedString.Length > 0 )
                        return "https://www.activation.example/activate_anpr_offline.php?aoffline=1&" + encodedString;
                    else
                        return null;
                }
                else
                    return null;
            }

            //-------------------------------------------------------------------
            public static int NorbeVoActivateLicenseOfflineStep2(IntPtr dllHandle,
                    string              sDevLicenseKey,
                    string              serverLicenseKey,
                    string              activatioData)
            {
                // Resolved lazily from the handle passed in, which AnprLicManager supplies from
                // the second library in both of its callers.
                if (m_fpNorbeVoActivateLicenseOfflineStep2 == null)
                {
                    IntPtr procAdd = AnprLoadDll.GetProcAddress(dllHandle, "NorbeVoActivateLicenseOfflineStep2");
                    if (procAdd != IntPtr.Zero)
                    {
                        m_fpNorbeVoActivateLicenseOfflineStep2 =
                           (DelegateNorbeVoActivateLicenseOfflineStep2)Marshal.GetDelegateForFunctionPointer(
                           procAdd, typeof(DelegateNorbeVoActivateLicenseOfflineStep2));
                    }
                }

                if (m_fpNorbeVoActivateLicenseOfflineStep2 != null)
                {
					int res = m_fpNorbeVoActivateLicenseOfflineStep2(sDevLicenseKey, serverLicenseKey, activatioData);
					return res;
                }
                // -1 when the export cannot be found.
                return -1;
            }

        }   // class NorbeVoLoader2

    }





    /// <summary>
    /// Static forwarders to ApiDllLoader for loading and unloading the native libraries and for
    /// looking up their exports.
    /// </summary>
    public class AnprLoadDll
    {
        public static void UnloadDll(IntPtr hModule)
		{
			// Any exception from unloading is swallowed, so Dispose and the finalizer never see
			// one.
			try
			{
				ApiDllLoader.UnloadDll(hModule);
			}
			catch (Exception) { ; }
		}

        public static IntPtr LoadDll()
		{
			// GetCallingAssembly yields the assembly of the method that called LoadDll, not this
			// method's own, and the loader receives it in place of an explicit folder.
			return ApiDllLoader.LoadSdtApiDll( System.Reflection.Assembly.GetCallingAssembly() );
		}
		
		
		public static IntPtr LoadLxrDll()
		{			
			return ApiDllLoader.LoadSdtApiLxrDll( System.Reflection.Assembly.GetCallingAssembly() );
		}

        /// <summary>
        /// The folder overloads pass the given path straight to the loader instead of an assembly.
        /// </summary>
        public static IntPtr LoadDll(string nativeRootFolder)
		{
			return ApiDllLoader.LoadSdtApiDll(nativeRootFolder);
		}
		
		public static IntPtr LoadLxrDll(string nativeRootFolder)
		{
			return ApiDllLoader.LoadSdtApiLxrDll(nativeRootFolder);
		}


        /// <summary>
        /// Each method in NorbeVoLoader2 compares the result with IntPtr.Zero and treats zero as a
        /// missing export, returning a failure value instead of building a delegate.
        /// </summary>
        public static IntPtr GetProcAddress(IntPtr dllPointer, string functionName)
		{
			return ApiDllLoader.GetProcAddress(dllPointer, functionName);
		}
    }




    /// <summary>
    /// Source kinds held as static int fields rather than constants, with the values 0, 1 and 2.
    /// </summary>
    public class AnprVideoStreamType
    {
        public AnprVideoStreamType()
        { }
        public static int DEVICE = 0;
        public static int FILE = 1;
        public static int STREAM = 2;
    }

	[ComVisible(true)]
	public class AnprColorSchema
	{
		/// <summary>
		/// AUTO is 255, outside the range of the other values; ALL is numerically BLACK_ON_WHITE
		/// plus WHITE_ON_BLACK (1 + 2 = 3).
		/// </summary>
		public const int AUTO			= 255;
		public const int BLACK_ON_WHITE	= 1;
		public const int WHITE_ON_BLACK	= 2;
		public const int ALL			= 3;
	}

	[ComVisible(true)]
	public class AnprError
	{
		/// <summary>
		/// SUCCESS is 0 and every failure code is negative, so a result can be tested with &lt; 0;
		/// the license methods' -1 equals GENERIC_ERROR.
		/// </summary>
		public const int SUCCESS						= 0;
		public const int GENERIC_ERROR					= -1;
		public const int INVALID_PARAMETER				= -2;
		public const int INVALID_ENGINE_TYPE			= -3;
        public const int NOT_INITIALIZED                = -4;
        public const int NOT_SUPPORTED_FORMAT           = -5;
        public const int INVALID_ENGINE_SATE            = -6;
        public const int CANNOT_SET_PARENT_WND          = -7;
        public const int UNSUPPORTED_COLOR_FORMAT       = -8;
        public const int INSUFFICIENT_BUFFER_SIZE       = -9;
        public const int ENGINE_BUSY                    = -10;
        public const int CANNOT_SET_VIDEO_SOURCE		= -11;
		public const int INSTANCES_LIMIT_REACHED		= -12;
	}
	
	/// <summary>
	/// Plain holder of recognition settings with defaults; every setter stores the value unchanged,
	/// with no validation.
	/// </summary>
	[ComVisible(true)]
	public class AnprParams
	{
		private int		mContrastLevel					= AnprContrastLevel.MEDIUM;
		private bool	mDeinterlace					= false;
		private bool	mDeinterlacedSource				= false;
		private int		mAngleDeviation					= 30;
		private int		mFps							= 20;
		private bool	mUseMinMaxCharHeight			= false;
		private int		mMinCharHeight					= 14;		
		private int		mMaxCharHeight					= 64;		
		/// <summary>
		/// Defaults to AnprColorSchema.AUTO. mCountryCodes has no initializer, so CountryCodes is
		/// null until it is set.
		/// </summary>
		private int		mPlateColorSchema				= AnprColorSchema.AUTO;		
		private int		mPlatePresenceTimeMs			= 1000;		
		private int		mRecognitionTimeoutMs			= 0;		
		private int		mRotateAngle					= 0;		
		private string	mCountryCodes;
		
		public int ContrastLevel
		{
		    get {return mContrastLevel;}
		    set {mContrastLevel = value;}
		}
		
		public bool Deinterlace
		{
		    get {return mDeinterlace;}
		    set {mDeinterlace = value;}
		}
		
		public bool DeinterlacedSource
		{
		    get {return mDeinterlacedSource;}
		    set {mDeinterlacedSource = value;}
		}
		
		public int AngleDeviation
		{
		    get {return mAngleDeviation;}
		    set {mAngleDeviation = value;}
		}
				
		public int Fps
		{
		    get {return mFps;}
		    set {mFps = value;}
		}	
		
		public bool UseMinMaxCharHeight
		{
		    get {return mUseMinMaxCharHeight;}
		    set {mUseMinMaxCharHeight = value;}
		}

		public int MinCharHeight
		{
		    get {return mMinCharHeight;}
		    set {mMinCharHeight = value;}
		}

		public int MaxCharHeight
		{
		    get {return mMaxCharHeight;}
		    set {mMaxCharHeight = value;}
		}

		public int ColorSchema
		{
		    get {return mPlateColorSchema;}
		    set {mPlateColorSchema = value;}
		}

		public int PlatePresenceTimeMs
		{
		    get {return mPlatePresenceTimeMs;}
		    set {mPlatePresenceTimeMs = value;}
		}

		public int RecognitionTimeoutMs
		{
		    get {return mRecognitionTimeoutMs;}
		    set {mRecognitionTimeoutMs = value;}
		}

		public int RotateAngle
		{
		    get {return mRotateAngle;}
		    set {mRotateAngle = value;}
		}
		
		public string CountryCodes
		{
		    get {return mCountryCodes;}
		    set {mCountryCodes = value;}
		}
		
	}


	/// <summary>
	/// Managed result for one plate. BoundaryPoints must hold at least four points when non-null,
	/// because BoundaryRect indexes 0 to 3.
	/// </summary>
	[ComVisible(true)]
	public class AnprResult
	{		
		public string	Text { get; set; }
		public Point[]	BoundaryPoints { get; set; }
		
		/// <summary>
		/// Builds the axis-aligned box around corners taken in the order 0 to 3: left is the
		/// smaller X of points 0 and 3, top the smaller Y of points 0 and 1, right the larger X of
		/// points 1 and 2, bottom the larger Y of points 2 and 3. For example, (10,20), (110,18),
		/// (112,60), (8,62) give X 8, Y 18, width 104 and height 44. With no points, an empty
		/// rectangle is returned.
		/// </summary>
		public Rectangle BoundaryRect
		{
            get 
            {
                if (BoundaryPoints != null)
                    return new Rectangle(Math.Min(BoundaryPoints[0].X, BoundaryPoints[3].X),
                                         Math.Min(BoundaryPoints[0].Y, BoundaryPoints[1].Y),
                                         Math.Max(BoundaryPoints[1].X, BoundaryPoints[2].X) - Math.Min(BoundaryPoints[0].X, BoundaryPoints[3].X),
                                         Math.Max(BoundaryPoints[2].Y, BoundaryPoints[3].Y) - Math.Min(BoundaryPoints[0].Y, BoundaryPoints[1].Y));
                else
                    return new Rectangle();
            }
        }
		public double	Confidence { get; set; }
		public string	CountryCode { get; set; }
		public string	CountryState { get; set; }
		public bool		IsTwoLayerPlate { get; set; }
		public bool		IsWhiteOnBlack { get; set; }
		public int		RecognitionTimeMs { get; set; }
        public int      FrameId { get; set; }
        public float    TrendX { get; set; }
        public float    TrendY { get; set; }
    }
    
    
    /// <summary>
    /// Event payload carrying recognized plates plus an optional frame image, frame id and caller
    /// tag. Dispose releases the image, so the args own whatever image is assigned to them.
    /// </summary>
    public class AnprResultsEventArgs : EventArgs, IDisposable
    {
        private AnprResult []	mResults;
        private System.Drawing.Image	mFrameImage;
        private int mFrameId;
        private Object mFrameTag;

		public AnprResultsEventArgs() { }
        public AnprResultsEventArgs(SSDTAPIResultPlate[] resultPlates)
        {
            // Null or empty input returns early, leaving Results null rather than an empty array.
            if (resultPlates == null || resultPlates.Length == 0) return;
            AnprResult[] results = new AnprResult[resultPlates.Length];
            for (int i=0; i<resultPlates.Length; i++)
            {
                results[i] = new AnprResult();
                results[i].Text             = resultPlates[i].Text;
                results[i].BoundaryPoints   = new Point[4];
                // CornersXY is read as four consecutive x,y pairs, so it must hold at least 8
                // values; pair k becomes BoundaryPoints[k].
                results[i].BoundaryPoints[0]    = new Point(resultPlates[i].CornersXY[0], resultPlates[i].CornersXY[1]);
                results[i].BoundaryPoints[1]    = new Point(resultPlates[i].CornersXY[2], resultPlates[i].CornersXY[3]);
                results[i].BoundaryPoints[2]    = new Point(resultPlates[i].CornersXY[4], resultPlates[i].CornersXY[5]);
                results[i].BoundaryPoints[3]    = new Point(resultPlates[i].CornersXY[6], resultPlates[i].CornersXY[7]);
                results[i].Confidence            = resultPlates[i].Confidence;
                results[i].CountryCode            = resultPlates[i].CountryCode;
                results[i].CountryState            = resultPlates[i].CountryState;
                results[i].IsTwoLayerPlate        = resultPlates[i].IsTwoLayerPlate;
                results[i].IsWhiteOnBlack        = resultPlates[i].IsWhiteOnBlack;
                results[i].RecognitionTimeMs    = resultPlates[i].RecogntionTimeMs;
                results[i].TrendX = resultPlates[i].TrendX;
                results[i].TrendY = resultPlates[i].TrendY;
            }
            mResults = results;
        }
        /// <summary>
        /// Stores the array reference as given, without copying it.
        /// </summary>
        public AnprResultsEventArgs(AnprResult[] results) {mResults = results;}
		/// <summary>
		/// Only the frame image is released; the results hold nothing that needs disposing.
		/// </summary>
		public void Dispose()
        {
			if (mFrameImage != null)
				mFrameImage.Dispose();
		}
        public AnprResult[]			Results		{get {return mResults;}}
        /// <summary>
        /// Can be set after construction, and any image assigned here is disposed by Dispose.
        /// </summary>
        public System.Drawing.Image	FrameImage {get{return mFrameImage;} set{mFrameImage=value;} }
        public int FrameId      { get { return mFrameId; } set { mFrameId = value; } }
        public Object FrameTag  { get { return mFrameTag; } set { mFrameTag = value; } }
    }

}
