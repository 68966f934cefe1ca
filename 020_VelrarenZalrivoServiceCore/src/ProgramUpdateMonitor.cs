/*
 * Checks for a program update and announces it through a system message and an e-mail to the user
 * named admin. Execute reads the last known version from a file, falling back to the running
 * version, and passes it to the update checker. Any returned version is written back to the file
 * before it is compared with the running version. An equal version ends the run silently; a lower
 * one switches all four localization keys to a second set. Failures after the version lookup are
 * logged rather than thrown.
 */
using System;
using System.IO;
using System.Text;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
	public class ProgramUpdateMonitor : IMonitor
	{
		protected static ILog _log = LogManager.GetLogger(typeof(WebProgramUpdateChecker));
		private readonly Velraren.Zalrivo.Management.Iface.IProductInfoProvider _productInfoProvider;
		private readonly Velraren.Zalrivo.Management.Iface.IProgramUpdateChecker _programUpdateChecker;
		private readonly Velraren.Zalrivo.Scheduler.Iface.ISystemMessageManager _systemMessageManager;
		private readonly ZalrivoServerConfiguration _serverConfiguration;
		private readonly Velraren.Zalrivo.Service.Database.EmailsConfiguration _emailsConfiguration;
		private readonly Velraren.Zalrivo.Service.Database.IUsersDatabase _usersRepository;

		public ProgramUpdateMonitor(Velraren.Zalrivo.Management.Iface.IProductInfoProvider productInfoProvider, Velraren.Zalrivo.Management.Iface.IProgramUpdateChecker programUpdateChecker, Velraren.Zalrivo.Scheduler.Iface.ISystemMessageManager systemMessageManager, ZalrivoServerConfiguration serverConfiguration, Velraren.Zalrivo.Service.Database.EmailsConfiguration emailsConfiguration, Velraren.Zalrivo.Service.Database.IUsersDatabase usersRepository)
		{
			if (productInfoProvider == null)
			{
				throw new ArgumentNullException("productInfoProvider");
			}

			if (programUpdateChecker == null)
			{
				throw new ArgumentNullException("programUpdateChecker");
			}

			if (systemMessageManager == null)
			{
				throw new ArgumentNullException("systemMessageManager");
			}

			if (serverConfiguration == null)
			{
				throw new ArgumentNullException("serverConfiguration");
			}

			if (emailsConfiguration == null)
			{
				throw new ArgumentNullException("emailsConfiguration");
			}

			if (usersRepository == null)
			{
				throw new ArgumentNullException("usersRepository");
			}

			_productInfoProvider = productInfoProvider;
			_programUpdateChecker = programUpdateChecker;
			_systemMessageManager = systemMessageManager;
			_serverConfiguration = serverConfiguration;
			_emailsConfiguration = emailsConfiguration;
			_usersRepository = usersRepository;
		}

		public void Execute()
		{
			_log.Debug("Checking for program update...");

			// These lookups sit outside the try, so an exception from the product info provider
			// leaves Execute. File errors while reading are handled inside
			// ReadLastKnownVersionFromFile.
			Version lastKnownVersion = GetLastKnownVersion();
			Version currentProgramVersion = _productInfoProvider.GetProgramVersion();

			try
			{
				var newVersion = _programUpdateChecker.CheckNewVersion(lastKnownVersion);
				if (newVersion != null)
				{
					// The version is saved before parsing and comparing, so the next run passes it
					// to the checker even when nothing is announced. A string that new Version
					// cannot parse is still written, fails into the outer catch here, and is read
					// back as null on the next run.
					SaveLastKnownVersion(newVersion.ProgramVersion);
					var newProgramVersion = new Version(newVersion.ProgramVersion);

					if (newProgramVersion == currentProgramVersion)
					{
						//it's the same version, nothing new
						return;
					}

					//by default it expects newer version
					var localizedTitleKey = "@L1337";
					var localizedMessageKey = "@L1338";
					var localizedEmailSubjectKey = "@L1339";
					var localizedEmailSMessageKey = "@L1340";

					if (newProgramVersion < currentProgramVersion)
					{
						//current version is newer that the one provided by update server
						localizedTitleKey = "@L1460";
						localizedMessageKey = "@L1457";
						localizedEmailSubjectKey = "@L1458";
						localizedEmailSMessageKey = "@L1459";
					}

					_log.DebugFormat("New program update available! Version: {0} ", newVersion.ProgramVersion);

					// The message is posted before the e-mail attempt, so a mail failure below
					// does not undo it; both times are set to the current UTC time.
					_systemMessageManager.SendMessage(
						"@L1341", 
						localizedTitleKey,
						localizedMessageKey,
						SystemMessageLevel.SystemInformation,
						DateTime.UtcNow,
						DateTime.UtcNow,
						newVersion.ProgramVersion,
						newVersion.ReleaseNotesAddress);

					try
					{
						// No mail is sent when no user named admin exists.
						var admin = _usersRepository.GetUser("admin");
						if (admin != null)
						{
							Mail.Mailer.Send(_emailsConfiguration, admin.Email, localizedEmailSubjectKey,
							                 localizedEmailSMessageKey,
							                 newVersion.ProgramVersion,
							                 newVersion.ReleaseNotesAddress);
						}
					}
					catch (Exception ex)
					{
						_log.Error("Unable to send email message about new program update.", ex);
					}
				}
			}
			catch (Exception e)
			{
				_log.Error("Error during program update check", e);
			}
		}

		/// <summary>
		/// Returns the stored version, or the running version when the file is missing, empty or
		/// unreadable.
		/// </summary>
		private Version GetLastKnownVersion()
		{
			var result = ReadLastKnownVersionFromFile();
			var currentVersion = _productInfoProvider.GetProgramVersion();

			if (result == null)
			{
				//new installation - the update will be pushed only for that custmers
				//which got a newer version than this one
				return currentVersion;
			}
			else
			{
				return result;    
			}
		}

		private Version ReadLastKnownVersionFromFile()
		{
			try
			{
				// A missing file counts as a new installation through the null result.
				if(!File.Exists(_serverConfiguration.LastKnownVersionFileLocation))
				{
					return null;
				}

				using (FileStream stream = new FileStream(_serverConfiguration.LastKnownVersionFileLocation, FileMode.Open, FileAccess.Read))
				{
					using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
					{
						// Only the first line is read. An empty first line makes Version.Parse
						// throw, and the general catch turns that into null like any other
						// unparsable content.
						string lastKnownVersion = reader.ReadLine();
						if(lastKnownVersion != null)
						{
							return Version.Parse(lastKnownVersion);
						}
						else
						{
							return null;
						}
					}
				}
			}
			catch(IOException e)
			{
				_log.DebugFormat("Unable to read last known version. File not exist or empty. {0}", e.Message);
				return null;
			}
			catch(Exception e)
			{
				_log.DebugFormat("Unable to read last known version. Unknown file content. {0}", e.Message);
				return null;
			}
		}

		private void SaveLastKnownVersion(String lastKnownVersion)
		{
			try
			{
				// FileMode.Create truncates an existing file, so it holds only the latest version,
				// written without a line break.
				using (FileStream stream = new FileStream(_serverConfiguration.LastKnownVersionFileLocation, FileMode.Create, FileAccess.Write))
				{
					using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
					{
						writer.Write(lastKnownVersion);
					}
				}
			}
			catch (IOException e)
			{
				// Only IOException is caught here. Others, such as UnauthorizedAccessException,
				// reach Execute's outer catch, which then skips the message and the e-mail for
				// that run.
				_log.Error("Unable to write last known version", e);
			}
		}
	}
}
