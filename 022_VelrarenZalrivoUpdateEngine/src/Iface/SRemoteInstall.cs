/*
 * Declares interop types for native remote install: a settings struct whose strings marshal as
 * platform-dependent LPTStr pointers, and a callback delegate that receives computer, progress,
 * error code, time and a caller context pointer and returns an unsigned 32-bit value.
 */
using System;
using System.Runtime.InteropServices;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    public struct SRemoteInstall
    {
        public int s_iConcurentJobs;
        public int s_iDelay;
        public int s_iRebootIn;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string s_pszSetup;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string s_pszAdminIni;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string s_pszRespDat;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string s_pszTasksXml;
        public int s_dwEdition;
    }

    public delegate UInt32 _InstallCallback(
        [In] [MarshalAs(UnmanagedType.LPTStr)] string pszComputer,
        Int32 iProgress,
        Int32 ErrorCode,
        Int32 When,
        IntPtr pContext);
}
