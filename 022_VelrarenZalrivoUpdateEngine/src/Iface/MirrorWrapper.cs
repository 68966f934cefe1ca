/*
 * Wraps the native setif_mirror.dll so the update engine can download mirror files, build setup
 * and MSI packages, create a deployment INI through Setup.exe, and read mirror state and product
 * versions. The constructor loads the DLL before any P/Invoke entry point is used. Every operation
 * reads its directories and debug flag from the shared MirrorConfiguration. Build and download
 * calls report success through two values: the native return, which must be 0, and an out code,
 * which must be 0, SomethingDone or NothingDone. Any other pair throws UpdateEngineException.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using log4net;


namespace Velraren.Zalrivo.UpdateEngine.Iface
{
	internal class MirrorWrapper
	{
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public const int ErrorSuccess = 0;

		/// <summary>
		/// Setup.exe must exit with this code, SomethingDone, for BuildSetupIniFile to succeed; an
		/// exit code of 0 is treated as failure there.
		/// </summary>
		private const int SetupErrorBase = (int)SetupErrors.SomethingDone;
		private const string DllName = "setif_mirror.dll";
		private const string ProgramVersionFormatString = "{0}.{1}.{2}";
		private const string MirrorVersionFormatString = "{0:x000000}-{1}";
		private const string DefaultProduct = "ais";
		private const string AisMsiInstaller = "velraren_ais.msi";

		private readonly MirrorConfiguration _configuration;

		#region Setif enumerations
		/// <summary>
		/// Passed to the native side as an unsigned 32-bit value, so the numbers must not shift.
		/// ServersPriorities is 2 and LicencePath is pinned to 4, so 3 is skipped, and every later
		/// member counts on from 5, up to MirrorMirrorRoot at 19.
		/// </summary>
		public enum E_SETIFACE_INFO
		{
			Guid = 0,
			FirstMirrorUrl,
			ServersPriorities,
			LicencePath = 4,
			MirrorHttpPort,
			MirrorRestrictNet2nd,
			MirrorRestrictProducts,
			PartTimestamp,
			MirrorFileCheckDelay,
			MirrorFileCheckSkip,
			RemediationMirrorUrl,
			MirrorProdver,
			MirrorProdtime,
			MirrorBuildtime,
			MirrorState,
			MirrorError,
			MirrorHttpRoot,
			MirrorDistribRoot,
			MirrorMirrorRoot
		};
	
		/// <summary>
		/// Defines all possible Setup error codes (just a subset of the codes can be reported by mirror, the rest
		/// are provided just for informational purposes).
		/// </summary>
		public enum SetupErrors
		{
			SomethingDone = 536870912, //0x20000000L,
			NothingDone = 536870913, //0x20000001L,
			SyncerNotConnected = 536870914, //0x20000002L,
			SyncerHostUnreachable = 536870915, //0x20000003L,
			SyncerServerDown = 536870916, //0x20000004L,
			SyncerProxyLoginNeeded = 536870917, //0x20000005L,
			SyncerHttpError = 536870918, //0x20000006L,
			InvalidCmdLine = 536870919, //0x20000007L,
			NotEnoughRights = 536870920, //0x20000008L,
			MissingOdbc = 536870921, //0x20000009L,
			OtherInstanceRunning = 536870922, //0x2000000AL,
			SignatureInvalid = 536870923, //0x2000000BL,
			CantSelectServer = 536870924, //0x2000000CL,
			InvalidPackagesVpu = 536870925, //0x2000000DL,
			SfxVersionMismatch = 536870926, //0x2000000EL,
			NeedNewerSetup = 536870927, //0x2000000FL,
			GotNewerSetup = 536870928, //0x20000010L,
			ErrorBrokenPackage = 536870929, //0x20000011L,
			NeedRestart = 536870930, //0x20000012L,
			InvalidInstallMode = 536870931, //0x20000013L,
			GettingSetupFailed = 536870932, //0x20000014L,
			ProductVersion = 536870933, //0x20000015L,
			OsRequirements = 536870934, //0x20000016L,
			OldFilesLocked = 536870935, //0x20000017L,
			IeRequirements = 536870936, //0x20000018L,
			NOOP = 536870937, //0x20000019L,
			LicInvalidOrExpired = 536870938, //0x2000001AL,
			ServersMaintenance = 536870939, //0x2000001BL,
			LicBanned = 536870940, //0x2000001CL,
			LicDisabled = 536870941, //0x2000001DL,
			LicSbsOnServer = 536870942, //0x2000001EL,
			TryDiffLater = 536870943, //0x2000001FL,
			TooOld = 536870944, //0x20000020L,
			EditionDowngrade = 536870945, //0x20000021L,
			MaxValue = 536870946, //0x20000022L
		};
		#endregion

		#region MirrorWrapper DLL Imports
		/// <summary>
		/// Every import names the same DLL, which the constructor loads first. The string
		/// parameters are marshalled as LPTStr, and only setifaceSetInfoSZ declares
		/// CharSet.Unicode.
		/// </summary>
		[DllImport(DllName, EntryPoint = "setifaceMirrorMirror")]  
		public static extern UInt32 setifaceMirrorMirror([MarshalAs(UnmanagedType.LPTStr), In] string additionalSwitches,
                                                         [MarshalAs(UnmanagedType.Bool), In] bool detached,
														  ref uint retCode);

		[DllImport(DllName, EntryPoint = "setifaceGetInfoSZ")]
		public static extern UInt32 setifaceGetInfoString(	[MarshalAs(UnmanagedType.LPTStr), In] string szOemId,
															[MarshalAs(UnmanagedType.U4), In]E_SETIFACE_INFO operation,
															[MarshalAs(UnmanagedType.LPTStr), In, Out] StringBuilder buffer,
															[MarshalAs(UnmanagedType.U4), In, Out] ref uint len);

		[DllImport(DllName, EntryPoint = "setifaceGetInfoDWORD")]
		public static extern UInt32 setifaceGetInfoInt([MarshalAs(UnmanagedType.LPTStr), In] string szOemId,
														[MarshalAs(UnmanagedType.U4), In]E_SETIFACE_INFO operation,
														[MarshalAs(UnmanagedType.U4), In, Out] ref uint val);

		[DllImport(DllName, EntryPoint = "setifaceGetInfoSZDWORD")]
		public static extern UInt32 setifaceGetInfoStringInt([MarshalAs(UnmanagedType.LPTStr), In] string szOemId,
														[MarshalAs(UnmanagedType.U4), In]E_SETIFACE_INFO operation,
														[MarshalAs(UnmanagedType.LPTStr),  In] string inBuf,
														[MarshalAs(UnmanagedType.U4), In, Out] ref uint value);
		[DllImport(DllName, EntryPoint = "setifaceSetInfoSZ", CharSet = CharSet.Unicode)]
		public static extern UInt32 setifaceSetInfoString([MarshalAs(UnmanagedType.LPTStr), In] string OemId,
														  [MarshalAs(UnmanagedType.U4), In]E_SETIFACE_INFO operation,
														  [MarshalAs(UnmanagedType.LPTStr), In] string infoString);

		[DllImport(DllName, EntryPoint = "setifaceSetInfo")]
		public static extern UInt32 setifaceSetInfoInt([MarshalAs(UnmanagedType.LPTStr), In] string OemId,
														[MarshalAs(UnmanagedType.U4), In]E_SETIFACE_INFO operation,
														[MarshalAs(UnmanagedType.I4), In] ref Int32 infoInt);

		[DllImport(DllName, EntryPoint = "setifaceMirrorBuildSetup")]
		public static extern UInt32 setifaceMirrorBuildSetup([MarshalAs(UnmanagedType.LPTStr), In] string product,
															[MarshalAs(UnmanagedType.LPTStr), In] string edition,
															[MarshalAs(UnmanagedType.LPTStr), In] string additionalSwitches,
															[MarshalAs(UnmanagedType.LPTStr), In] string destPath,
                                                             [MarshalAs(UnmanagedType.Bool), In] bool detached,
															[MarshalAs(UnmanagedType.I4)] ref uint retCode);

		[DllImport(DllName, EntryPoint = "setifaceGetCurrentOperationProgress")]
		public static extern UInt32 setifaceGetCurrentOperationProgress([MarshalAs(UnmanagedType.I4)] ref uint retCode);

		[DllImport(DllName, EntryPoint = "setifaceMirrorBuildMsi")]
		public static extern UInt32 setifaceMirrorBuildMsi([MarshalAs(UnmanagedType.LPTStr), In] string product,
															[MarshalAs(UnmanagedType.LPTStr), In] string additionalSwitches,
															[MarshalAs(UnmanagedType.LPTStr), In] string vpuPath,
															[MarshalAs(UnmanagedType.LPTStr), In] string msiPath,
                                                             [MarshalAs(UnmanagedType.Bool), In] bool detached,
															[MarshalAs(UnmanagedType.I4)] ref uint retCode);



		#endregion

		/// <summary>
		/// Reads MirrorState using an empty OEM id. The native return value is ignored, so the
		/// result is whatever the call leaves in the zero-initialised variable, cast to int.
		/// </summary>
		public int LastOperationStatus
		{
			get
			{
				uint status = 0;
				setifaceGetInfoInt(string.Empty, E_SETIFACE_INFO.MirrorState, ref status);
				return (int)status;
			}
		}

		public int LastOperationError
		{
			get
			{
				uint error = 0;
				setifaceGetInfoInt(string.Empty, E_SETIFACE_INFO.MirrorError, ref error);
				return (int)error;
			}
		}

		/// <summary>
		/// Creates a mirror wrapper object that handles all communication with mirror.
		/// </summary>
		/// <param name="configuration">The configuration to use when creating setup packages.</param>
		public MirrorWrapper(MirrorConfiguration configuration)
		{
			_log.Debug("Creating a mirror wrapper.");

            // Loads the DLL explicitly so that the DllImport calls below can resolve it by name.
            Util.UnmanagedLoader.LoadVelrarenDll(DllName);

            // A null configuration is replaced with a default one, so later members can use
            // _configuration without checking for null.
            this._configuration = configuration ?? new MirrorConfiguration();
		}

		/// <summary>
		/// Executes a call to setifaceMirrorBuildSetup function, that creates setup packages.
		/// </summary>
		public void BuildSetupPackages()
		{
			uint retCode = 0;

			// Check that the packages directory we want to create the packages in exists, if not, we wreate it.
			if (!Directory.Exists(_configuration.PackagesDirectory))
			{
				_log.Info("Creating the packages directory: " + _configuration.PackagesDirectory);
				// The native build writes into this directory, so it is created first if it is
				// missing.
				Directory.CreateDirectory(_configuration.PackagesDirectory);
			}

			// The SaveLogPath string is passed as the additional switches, so in debug mode the
			// native build also saves a log.
			uint res = setifaceMirrorBuildSetup(DefaultProduct, "5", SaveLogPath, _configuration.PackagesDirectory, true, ref retCode);

			// This acceptance rule is shared with the MSI build and the download. For example, res
			// 0 with retCode 0x20000001 (NothingDone) passes, while res 0 with retCode 0x20000002
			// throws.
			if (res != ErrorSuccess || (retCode != (uint)SetupErrors.SomethingDone && retCode != (uint)SetupErrors.NothingDone && retCode != ErrorSuccess))
                throw new UpdateEngineException("Failed to build setup packages.", res, retCode);
		}

	
	    public void BuildSetupIniFile(string zalrivoServerName, int zalrivoServerPort)
	    {
	        // setup.exe /sbcname "SERVERNAME" /sbcport "8090" /verysilent /sfxstorage "H:\\mirror\\packages" /managed /admin "H:\\mirror\\packages\\admin.ini" /forceinstall 
            string safeServerName = (zalrivoServerName ?? string.Empty).Replace("\"", string.Empty);
            // Double quotes are stripped from the server name so it cannot end its quoted argument
            // early, and a null name becomes empty. Setup.exe runs from the packages directory,
            // and admin.ini is written into that same directory. When debug is on, the savelog
            // switch is appended at the end.
            Process setupPath = new Process { StartInfo =
                {     
                      Arguments = "/sbcname \"" + safeServerName + "\" /sbcport \"" + zalrivoServerPort + "\" /verysilent /sfxstorage \"" +
                                  _configuration.PackagesDirectory + "\" /managed /admin \"" + _configuration.PackagesDirectory + "\\admin.ini\" /forceinstall " + SaveLogPath,
                      FileName = Path.Combine(_configuration.PackagesDirectory, "Setup.exe"),
                      WorkingDirectory = _configuration.PackagesDirectory,
		              UseShellExecute = false
                }
            };

            _log.Info("Creating new installation ini file. Setup command line: " + setupPath.StartInfo.Arguments);

	       setupPath.Start();
            // Be sure this command completes only for some amount of time (defined in a setting format.)
            if (!setupPath.WaitForExit(_configuration.SetupIniCreationTimeout * 1000))
                throw new UpdateException("The setup process failed to exit within the specified timeout!");

	       // The setup timeout is in seconds, so a setting of 30 means a 30000 ms wait. Success
	       // here means an exit code exactly equal to 0x20000000 rather than 0.
	       if (setupPath.ExitCode != SetupErrorBase)
                throw new UpdateException(string.Format("The setup attempted to create an INI file for deployment but exited with error code {0}", setupPath.ExitCode));
	    }

	    /// <summary>
		/// Executes a call to setifaceMirrorBuildMsi function, that creates MSI package
		/// </summary>
		public void BuildMsiSetupPackages()
		{
		    uint retCode = 0;

			// Reads packages from PackagesDirectory and writes velraren_ais.msi into MsiDirectory.
			// No extra switches are given, so this call never receives the savelog switch.
			uint res = setifaceMirrorBuildMsi(DefaultProduct,
			                         string.Empty,
									 _configuration.PackagesDirectory,
									 Path.Combine(_configuration.MsiDirectory, AisMsiInstaller),
									 true,
									 ref retCode);

            if (res != ErrorSuccess || (retCode != (uint)SetupErrors.SomethingDone && retCode != (uint)SetupErrors.NothingDone && retCode != ErrorSuccess))
				throw new UpdateEngineException("Failed to build setup packages.", res, retCode);
		}

		/// <summary>
		/// Executes a call to setifaceMirrorMirror function
		/// </summary>
		public void DownloadMirrorFiles()
		{
			// The configuration's Update runs before the native download starts.
			_configuration.Update();

			uint retCode = 0;

			if (!string.IsNullOrEmpty(SaveLogPath))
			{
				_log.Info("Saving mirror log during download:" + SaveLogPath);
			}

            // The log path string doubles as the only additional switch. When debug is off, it is
            // empty.
            uint res = setifaceMirrorMirror(SaveLogPath, true, ref retCode);

			if (res != ErrorSuccess || (retCode != (uint)SetupErrors.SomethingDone && retCode != (uint)SetupErrors.NothingDone && retCode != ErrorSuccess))
				throw new UpdateEngineException("Download mirror operation has failed.", res, retCode);
		}

		protected string SaveLogPath
		{
			get
			{
                // Rebuilt on every access from the current UTC date. For example, with debug on
                // and a log directory of C:\logs, the value is ` /savelog
                // "C:\logs\yyMMdd-mirror.log"` with that day's date. The leading space lets it be
                // appended directly to a command line.
                return _configuration.Debug ? " /savelog \"" + Path.Combine(_configuration.LogDirectory, DateTime.UtcNow.ToString("yyMMdd")) + "-mirror.log\"" : string.Empty;
			}
		}

		#region Informational calls
		/// <summary>
		/// The hint is passed as the input string and chooses which product the property is read
		/// for, such as "vps" or "ais". The status must be 0, SomethingDone or NothingDone, and any
		/// other status throws with a native result of 0.
		/// </summary>
		internal uint GetInfoStringInt(E_SETIFACE_INFO info, string hint)
		{
			uint version = 0;

			uint setStatus = setifaceGetInfoStringInt(string.Empty, info, hint, ref version);

			if (setStatus != (uint)SetupErrors.SomethingDone && setStatus != (uint)SetupErrors.NothingDone && setStatus != (uint)ErrorSuccess)
				throw new UpdateEngineException("Unable to obtain property " + hint + " from the mirror.", 0, setStatus);
			else
				return version;
		}

		public string VpsVersion
		{
			get
			{
				try
				{
					uint vpsVersion = GetInfoStringInt(E_SETIFACE_INFO.MirrorProdver, "vps");

					// The low byte is the minor part and the upper 24 bits are the major part. For
					// example, 0x00012345 gives minor 0x45 = 69 and major 0x123. The format string
					// prints the major part in hexadecimal and the minor part in decimal, giving
					// "123-69".
					uint vpsMinor = (vpsVersion & 0xFF);
					uint vpsMajor = (vpsVersion & 0xFFFFFF00) >> 8;

					return String.Format(MirrorVersionFormatString, vpsMajor, vpsMinor);
				}
				catch (UpdateEngineException e)
				{
					_log.Error("Error while communicating with mirror. Returning default VPS version.", e);
					// On a mirror error the getter logs it and returns the zero version string
					// instead of throwing.
					return String.Format(MirrorVersionFormatString, 0, 0);
				}
			}
		}

		public string ProgramVersion
		{
			get
			{
				try
				{
					uint aisVersion = GetInfoStringInt(E_SETIFACE_INFO.MirrorProdver, DefaultProduct);

					// The bits are split as major in bits 24–31, minor in bits 16–23 and build in
					// the low 16 bits. For example, 0x04020A1B gives 4, 2 and 0x0A1B = 2587, which
					// formats as "4.2.2587".
					uint aisBuild = (aisVersion & 0xFFFF);
					uint aisMinor = (aisVersion & 0xFF0000) >> 16;
					uint aisMajor = (aisVersion & 0xFF000000) >> 24;

					return String.Format(ProgramVersionFormatString, aisMajor, aisMinor, aisBuild);
				}
				catch (UpdateEngineException e)
				{
					_log.Error("Error while communicating with mirror. Returning default program version.", e);
					// As with VpsVersion, a failure is logged and "0.0.0" is returned so callers
					// always get a string.
					return String.Format(ProgramVersionFormatString, 0, 0, 0);
				}
			}
		}


		public int CurrentOperationProgress
		{
			get
			{
				return 50;
			}
		}
		#endregion
	}
}
