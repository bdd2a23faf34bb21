/*
 * Loads the native recognition and video-capture libraries with LoadLibraryW and returns their
 * module handles, which callers later pass to GetProcAddress and UnloadDll. Each public loader
 * either takes an assembly, whose folder is used as the starting point, or takes a folder
 * directly. All of them end in LoadDll. LoadDll tries folders that depend on process bitness, then
 * the parent folder, then a Debug or Release build folder, and finally the Windows system folder.
 * It throws FileNotFoundException when every attempt fails, so a returned handle is never zero;
 * the assembly overloads are the exception and return IntPtr.Zero for a null assembly.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

namespace NorbeVo
{
    public class ApiDllLoader
    {
        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "LoadLibraryW", SetLastError = true)]
        private static extern IntPtr LoadLibraryW(string librayName);
        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "GetLastError", SetLastError = true)]
        private static extern int GetLastError();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern Boolean Wow64DisableWow64FsRedirection(ref IntPtr ptr);


        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "FreeLibrary", SetLastError = true)]
        public static extern Boolean FreeLibrary(IntPtr hModule);

        /// <summary>
        /// GetProcAddress takes ANSI function names, so this import marshals the name as Ansi
        /// rather than Unicode.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, EntryPoint = "GetProcAddress", SetLastError = false)]
        public static extern IntPtr GetProcAddress(IntPtr dllPointer, string functionName);

        /// <summary>
        /// A null assembly returns IntPtr.Zero instead of throwing, so callers must check the
        /// handle themselves.
        /// </summary>
        public static IntPtr LoadSdtApiDll(Assembly thisAssembly)
        {
            if (thisAssembly == null) return IntPtr.Zero;
            string currentFolderPath = GetAssemblyFolder(thisAssembly);
            return LoadSdtApiDll(currentFolderPath);
        }

        public static IntPtr LoadSdtApiLxrDll(Assembly thisAssembly)
        {
            if (thisAssembly == null) return IntPtr.Zero;

            string currentFolderPath = GetAssemblyFolder(thisAssembly);
            return LoadSdtApiLxrDll(currentFolderPath);
        }

        public static IntPtr LoadSdtVideoDll(Assembly thisAssembly)
        {
            if (thisAssembly == null) return IntPtr.Zero;

            string currentFolderPath = GetAssemblyFolder(thisAssembly);
            return LoadSdtVideoDll(currentFolderPath);
        }

        /// <summary>
        /// The folder is found by cutting Location at its last backslash; for example,
        /// C:\app\bin\NorbeVo.dll gives C:\app\bin. A location with no backslash makes LastIndexOf
        /// return -1, and Substring then throws.
        /// </summary>
        private static String GetAssemblyFolder(Assembly thisAssembly)
        {
            string currentFolderPath = "";
            currentFolderPath = thisAssembly.Location;
            currentFolderPath =
                currentFolderPath.Substring(0, currentFolderPath.LastIndexOf('\\'));
            return currentFolderPath;
        }

        /// <summary>
        /// The Boolean result of FreeLibrary is discarded, so a failed unload goes unreported.
        /// </summary>
        public static void UnloadDll(IntPtr hModule)
        {
            FreeLibrary(hModule);
        }

        public static IntPtr LoadSdtApiDll(String currentFolderPath)
        {
            string apiDll = "NorbeVoApi.dll";
            return LoadDll(currentFolderPath, apiDll);
        }

        public static IntPtr LoadSdtApiLxrDll(String currentFolderPath)
        {
            string apiDll = "NorbeVoApiLxr.dll";
            return LoadDll(currentFolderPath, apiDll);
        }

        public static IntPtr LoadSdtVideoDll(String currentFolderPath)
        {
            string apiDll = "WCaptureGrab.dll";
            return LoadDll(currentFolderPath, apiDll);
        }

        /// <summary>
        /// The search stops at the first LoadLibraryW call that returns a non-zero handle.
        /// </summary>
        private static IntPtr LoadDll(String currentFolderPath, String apiDll)
        {
            IntPtr hDll = new IntPtr(0);

            String systemPath = System.Environment.GetFolderPath(Environment.SpecialFolder.System);
            if (hDll.ToInt64() == 0)
            {
                try
                {
                    // If libraries were not loaded yet then try loading them. 
                    if (IntPtr.Size == 4)
                    {
                        hDll = LoadLibraryW(currentFolderPath + "\\x86\\" + apiDll);
                        if (hDll.ToInt64() == 0)
                        {
                            // This steps up one level (for example, C:\app\bin becomes C:\app) and
                            // retries. The shortened path is kept for the Debug/Release attempt
                            // and for the error message.
                            currentFolderPath = currentFolderPath.Substring(0, currentFolderPath.LastIndexOf('\\'));
                            hDll = LoadLibraryW(currentFolderPath + "\\x86\\" + apiDll);
                        }

                        if (hDll.ToInt64() == 0)
                        {
                            // The build folder is chosen by whether a debugger is attached when
                            // this runs, not by how this assembly was built.
                            if (System.Diagnostics.Debugger.IsAttached)
                                hDll = LoadLibraryW(currentFolderPath + "\\Debug\\" + apiDll);
                            else
                                hDll = LoadLibraryW(currentFolderPath + "\\Release\\" + apiDll);
                        }
                    }
                    else
                    {
                        // The 64-bit branch repeats the 32-bit search, using x64, Debug64 and
                        // Release64.
                        hDll = LoadLibraryW(currentFolderPath + "\\x64\\" + apiDll);
                        if (hDll.ToInt64() == 0)
                        {
                            currentFolderPath = currentFolderPath.Substring(0, currentFolderPath.LastIndexOf('\\'));
                            hDll = LoadLibraryW(currentFolderPath + "\\x64\\" + apiDll);
                        }

                        if (hDll.ToInt64() == 0)
                        {
                            if (System.Diagnostics.Debugger.IsAttached)
                                hDll = LoadLibraryW(currentFolderPath + "\\Debug64\\" + apiDll);
                            else
                                hDll = LoadLibraryW(currentFolderPath + "\\Release64\\" + apiDll);
                        }
                    }
                }
                catch (System.Exception) { }
            }
            if (hDll.ToInt64() == 0)
            {
                hDll = LoadLibraryW(systemPath + "\\" + apiDll);
            }
            if (hDll.ToInt64() == 0)
            {
                // SetLastError on the LoadLibraryW import makes this the error code of the last
                // failed attempt, which is the system-folder one. The message, however, names the
                // application folder, possibly shortened.
                int err = Marshal.GetLastWin32Error();
                throw new FileNotFoundException("Unable to load dependency library: " + currentFolderPath + " Kernel error code: " + err);
            }
            return hDll;
        }

    }
}
