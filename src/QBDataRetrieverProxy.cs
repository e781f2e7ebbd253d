/*
 * Loads the native QBSearch.dll at run time and exposes its exports as internal static methods for
 * the rest of the UI. The static constructor calls Initialize, which loads the library with
 * LoadLibrary, finds each export with GetProcAddress and stores it as a typed delegate in a static
 * field. The wrappers invoke those delegates; the string-returning ones hand the native code a
 * one-element string array, then copy slot 0 into their out parameter. The module handle and
 * delegate fields are the only shared state, and they are set once before any wrapper can run.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace QBSearchUI
{
    /// <summary>
    /// This class is to wrap all the unmanaged code calls
    /// </summary>
    static class QBDataRetrieverProxy
    {
        /// <summary>
        /// Runs once, before the first use of any member, so callers never call Initialize
        /// themselves; its true or false result is discarded here.
        /// </summary>
        static QBDataRetrieverProxy()
        {
            Initialize();
        }

        internal static bool GetConnectionString(out string connectionString)
        {
            connectionString = string.Empty;
            // The native function writes its string into the single slot of output;
            // connectionString is replaced only when the native call reports success, otherwise it
            // stays empty.
            string[] output = new string[1];
            bool bRetval = m_pFuncGetConnectionString(output);
            if (bRetval)
            {
                connectionString = output[0];
            }
            return bRetval;
        }

      /// <summary>
      /// Same one-slot pattern as GetConnectionString.
      /// </summary>
      internal static bool GetCurrencyCode(out string currencyCode)
      {
        currencyCode = string.Empty;
        string[] output = new string[1];
        bool bRetval = m_pFuncGetCurrencyCode(output);
        if (bRetval)
        {
          currencyCode = output[0];
        }
        return bRetval;
      }
      /// <summary>
      /// Uses the same one-slot pattern, leaving userName empty when the native call returns false.
      /// </summary>
      internal static bool GetCurrentUser(out string userName)
        {
            userName = string.Empty;
            string[] output = new string[1];
            bool bRetval = m_pFuncGetCurrentUser(output);
            if (bRetval)
            {
                userName = output[0];
            }
            return bRetval;
        }

        /// <summary>
        /// Returns true no matter what the native function returns, and resultXML takes whatever is
        /// in output[0], which is null if the native side writes nothing; args is passed through
        /// unchanged.
        /// </summary>
        internal static bool GetFeatureSearchData(out string resultXML, string args)
        {
            resultXML = string.Empty;
            string[] output = new string[1];

            m_pFuncGetFeatureSearchData(output, args);
            resultXML = output[0];
            return true;
        }

        /// <summary>
        /// Same shape as GetFeatureSearchData: the native result is not consulted and the method
        /// reports true.
        /// </summary>
        internal static bool GetUserPermissions(out string permissions, string args)
        {
            permissions = string.Empty;
            string[] output = new string[1];

            m_pFuncGetUserPermissions(output, args);
            permissions = output[0];
            return true;
        }

        /// <summary>
        /// The integer array and its count are passed separately because the marshalled array
        /// reaches native code as a bare pointer with no length, so count should not exceed
        /// args.Length.
        /// </summary>
        internal static bool GetMenuPath(out string menuPaths, int[] args, int count)
        {
            menuPaths = string.Empty;
            string[] output = new string[1];

            m_pFuncGetMenuPath(output, args, count);
            menuPaths = output[0];
            return true;
        }


        /// <summary>
        /// Like the other wrappers, this throws NullReferenceException if the export was not found
        /// during Initialize, because its delegate field is still null.
        /// </summary>
        internal static long ExecuteQBCommand(string commandString)
        {
            return m_pFuncExecuteQBCommand(commandString);
        }

        /// <summary>
        /// The native function's bool result is dropped, so callers cannot tell whether tracking
        /// succeeded.
        /// </summary>
        internal static void TrackQBSearchEvent(short eventCode, string eventString)
        {
            m_pFuncTrackQBSearchEvent(eventCode, eventString);
        }

        internal static int IsMUMode()
        {
            return m_pFuncIsMUMode();
        }

        static bool Initialize()
        {
            bool bRetval = false;
            // The zero-handle guard makes loading happen only once even if Initialize ran again.
            if (IntPtr.Zero == m_pQBSearchDll)
            {
                // LoadLibrary resolves the bare file name through the Windows DLL search order; on
                // failure the handle stays zero and every delegate field stays null.
                m_pQBSearchDll = NativeMethods.LoadLibrary("QBSearch.dll");
                if (m_pQBSearchDll != IntPtr.Zero)
                {
                    // Each export is looked up by name and converted to a typed delegate
                    // independently, so one missing export leaves only its own field null.
                    IntPtr pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "GetConnectionString");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncGetConnectionString = (GetConnectionStringDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(GetConnectionStringDelegate));
                        // bRetval ends true if at least one export was found, so a true result
                        // does not mean all of them were bound.
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "GetCurrentUser");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncGetCurrentUser = (GetCurrentUserDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(GetCurrentUserDelegate));
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "ExecuteQBCommand");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncExecuteQBCommand = (ExecuteQBCommandDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(ExecuteQBCommandDelegate));
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "GetFeatureSearchData");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncGetFeatureSearchData = (GetFeatureSearchDataDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(GetFeatureSearchDataDelegate));
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "GetUserPermissions");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncGetUserPermissions = (GetUserPermissionsDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(GetUserPermissionsDelegate));
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "GetMenuPath");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncGetMenuPath = (GetMenuPathDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(GetMenuPathDelegate));
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "GetCurrencyCode");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncGetCurrencyCode = (GetCurrencyCodeDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(GetCurrencyCodeDelegate));
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "TrackQBSearchEvent");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncTrackQBSearchEvent = (TrackQBSearchEventDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(TrackQBSearchEventDelegate));
                        bRetval = true;
                    }

                    pProcAddr = NativeMethods.GetProcAddress(m_pQBSearchDll, "IsMUMode");
                    if (pProcAddr != IntPtr.Zero)
                    {
                        m_pFuncIsMUMode = (IsMUModeDelegate)Marshal.GetDelegateForFunctionPointer
                            (pProcAddr, typeof(IsMUModeDelegate));
                        bRetval = true;
                    }
                }
            }
            return bRetval;
        }

        /// <summary>
        /// Every native export uses the cdecl calling convention; output strings come back through
        /// a one-element array marked [Out] so the marshaller copies the native value back into the
        /// caller's array.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate bool GetConnectionStringDelegate([Out] string[] connectionString);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate bool GetCurrentUserDelegate([Out] string[] userName);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate long ExecuteQBCommandDelegate(string commandString);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate bool GetFeatureSearchDataDelegate([Out] string[] strData, string args);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate bool GetUserPermissionsDelegate([Out] string[] strData, string args);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate bool GetMenuPathDelegate([Out] string[] strData, int[] args, int count);

        /// <summary>
        /// Only this delegate marshals its strings as UTF-16 via CharSet.Unicode; the others use
        /// the attribute's default character set.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private delegate bool GetCurrencyCodeDelegate([Out] string[] currencyCode);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate bool TrackQBSearchEventDelegate([In] short eventCode, [In] string eventString);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int IsMUModeDelegate();

        /// <summary>
        /// Win32 loader functions from kernel32 that Initialize uses to load the library and find
        /// its exports.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("kernel32.dll")]
            public static extern IntPtr LoadLibrary(string dllToLoad);

            [DllImport("kernel32.dll")]
            public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(IntPtr hModule);
        }

        /// <summary>
        /// Module handle of QBSearch.dll, IntPtr.Zero until Initialize loads it; the delegate
        /// fields below are filled from it and shared by all wrappers.
        /// </summary>
        static IntPtr m_pQBSearchDll;
        static GetConnectionStringDelegate m_pFuncGetConnectionString;
        static GetCurrentUserDelegate m_pFuncGetCurrentUser;
        static ExecuteQBCommandDelegate m_pFuncExecuteQBCommand;
        static GetFeatureSearchDataDelegate m_pFuncGetFeatureSearchData;
        static GetUserPermissionsDelegate m_pFuncGetUserPermissions;
        static GetMenuPathDelegate m_pFuncGetMenuPath;
        static GetCurrencyCodeDelegate m_pFuncGetCurrencyCode;
        static TrackQBSearchEventDelegate m_pFuncTrackQBSearchEvent;
        static IsMUModeDelegate m_pFuncIsMUMode;
    }
}
