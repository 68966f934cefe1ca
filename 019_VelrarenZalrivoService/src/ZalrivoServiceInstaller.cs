/*
 * Installs, rolls back and uninstalls the console server as a Windows service through the .NET
 * Installer pipeline. Install loads saved install parameters or defaults and writes the database
 * connection ini. It then creates or attaches the database, merges configuration, makes the
 * service depend on SQL services, opens firewall ports, reserves HTTP URLs and writes a WCF
 * config, runs the component installers, and only then calls base.Install to register the service.
 * Afterwards it runs the startup jobs on a scheduler, waiting on per-job events that the progress
 * handler signals, and tries a test email. _data and _databaseFactory are shared state that
 * SetupTeardownInit must fill before any of this.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;
using System.IO;

using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using Velraren.Net.Util.Logger;
using log4net;
using System.Reflection;
using Velraren.Zalrivo.Scheduler.Core;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;

using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Util.Service;
using Velraren.Net.Util;
using Path = System.IO.Path;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// Installer class for the console server as a Windows service
    /// </summary>
    [RunInstaller(true)]
    public class ZalrivoServiceInstaller : Installer
    {
        /// <summary>
        /// Writes to the per-process trace file that the constructor sets up before creating the
        /// logger.
        /// </summary>
        private readonly ILog _log;
        /// <summary>
        /// Key of the native property that receives the admin password value on a fresh
        /// (non-attach) install.
        /// </summary>
        private const string SystemPasswordPropertyPath = "avastcfg://velraren5/Common/Password";
        private const string ServiceDescription = "velraren! Administration Console server process. This is a critical process for protecting all your computers.";
        private const string ServiceName = "velraren! Administration Console";
        /// <summary>
        /// Filled by SetupTeardownInit; Rollback reads it without reloading, so it depends on
        /// Install having already called SetupTeardownInit on this instance.
        /// </summary>
        private InstallData _data;
        /// <summary>
        /// Reads its connection settings from the ini that buildIniStream writes, so it is rebuilt
        /// whenever that ini changes.
        /// </summary>
        private DatabaseFactory _databaseFactory;
        /// <summary>
        /// Created in Install once the database exists; RunStartupJobs and SendTestEmail use it, so
        /// they can only run after that point.
        /// </summary>
        private ISystemMessageManager _systemMessageManager;
        /// <summary>
        /// One initially unsignalled event per startup job id; JobProgressChangeHandler sets an
        /// event when its job reports a result status, and RunStartupJobs waits on all of them.
        /// </summary>
        Dictionary<Guid, System.Threading.ManualResetEvent> _startupJobEvents;
        /// <summary>
        /// Set only by CreateNewDatabase when an existing database was attached; Install then keeps
        /// the stored admin password and passes the flag to the mirror and email merges.
        /// </summary>
        private bool _upgradeOnly = false;

        public ZalrivoServiceInstaller()
        {
            // Each installer process logs to its own file, e.g. process id 4120 gives
            // service.install_4120.log in the logger folder.
            var logFile = LoggerSetup.LogFolder + "service.install_" + Process.GetCurrentProcess().Id + ".log";
            LoggerSetup.TraceFileSetup(logFile);
            _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            _log.Info("Installing service.");
            // Must follow the logger assignment because InitializeComponent logs the instance name
            // and any error reading it.
            InitializeComponent();
            _upgradeOnly = false;
        }


        /// <summary>
        /// Undoes the URL reservation and, if requested, drops the database; an error is logged and
        /// rethrown, but base.Rollback still runs in finally so the child installers roll back too.
        /// </summary>
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            _log.Warn("Rolling back the installation");
            try
            {
                RemoveAcl();
                // Uses _data as left by Install's SetupTeardownInit call; Rollback does not read
                // the install data file again.
                if (_data.DropDatabase)
                {
                    RemoveDatabase(_databaseFactory, _data.ServiceUserAccount);
                }
                
            }
            catch(Exception ex)
            {
                _log.Error("Error during rollback!!!", ex);
                throw;
            }
            finally
            {
                base.Rollback(savedState);
            }
        }

        /// <summary>
        /// Unlike Rollback, it reloads install data and rebuilds the database factory itself rather
        /// than relying on Install having run on this instance.
        /// </summary>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            try
            {
                _log.Debug("Uninstalling service");
                SetupTeardownInit();
                RemoveAcl();
                if (_data.DropDatabase)
                {
                    RemoveDatabase(_databaseFactory, _data.ServiceUserAccount);
                }

                var firewallWrapper = new FirewallWrapper();

                // Int16.Parse throws on a non-numeric or out-of-range port such as "70000"; the
                // exception is logged and rethrown, while base.Uninstall still runs in finally.
                firewallWrapper.RemovePort(Int16.Parse(_data.ServerPort), VelrarenZalrivo);
            }
            catch(Exception ex)
            {
                _log.Error("Error while removing service.", ex);
                throw;
            }
            finally
            {
                
                base.Uninstall(savedState);
            }
        }

        /// <summary>
        /// Reserves two HTTP URLs for the service account, the listen base and the service URI,
        /// then overwrites this assembly's .config file with a WCF configuration generated from a
        /// template.
        /// </summary>
        private void CreateAcl()
        {
            // The executable's own application config file, which the StreamWriter below replaces
            // entirely since append is false.
            var configFile = Assembly.GetExecutingAssembly().Location + ".config";
            var fqdn = Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName;
            _log.Debug("Creating reservation: " + ServiceUriHelper.ListenUrlBase(_configuration));
            // The false argument adds a reservation; RemoveAcl passes true to delete one.
            HttpAclUtil.ModifyReservation(ServiceUriHelper.ListenUrlBase(_configuration), false, new ServiceAccountInfo(_serviceProcessInstaller));
            // Replacing the machine's fully qualified name with the + wildcard makes the
            // reservation match requests to any host name on that URI.
            var serviceUri = ServiceUriHelper.ServiceUri(_configuration).Replace(fqdn, "+");
            _log.Debug("Creating reservation: " + serviceUri);
            HttpAclUtil.ModifyReservation(serviceUri, false, new ServiceAccountInfo(_serviceProcessInstaller));


            var configItems = new List<ServiceConfigItem>();
            // The single service entry pairs the connection point implementation type with its
            // server contract type, both by full name.
            configItems.Add(new ServiceConfigItem(typeof(ZalrivoConnectionPoint).FullName,
                            typeof(IZalrivoConnectionPointServer).FullName, true, true));

            var wcfConfig = new ConfigTemplate { Configurations = configItems };
            try
            {
                using (var sw = new StreamWriter(configFile, false))
                {
                    // TransformText renders the whole template to a string, so the file holds only
                    // the generated WCF configuration.
                    sw.Write(wcfConfig.TransformText());

                }
                _log.Debug("WCF Configuration finished.");
            }
            catch(Exception ex)
            {
                _log.Error("Error while altering configuration for WCF services.", ex);
                throw;
            }
        }

        /// <summary>
        /// Deletes the wildcard service URI reservation; errors are logged and swallowed so
        /// Rollback and Uninstall continue with their remaining steps.
        /// </summary>
        private void RemoveAcl()
        {
            var fqdn = Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName;

            try
            {
                HttpAclUtil.ModifyReservation(ServiceUriHelper.ServiceUri(_configuration).Replace(fqdn, "+"), true, new ServiceAccountInfo(_serviceProcessInstaller));
            }
            catch (Exception ex)
            {
                _log.Error("Error removing main web service reservation. ", ex);
            }
        }


        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // Assigned inside the first try block; because every failure there is rethrown, the
            // later SendTestEmail call only runs with a database in hand.
            IZalrivoDatabase database;
            try
            {
                SetupTeardownInit();
                _log.Info("Checking for existing DB or creating a new one.");
                try
                {
                    // Attach mode reuses an existing database, otherwise a new one is created,
                    // dropping an old one only if DropDatabase is set.
                    database = CreateNewDatabase(_databaseFactory, _data.ServiceUserAccount, _data.DropDatabase, _data.AttachDatabase);
                }
                catch (DatabaseExistsException)
                {
                    // On DatabaseExistsException the current UTC time, down to the minute, is
                    // appended to the name so the retry targets a new database; a failure on that
                    // retry goes to the outer catch.
                    _data.DatabaseName += DateTime.UtcNow.ToString("_yyyy_MM_dd_hh_mm");
                    _log.Warn("The database of the specified name already exists but database takeover option was not specified. Changing database name to " + _data.DatabaseName);
                    // The ini has to be rewritten before the factory is rebuilt, because the new
                    // factory reads the changed database name from it.
                    buildIniStream(_data);
                    _databaseFactory = new DatabaseFactory(new IniStream(Assembly.GetExecutingAssembly()).Data);
                    database = CreateNewDatabase(_databaseFactory, _data.ServiceUserAccount, _data.DropDatabase, _data.AttachDatabase);
                }

                // System messages are stored through the database's event store, with text taken
                // from the console string resources.
                _systemMessageManager = new SystemMessageManager(database.Events, new SystemManagerConfiguration { ResourceType = typeof(Net.Console.Strings.Strings) });
                List<string> dependencies = new List<string>();
                // Keeps services whose display name contains SQL but none of the excluded words,
                // so helper services and other database products are skipped.
                var sqlControllers = from ctl in Util.ServiceController.GetServices()
                                     where ctl.DisplayName.Contains("SQL") && !ctl.DisplayName.Contains("Agent")
                                     && !ctl.DisplayName.Contains("Browser") && !ctl.DisplayName.Contains("Writer")
                                     && !ctl.DisplayName.Contains("Helper") && !ctl.DisplayName.Contains("Postgre")
                                     && !ctl.DisplayName.Contains("MySQL") select ctl;
                dependencies.AddRange(sqlControllers.Select(dep => dep.ServiceName));
                // If no matching service is installed, the database service name from the install
                // data becomes the only dependency.
                if (dependencies.Count == 0)
                {
                    dependencies.Add(_data.DatabaseServiceName);
                }
                // Has to be set before base.Install, which registers the service with this
                // dependency list.
                _serviceInstaller.ServicesDependedOn = dependencies.ToArray();
                _log.Info("Saving configuration to database.");
                database.ConfigurationDatabase.SaveProductEdition(_data.ProductEdition);
                // Each configuration block follows the same load, merge install data, save
                // sequence, so values not covered by the install data keep their stored settings.
                ZalrivoServerConfiguration serverConfig = database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();
                InstallDataToConfigurationAdapter.MergeZalrivoServerConfiguration(_data, serverConfig);
                database.ConfigurationDatabase.SaveConfiguration(serverConfig);

                Velraren.Zalrivo.UpdateEngine.Iface.MirrorConfiguration mirrorConfig =
                    database.ConfigurationDatabase.LoadConfiguration<Velraren.Zalrivo.UpdateEngine.Iface.MirrorConfiguration>();
                InstallDataToConfigurationAdapter.MergeMirrorConfiguration(_data, mirrorConfig, _upgradeOnly);
                database.ConfigurationDatabase.SaveConfiguration(mirrorConfig);

                _log.Info("Setting admin user properties.");
                Velraren.Zalrivo.Model.User adminUser = database.UsersDatabase.GetUser("admin");

                System.Threading.Thread.Sleep(20000);

                adminUser.StartTracking();
                var nativeProperties = new Dictionary<String, String>();

                // When an existing database was attached, the admin password and its native
                // property are left out, so the stored password survives the reinstall.
                if (!_upgradeOnly)
                {
                    var adminPassword = _data.AdminPassword ?? Md5Helper.GetHashString("DEFAULT_ADMIN_PASSWORD_PLACEHOLDER");
                    if (String.IsNullOrEmpty(_data.AdminPassword))
                    {
                        _log.Warn("Admin password is empty!");
                    }
                    adminUser.PasswordHash = adminPassword;
                    nativeProperties.Add(SystemPasswordPropertyPath, adminPassword);
                }
                
                adminUser.Email = _data.AdministratorEmail;
                // The admin's language comes from the UI culture of the thread running the
                // installer.
                adminUser.LanguageCode = System.Threading.Thread.CurrentThread.CurrentUICulture.IetfLanguageTag;
                database.UsersDatabase.UpdateUser(adminUser);

                // With no SMTP server in the install data, email settings stay as stored and a
                // warning system message is queued; SendTestEmail separately checks the stored
                // SmtpHost.
                if (!String.IsNullOrEmpty(_data.SmtpServerAddress))
                {
                    _log.Info("Setting SMTP properties...");
                    EmailsConfiguration emailConfig = database.ConfigurationDatabase.LoadConfiguration<EmailsConfiguration>();
                    InstallDataToConfigurationAdapter.MergeEmailConfiguration(_data, emailConfig, _upgradeOnly);
                    database.ConfigurationDatabase.SaveConfiguration(emailConfig);

                    var mailerConfig = new Core.Mail.MailerConfiguration { TemplateResourceType = typeof(Net.Console.Strings.Strings) };
                    // Mailer takes a static configuration, so this setting applies to every later
                    // Mailer use in this process, including the test email.
                    Core.Mail.Mailer.SystemConfiguration = mailerConfig;
                }
                else
                {
                    _systemMessageManager.SendMessage(false, "@L0906", "@L0847", "@L0849", SystemMessageLevel.Warning, DateTime.UtcNow);
                }

                // Loaded only for its primary server port, which gets the local-subnet firewall
                // rule below.
                var messagingConfiguration = 
                    database.ConfigurationDatabase.LoadConfiguration<Velraren.Messaging.ZalrivoServerMessagingConfiguration>();
                _log.Info("Creating firewall exceptions.");

                var fwWrapper = new FirewallWrapper();
                // The web server port is opened to all scopes, while the messaging port and the
                // engines' UDP port are limited to the local subnet.
                fwWrapper.AddPort(Int16.Parse(_data.ServerPort), VelrarenZalrivo, NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_ALL);

                fwWrapper.AddPort(messagingConfiguration.PrimaryServerPort, VelrarenZalrivo,
                                  NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_LOCAL_SUBNET);
                fwWrapper.AddPort(Velraren.Messaging.ClientHeartbeatSocketMonitor.UdpListenPort, VelrarenZalrivo, NetFwTypeLib.NET_FW_SCOPE_.NET_FW_SCOPE_LOCAL_SUBNET);
                
                // Runs after the firewall rules; an exception here, including a failed config
                // write, aborts Install before base.Install.
                CreateAcl();

                // TaskInstaller receives the path of this assembly's file along with the database.
                var tasksInstaller = new TaskInstaller(database, System.Reflection.Assembly.GetAssembly(GetType()).Location);
                tasksInstaller.Install();

                var shieldsInstaller = new ShieldsInstaller(database);
                shieldsInstaller.Install();

                var nodeGroupInstaller = new NodeGroupInstaller(database);
                nodeGroupInstaller.Install();

                _log.Info("Updating pre-defined jobs.");
                var jobInstaller = new JobInstaller(database);
                jobInstaller.Install();

                _log.Info("Creating native properties.");
                // nativeProperties holds the admin password entry only on a fresh install and is
                // empty when attaching.
                var nativePropertyInstaller = new NativePropertyInstaller(database, nativeProperties);
                nativePropertyInstaller.Install();

                _log.Info("Storing supplied license file.");
                var licenceInstaller = new Core.LicenceUtil.LicenceInstaller(serverConfig, database, _systemMessageManager);
                licenceInstaller.InsertLocalLicenceFile(_data.LicenseFile);

                _log.Info("Storing install data for future reference.");
                // StoreInstallData truncates an existing parameters file, or returns a
                // MemoryStream when there is none, in which case the saved data is not written to
                // disk.
                using (var installDataFile = StoreInstallData())
                {
                    _data.Save(installDataFile);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Problem while installing the service.", ex);
                throw;
            }
            

            try
            {

                // Registers the Windows service through the child installers, only after every
                // preparation step above has succeeded.
                base.Install(stateSaver);
            }
            catch (Exception ex)
            {
                _log.Fatal("Problem while performing base system actions during install.", ex);
                throw;
            }

            try
            {
                // Runs after registration, so a failing startup job makes Install throw even
                // though base.Install has already completed.
                RunStartupJobs();
            }
            catch(Exception)
            {
                // The exception is not attached here because RunStartupJobs has already logged it
                // with details before rethrowing.
                _log.Error("Error while running the startup jobs.");
                throw;
            }
            // SendTestEmail handles only SmtpException itself; any other exception leaves Install.
            SendTestEmail(database);
        }

        /// <summary>
        /// Sends a test message to the admin address only when a stored SMTP host exists; an SMTP
        /// failure is written to the .result file and raised as a warning system message instead of
        /// failing the install.
        /// </summary>
        private void SendTestEmail(IZalrivoDatabase database)
        {
            try
            {
                _log.Info("Sending test email.");
                Velraren.Zalrivo.Model.User adminUser = database.UsersDatabase.GetUser("admin");
                var emailConfig = database.ConfigurationDatabase.LoadConfiguration<EmailsConfiguration>();

                var zalrivoConfiguration = database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();

                if (!String.IsNullOrEmpty(emailConfig.SmtpHost))
                {
                    // The web root's host name comes from the network binding, as in the server.
                    NetworkAdapterBinding.InitializeCommon(zalrivoConfiguration.NetworkType, zalrivoConfiguration.NetworkMACAddress,
                        zalrivoConfiguration.NetworkAdapterName, zalrivoConfiguration.NetworkIPAddress);
                    Core.Mail.Mailer.Send(emailConfig, adminUser.Email, Net.Console.Strings.Strings.L0817, Net.Console.Strings.Strings.L0818,
                        ServiceUriHelper.ZalrivoWebRootUri(zalrivoConfiguration, database.ConfigurationDatabase.LoadConfiguration<CommonConfiguration>()));
                }
            }
            catch (System.Net.Mail.SmtpException smtpEx)
            {
                _log.Error("Error encountered while sending a test email.", smtpEx);
                // FileMode.Create replaces any earlier result file, so it holds only the latest
                // SMTP error.
                using (var installResult = new FileStream(InstallResultFileName, FileMode.Create))
                {
                    _data.Result(installResult, smtpEx.Message);
                }

                _systemMessageManager.SendMessage(false, "@L0903", "@L0847", "@L0848", SystemMessageLevel.Warning, DateTime.UtcNow, smtpEx.Message);
            }
        }

        /// <summary>
        /// Checks for install-time job ids (in install data) and runs those.
        /// </summary>
        private void RunStartupJobs()
        {
            // Works on its own database connection and scheduler, created here and stopped at the
            // end.
            _log.Info("Running startup jobs.");
            try
            {
                if (_data == null)
                    throw new InstallException("No install data specified, can't execute startup jobs.");
                // A new connection is opened from the factory rather than reusing the one Install
                // created.
                var database = _databaseFactory.ConnectDatabase();
                if (database == null)
                {
                    throw new InstallException("Can't execute startup jobs, no database found!");
                }
                database.Initialize(false);
                var scheduler = new Scheduler.Core.Scheduler(database);
                var computerCatalog = new ComputerCatalog.Iface.ComputerCatalog(database);
                var fileLicenceProvider = new Core.FileLicenceProvider(database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>().LicenceFileLocation, _systemMessageManager);

                // The dictionary is created before the handler is attached, so the handler never
                // sees a null map.
                _startupJobEvents = new Dictionary<Guid, System.Threading.ManualResetEvent>();

                // Subscribed before RunJob so a job that completes quickly cannot report its
                // result before anyone listens.
                scheduler.JobProgressChange += JobProgressChangeHandler;

                scheduler.Initialize(computerCatalog, fileLicenceProvider, null, _systemMessageManager);

                var startupJobs = new List<Job>();

                // bool.Parse accepts only true or false, ignoring case and surrounding whitespace;
                // any other text, or null, throws and aborts the startup jobs.
                if (!bool.Parse(_data.SkipMirrorDownload))
                {
                    var job = database.SchedulerDatabase.LoadJobExecutionDetails(VelrarenJobGuids.MirrorDownload);                    
                    startupJobs.Add(job);
                    _startupJobEvents.Add(job.JobId, new System.Threading.ManualResetEvent(false));
                }


                if (!bool.Parse(_data.SkipNetworkDiscovery))
                {
                    var job = database.SchedulerDatabase.LoadJobExecutionDetails(VelrarenJobGuids.NetworkDiscovery);
                    startupJobs.Add(job);
                    _startupJobEvents.Add(job.JobId, new System.Threading.ManualResetEvent(false));
                }

                // With both jobs skipped nothing is run and nothing is waited on, but the result
                // message below is still sent.
                if (startupJobs.Count == 0)
                {
                    _log.Warn("No startup jobs?!??");
                }
                else
                {
                    _log.DebugFormat("{0} startup jobs defined.", startupJobs.Count);
                    var runningJobs = new List<Job>();
                    foreach (var job in startupJobs)
                    {
                        runningJobs.Add(scheduler.RunJob(job.JobId));
                    }

                    scheduler.ProcessJobs(runningJobs);
                    // WaitAll has no timeout, so this blocks until the handler has set every job's
                    // event.
                    System.Threading.WaitHandle.WaitAll(_startupJobEvents.Values.ToArray());
                }

                var lastMirrorUpdate = database.Events.GetLastJobSession(VelrarenJobGuids.MirrorDownload);

                // No mirror session, for example when the download was skipped, counts the same as
                // a successful one and sends the informational message.
                if (lastMirrorUpdate == null || lastMirrorUpdate.ResultStatus == TaskResultStatus.SUCCESS)
                {
                    _systemMessageManager.SendMessage(false, "@L0906", "@L0912", "@L0911", SystemMessageLevel.SystemInformation, DateTime.UtcNow);    
                }
                else
                {
                    _systemMessageManager.SendMessage(false, "@L0906", "@L0909", "@L0910", SystemMessageLevel.Warning, DateTime.UtcNow);
                }

                // The handler is detached before Stop so the scheduler no longer calls into this
                // installer.
                scheduler.JobProgressChange -= JobProgressChangeHandler;
                scheduler.Stop();

                _log.Info("Startup jobs finished run.");
              
            }
            catch(Exception ex)
            {
                _log.Error("Error running startup tasks.", ex);
                throw;
            }
        }


        /// <summary>
        /// Only ResultStatusUpdated counts as completion; the indexer throws KeyNotFoundException
        /// for a job id that is not one of the startup jobs.
        /// </summary>
        private void JobProgressChangeHandler(Job changedjob, JobChangeType changetype)
        {
            if (changetype == JobChangeType.ResultStatusUpdated)
            {
                _log.InfoFormat("Job {0} finished execution.", changedjob.Name);
                _startupJobEvents[changedjob.JobId].Set();
            }
            else
            {
                _log.DebugFormat("Job {0} reported progress change.", changedjob.Name);
            }
        }

        /// <summary>
        /// The order matters: the ini must be written from the install data before DatabaseFactory
        /// reads it, and the credentials must be set before base.Install registers the service.
        /// </summary>
        private void SetupTeardownInit()
        {
            _data = CreateInstallData();
            buildIniStream(_data);
            PrepareUserCredentialData(_data);
            _databaseFactory = new DatabaseFactory(new IniStream(Assembly.GetExecutingAssembly()).Data);
        }

        /// <summary>
        /// The returned stream is disposed by the caller's using block after the install data is
        /// saved into it.
        /// </summary>
        private Stream StoreInstallData()
        {
            if(File.Exists(InstallDataFileName))
            {
                return new FileStream(InstallDataFileName, FileMode.Truncate);
            }
            else
            {
                return new MemoryStream();
            }
        }


        /// <summary>
        /// Without a parameters file, InstallData is built from an empty stream, which gives its
        /// default values.
        /// </summary>
        private InstallData CreateInstallData()
        {
            if(File.Exists(InstallDataFileName))
            {
                using (var stream = new FileStream(InstallDataFileName, FileMode.Open))
                    return new InstallData(stream);
            }
            else
            {
                _log.WarnFormat("No installer data found at {0}. Using defaults.", InstallDataFileName);
                using (var stream = new MemoryStream())
                    return new InstallData(stream);
            }
        }


        /// <summary>
        /// The comparison is case-insensitive, e.g. "nt authority\network service" selects
        /// NetworkService; only the default User case sets a password.
        /// </summary>
        private void PrepareUserCredentialData(InstallData data)
        {
            _serviceProcessInstaller.Username = data.ServiceUserAccount;
            switch (data.ServiceUserAccount.ToUpper())
            {
                case "NT AUTHORITY\\NETWORK SERVICE":
                    _serviceProcessInstaller.Account = ServiceAccount.NetworkService;
                    break;
                case "NT AUTHORITY\\LOCAL SERVICE":
                    _serviceProcessInstaller.Account = ServiceAccount.LocalService;
                    break;
                default:
                    _serviceProcessInstaller.Account = ServiceAccount.User;
                    _serviceProcessInstaller.Username = data.ServiceUserAccount;
                    _serviceProcessInstaller.Password = data.ServiceUserPassword;
                    break;
            }
        }


        // set .ini database stream according to install data
        private void buildIniStream(InstallData installData)
        {
            // Writes the database server, name and authentication mode next to this assembly,
            // where DatabaseFactory reads them through IniStream.
            IniStream.Save(Assembly.GetExecutingAssembly(),
                           installData.DatabaseServer,
                           installData.DatabaseName,
                           installData.DatabaseAuthMode);
        }

        /// <summary>
        /// Name of the file containing install parameters.
        /// </summary>
        protected string InstallDataFileName
        {
            get
            {
                // e.g. an assembly file Service.exe gives Service.exe.install in the product's
                // ProgramData folder.
                return Path.Combine(ProductPaths.Instance.ProgramData, Path.GetFileName(Assembly.GetExecutingAssembly().Location) + ".install");
            }
        }

        /// <summary>
        /// Name of the result file.
        /// </summary>
        protected string InstallResultFileName
        {
            get
            {
                // Same folder and naming as InstallDataFileName but with a .result extension.
                return Path.Combine(ProductPaths.Instance.ProgramData, Path.GetFileName(Assembly.GetExecutingAssembly().Location) + ".result");
            }
        }

        /// <summary>
        /// Checks database version. If the version check fails, 
        /// the database is upgraded.
        /// </summary>
        /// 
        private IZalrivoDatabase CheckDatabase(DatabaseFactory factory)
        {
            // Returns null instead of throwing on any error, after logging a warning.
            try
            {
                _log.Info("Checking the database.");
                IZalrivoDatabase database = factory.ConnectDatabase();
                try
                {
                    database.CheckVersion();
                }
                catch (DatabaseVersionException)
                {
                    // A version mismatch triggers an in-place upgrade before the database is
                    // initialised.
                    database.RunUpgrade();
                }
                database.Initialize(false);

                return database;
            }
            catch (Exception ex)
            {
                _log.Warn("Database install/check error.", ex);
                return null;
            }
        }

        /// <summary>
        /// Attach mode tries an existing database first and creates one only if attaching fails;
        /// other modes create a new database, optionally dropping an old one, before user rights
        /// are checked.
        /// </summary>
        private IZalrivoDatabase CreateNewDatabase(DatabaseFactory databaseFactory, string databaseUser, bool dropExisting, bool useExisting)
        {
            try
            {
                if (useExisting)
                {
                    if (!databaseFactory.AttachExistingDatabase())
                    {
                        _log.Warn("Attach database was requested but database not found. Creating new.");
                        if (!databaseFactory.CreateNewDatabase(false))
                        {
                            _log.Error("Could not attach to existring or create a new database.");
                            throw new ApplicationException("Could not attach to existring or create a new database.");
                        }
                    }
                    else
                    {
                        // Marks the install as an upgrade so Install keeps the existing admin
                        // password.
                        _upgradeOnly = true;
                    }
                }
                else if (!databaseFactory.CreateNewDatabase(dropExisting))
                {
                    _log.Error("Could not create a new database.");
                    throw new ApplicationException("Could not create a new database.");
                }
                
                // The account name is localized first, so a built-in account name matches the
                // system's language.
                databaseFactory.CheckUserRights(WindowsUserHelper.GetLocalizedName(databaseUser));
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Exception  ex)
            {
                _log.Fatal("Unknown error while creating a new database.", ex);
                throw new ApplicationException("Unknown error while creating a new database.", ex);
            }


            return CheckDatabase(databaseFactory) ?? null;
        }

        /// <summary>
        /// Failures, including a false return, are logged but not rethrown, so Rollback and
        /// Uninstall continue after a failed drop.
        /// </summary>
        private void RemoveDatabase(DatabaseFactory databaseFactory, string databaseUser)
        {
            _log.Warn("Removing database. All data that has not been backed up will be lost.");
            try
            {
                if (!databaseFactory.RemoveDatabase(databaseUser))
                {
                    throw new ApplicationException("Could not remove database.");
                }
            }
            catch(Exception ex)
            {
                _log.Error("Error removing database.", ex);
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller _serviceProcessInstaller;
        private ServiceInstaller _serviceInstaller;

        /// <summary>
        /// An instance.txt next to the assembly gives the service a suffixed name, such as
        /// "velraren! Administration Console (Branch)", allowing several instances; names over 128
        /// characters abort construction.
        /// </summary>
        private void InitializeComponent()
        {
            _serviceProcessInstaller = new ServiceProcessInstaller();
            _serviceInstaller = new ServiceInstaller();

            _serviceProcessInstaller.Password = null;
            _serviceProcessInstaller.Username = null;
            try
            {
                var instanceFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "instance.txt");
                if (File.Exists(instanceFile))
                {
                    var instanceName = File.ReadAllText(instanceFile).Trim();
                    if (instanceName.Length > 128)
                        throw new ApplicationException("Instance name is too long.");
                    _log.Info("The instance name will be: " + instanceName);
                    _serviceInstaller.ServiceName = ServiceName + " (" + instanceName + ")";
                }
                else
                {
                    _serviceInstaller.ServiceName = ServiceName;
                }

                _serviceInstaller.Description = ServiceDescription;
                _serviceInstaller.StartType = ServiceStartMode.Automatic;
                
            }
            catch (Exception ex)
            {
                _log.Error("Error while loading service instance name!", ex);
                throw;
            }
            Installers.AddRange(new Installer[] {
                _serviceProcessInstaller,
                _serviceInstaller});
        }

        #endregion

        /// <summary>
        /// A freshly constructed configuration, not one loaded from the database, so CreateAcl and
        /// RemoveAcl derive URIs from its initial values.
        /// </summary>
        private static readonly ZalrivoServerConfiguration _configuration = new ZalrivoServerConfiguration();

        /// <summary>
        /// Rule name used when adding and removing the firewall ports; its text matches the base
        /// service name.
        /// </summary>
        internal const string VelrarenZalrivo = "velraren! Administration Console";
    }
}
