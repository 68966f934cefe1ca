/*
 * Drives the native remote installation library through P/Invoke. The constructor loads the DLL.
 * Install fills an SRemoteInstall structure, initializes the library with the program and data
 * folders, and starts the installation on the given domains and computers. It passes
 * ProcessInstallCallback so the native side can report per-computer progress, which is re-raised
 * as the DeploymentProgress event. Dispose releases the library only when initialization was
 * reached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    /// <summary>
    /// Wrapper for the velraren! remote installation engine.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class DeploymentWrapper: IDeploymentWrapper
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// All three imports bind to this DLL, which the constructor loads before Install can call
        /// any of them.
        /// </summary>
        private const string DllName = "aswRInst.dll";

        [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern uint rinstInitLibrary([In, MarshalAs(UnmanagedType.LPTStr)] string pszExecutables, [In, MarshalAs(UnmanagedType.LPTStr)] string pszData);
        
        [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern uint rinstFreeLibrary();

        [DllImport(DllName, ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern uint rinstInstall(ref SRemoteInstall pConfig, [In, MarshalAs(UnmanagedType.LPTStr)] string pszDomains, [In, MarshalAs(UnmanagedType.LPTStr)] string pszComputers, _InstallCallback pCallback, IntPtr pContext);

        public DeploymentWrapper()
        {
            UnmanagedLoader.LoadVelrarenDll(DllName);
        }
        
        /// <summary>
        /// Called from native code for each progress report. An exception from a subscriber, or
        /// from raising the event when nobody is subscribed, is logged and does not propagate into
        /// the native caller.
        /// </summary>
        public uint ProcessInstallCallback([In, MarshalAs(UnmanagedType.LPTStr)] string pszComputer, int iProgress, int errorCode, int time, IntPtr pContext)
        {
            try
            {
                DeploymentProgress(pszComputer, iProgress, errorCode, time);
            }
            catch (Exception e)
            {
                _log.Error("Error while updating deployment progress (during event fire)", e);
            }
            return 0; // Just return 0 to continue the deployment.
        }

        public event DeploymentCallbackDelegate DeploymentProgress;

        /// <summary>
        /// Set once rinstInitLibrary returns without throwing; Dispose calls rinstFreeLibrary only
        /// when it is true.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Every exception is caught and logged here, so a failed initialization or install is
        /// never reported to the caller.
        /// </summary>
        public void Install(int concurentJobs, int delay, int rebootIn, string setup, string adminIni, string domains, string computers, IntPtr pContext, 
            string programFolder, string dataFolder, int editionSwith)
        {
            // Response data and tasks XML are always passed as null; the setup path, admin INI,
            // edition and the numeric settings come from the caller.
            var sri = new SRemoteInstall
                          {
                              s_iConcurentJobs = concurentJobs,
                              s_iDelay = delay,
                              s_iRebootIn = rebootIn,
                              s_pszAdminIni = adminIni,
                              s_pszRespDat = null,
                              s_pszSetup = setup,
                              s_pszTasksXml = null,
                              s_dwEdition = editionSwith
                          };
            try
            {
                rinstInitLibrary(programFolder, dataFolder);
                _initialized = true;
                // The field dump is built only when debug logging is enabled.
                if (_log.IsDebugEnabled)
                {
                    var sb = new StringBuilder();
                    sb.AppendLine("Calling remote install: ");
                    sb.AppendLine("sri.s_iConcurentJobs: " + sri.s_iConcurentJobs);
                    sb.AppendLine("sri.s_iDelay:" + sri.s_iDelay);
                    sb.AppendLine("sri.s_iRebootIn:" + sri.s_iRebootIn);
                    sb.AppendLine("sri.s_pszAdminIni:" + sri.s_pszAdminIni);
                    sb.AppendLine("sri.s_pszRespDat:" + sri.s_pszRespDat);
                    sb.AppendLine("sri.s_pszSetup:" + sri.s_pszSetup);
                    sb.AppendLine("sri.s_pszTasksXml:" + sri.s_pszTasksXml);
                    sb.AppendLine("sri.s_dwEditions:" + sri.s_dwEdition);
                    // The domain and computer lists may hold embedded NUL separators; these are
                    // written as the visible text \0 so the log line stays readable.
                    sb.AppendLine("domains: " + domains.Replace("\0", "\\0"));
                    sb.AppendLine("computers: " + computers.Replace("\0", "\\0"));

                    _log.Debug(sb.ToString());  
                }
                // Progress arrives through ProcessInstallCallback, and IntPtr.Zero is what that
                // callback receives as pContext.
                rinstInstall(ref sri, domains, computers, ProcessInstallCallback, IntPtr.Zero);
            }
            catch (Exception e)
            {
                _log.Error("Error during install.", e);
            }
        }

        public void Dispose()
        {
            // A wrapper whose Install never ran, or failed before initialization, skips the free
            // call; errors from freeing are only logged.
            if (_initialized)
            {
                try
                {
                    rinstFreeLibrary();
                }
                catch (Exception e)
                {
                    _log.Error("Error during dispose of installer.", e);
                }
            }
        }
    }
}
