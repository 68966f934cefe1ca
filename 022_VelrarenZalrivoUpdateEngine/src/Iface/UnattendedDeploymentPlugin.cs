/*
 * Runs an unattended deployment job. Execute loads the job settings, the plugin configuration and
 * the target nodes. DeployNodes then installs in up to three passes: by node name, then by FQDN
 * for nodes that failed, then by last seen IP for nodes that still failed. Each pass hands a
 * domain-prefixed computer list to the deployment wrapper, which reports back through
 * ProgressMonitor, while a monitor thread waits until all nodes finish or reports stop arriving.
 * Progress, status and error maps keyed by node name are shared between callback and monitor;
 * errors left at the end raise an error message and a TaskException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Velraren.Zalrivo.MaintainancePlugin.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;
using System.Text;
using Velraren.Zalrivo.Management.Iface;
using System.IO;
using Path = System.IO.Path;
using Velraren.Net.Console.Strings;

namespace Velraren.Zalrivo.UpdateEngine.Iface
{
    [TaskDescription(UnattendedDeployment, "@L0632", "@L1012", "d5554d59-4cbd-4e7a-90ed-a4db6710d75c", "@L0987", typeof(UnattendedDeploymentPlugin),
        "Velraren.Net.Console.MaintainancePlugin", "UnattendedDeploymentConfig", true, true, "icon_deployment", false, false)]
    public class UnattendedDeploymentPlugin : TaskDescriptionBase, IDefaultTaskPropertiesProvider
    {
        #region Member variables

        private const string UnattendedDeployment = "@L0552";

        /// <summary>
        /// '@' separates user from domain in user@domain form, and a backslash joins domain and
        /// name in DOMAIN\name form, for the account and for computer names alike.
        /// </summary>
        private const string DomainSuffixDelimiter = "@";
        private const string DomainPrefixDelimiter = "\\";

        private IDeploymentWrapper _deploymentWrapper;
        private UnattendedDeploymentConfiguration _configuration;
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps node name to the last percentage reported, 0 to 100; also used as its own lock
        /// object.
        /// </summary>
        private readonly Dictionary<string, int> _progressDictionary;
        /// <summary>
        /// Maps node name to the last EProgress status reported; also used as its own lock object.
        /// </summary>
        private readonly Dictionary<string, EProgress> _statusDictionary;
        /// <summary>
        /// IsUpdateComplete counts a node as done only while its status is one of these four.
        /// </summary>
        private static readonly List<EProgress> terminalStates = new List<EProgress>() { EProgress.eError, EProgress.eFinished, EProgress.eServiceError, EProgress.eSetupError };
        /// <summary>
        /// Reset at the start of each pass and on every callback; InstallMonitorThreadProc stops
        /// waiting once this is older than MaximumProgressDelay.
        /// </summary>
        private DateTime _lastProgressNotification;
        /// <summary>
        /// Null while no node of the current pass has reported an error state, otherwise node name
        /// to last error code; DeployNodes reads null as success.
        /// </summary>
        private Dictionary<string, int> _computerError;
        private IConfigurationDatabase _configDatabase;
        private UnattendedDeploymentDataAdapter _dataAdapter;
        private IPluginContext _context;
        private Job _job;
        private List<Node> _targetNodes;

        #endregion

        public UnattendedDeploymentPlugin()
        {
            _statusDictionary = new Dictionary<string, EProgress>();
            _progressDictionary = new Dictionary<string, int>();
        }

        #region ITaskExecutor Members

        /// <summary>
        /// Sets the fields that every later helper reads, so it has to finish before DeployNodes
        /// runs; a null plugin configuration stops the job before any install starts.
        /// </summary>
        public override void Execute(Job job, IPluginContext context)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _job = job;

            _log.Debug("Loading unattended deployment configuration...");
            _dataAdapter = new UnattendedDeploymentDataAdapter(job.NativeProperties);
            _configDatabase = context.DatabaseContext.ConfigurationDatabase;
            _configuration = _configDatabase.LoadConfiguration<UnattendedDeploymentConfiguration>();
            _context = context;
            if (_configuration == null)
            {
                throw new ArgumentException("Unable to load low level configuration for plugin.");
            }

            _lastProgressNotification = DateTime.UtcNow;

            _deploymentWrapper = new DeploymentWrapper();

            if (job.TargetAllNodes)
            {
                _targetNodes = context.ComputerCatalog.NodesWithOperatingSystemAndGroups.ToList();
            }
            else
            {
                // Explicit nodes plus every member of the chosen groups; a node listed both ways
                // appears twice here, and the duplicates collapse later through Distinct and the
                // name-keyed maps.
                _targetNodes = job.TargetNodes.ToList();
                _targetNodes.AddRange(job.TargetNodeGroups.SelectMany(x => x.Nodes));
            }

            DeployNodes();
        }

        #endregion

        #region member functions
        private void DeployNodes()
        {
            // Distinct uses Node's own equality; the query is lazy and is evaluated again by each
            // later pass.
            IEnumerable<Node> deploymentTargets = _targetNodes
                .Select(wks => wks).Distinct();

            PopulateProgressCollections();

            //Begin deployment
            MirrorConfiguration config = _configDatabase.LoadConfiguration<MirrorConfiguration>();

            // The mirror configuration supplies the packages directory that holds setup.exe and
            // admin.ini.
            if (config == null)
            {
                throw new TaskException("Unable to read mirror configuration, can't deploy.");
            }

            _log.Debug("Calling unmanaged code for deployment, pass \"netbios\"");

            DeploySelectedNodes(deploymentTargets.Select(dc => dc.Name).AsEnumerable(),
                            config);

            // A non-null error map after the name pass means at least one node reported an error
            // state; only those nodes are retried by FQDN.
            if (_computerError != null)
            {
                _log.Debug("Deployment problems found, calling unmanaged code for deployment, pass \"FQDN\"");
                // The key collection stays bound to the old dictionary, so nulling the field lets
                // the FQDN pass build a fresh error map while errs still lists the name-pass
                // failures.
                Dictionary<string, int>.KeyCollection errs = _computerError.Keys;
                _computerError = null;

                DeploySelectedNodes(
                    deploymentTargets.Where(dc => errs.Contains(dc.Name)).Select(dc => dc.FullName).AsEnumerable(),
                    config);

                if (_computerError != null)
                {
                    _log.Debug("FQDN deployment problems found, calling unmanaged code for deployment, pass \"IP\"");
                    Dictionary<string, int>.KeyCollection fqdnErrs = _computerError.Keys;

                    // Nodes without a LastSeenIp cannot be retried by IP, so their FQDN errors
                    // remain in _computerError and count as failures.
                    IEnumerable<Node> rcs = deploymentTargets.Where(dc => (fqdnErrs.Contains(dc.Name) && !String.IsNullOrEmpty(dc.LastSeenIp))).ToList();

                    if (rcs.Count() > 0)
                    {
                        foreach (Node dc in rcs)
                        {
                            // The dictionary is keyed by node name, not by the IP address that
                            // this pass deploys to.
                            _computerError.Remove(dc.Name);
                        }

                        DeploySelectedNodes(rcs.Select(dc => dc.LastSeenIp).ToList(), config);
                    }
                }
            }

            // For example, PC1 left with code 5 and PC2 with code 53 give a count of 2 and the
            // text lines "PC1 (5)" and "PC2 (53)".
            if (_computerError != null && _computerError.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                foreach (KeyValuePair<string, int> pair in _computerError)
                {
                    sb.AppendLine(pair.Key + " (" + pair.Value + ")");
                }

                _context.SystemMessageManager.SendMessage(true, "@L0980", "@L0981", "@L0982", SystemMessageLevel.Error, DateTime.UtcNow, _computerError.Count, sb.ToString());
                throw new TaskException(Strings.L0981);
            }
            else
            {
                // Success reports the number of distinct targets, whatever number of passes ran.
                _context.SystemMessageManager.SendMessage(true, "@L0980", "@L1030", "@L1031", SystemMessageLevel.SystemInformation, DateTime.UtcNow, deploymentTargets.Count());
            }
        }

        private void DeploySelectedNodes(IEnumerable<string> deployedTargets, MirrorConfiguration config)
        {
            // An empty job domain falls back to the server's current domain.
            string domain = string.IsNullOrEmpty(_dataAdapter.Domain) ? Velraren.Zalrivo.Util.Net.CurrentDomain : _dataAdapter.Domain;

            DeployComputers(config, _dataAdapter, domain, deployedTargets, _context.LicenceProvider, _job.AfterJob == PowerManagementAfter.Reboot);
        }

        /// <summary>
        /// Runs one install pass and blocks the calling thread until the monitor thread ends,
        /// checking it every InstallResultCheckInterval.
        /// </summary>
        private void DeployComputers(MirrorConfiguration config, UnattendedDeploymentDataAdapter dataAdapter, string domain, IEnumerable<string> deployedComputers,
                                     ILicenceProvider licenceProvider, bool rebootAfterInstall)
        {
            // Every computer of this pass starts again at 0% and eUnknown, and the delay timer
            // restarts, so the monitor waits for this pass's install.
            foreach (Node node in _targetNodes.Where(tn => deployedComputers.Contains(tn.Name) || deployedComputers.Contains(tn.FullName) || deployedComputers.Contains(tn.LastSeenIp)))
            {
                lock (_statusDictionary)
                {
                    _statusDictionary[node.Name] = EProgress.eUnknown;
                }

                lock (_progressDictionary)
                {
                    _progressDictionary[node.Name] = 0;
                }
            }

            _lastProgressNotification = DateTime.UtcNow;

            deployedComputers = DomainDecorateComputers(deployedComputers, domain);

            string authenticationInfo = BuildAuthInfo(domain, dataAdapter);
            // The edition number handed to setup depends only on the licence product code.
            int edition = licenceProvider.Edition.ProductCode == "BPP" ? 7 : 6;
            // The handler has to be attached before each Install call so early progress
            // callbacks reach ProgressMonitor. It is detached when the pass ends.
            _deploymentWrapper.DeploymentProgress += ProgressMonitor;

            // One concurrent job, a delay of 10, and a reboot delay of 60 only when the job
            // reboots afterwards, else 0. The credential and computer lists go over as
            // multi-strings, and setup and admin.ini are taken from PackagesDirectory.
            _deploymentWrapper.Install(1, 10, rebootAfterInstall ? 60 : 0, Path.Combine(config.PackagesDirectory, "setup.exe"), Path.Combine(config.PackagesDirectory, "admin.ini"),
                MultiSz.AsMultiSz(authenticationInfo), MultiSz.AsMultiSz(deployedComputers), IntPtr.Zero, _configuration.ExecutableFolder, _configuration.DataFolder, edition);

            // The monitor thread decides when the pass is over: either every node completed, or no
            // callback arrived within MaximumProgressDelay.
            Thread installMonitorThread = new Thread(InstallMonitorThreadProc);
            installMonitorThread.Start();

            while (true)
            {
                // Join(0) tests without blocking, so the loop just sleeps and tests again.
                if (installMonitorThread.Join(0))
                {
                    _log.Debug("The install monitor thread has ended. Task finishing...");
                    _deploymentWrapper.DeploymentProgress -= ProgressMonitor;
                    break;
                }

                Thread.Sleep(_configuration.InstallResultCheckInterval);
            }
        }

        internal string BuildAuthInfo(string domain, UnattendedDeploymentDataAdapter dataAdapter)
        {
            string domainPart = domain;
            string usernamePart = dataAdapter.Username;

            if (usernamePart.Contains(DomainSuffixDelimiter))
            {
                string[] parts = usernamePart.Split(DomainSuffixDelimiter.ToCharArray());
                usernamePart = parts[1] + DomainPrefixDelimiter + parts[0];
            }

            return string.Format("{0};{1};{2}", domainPart, usernamePart, dataAdapter.Password);
        }

        /// <summary>
        /// Trims NUL characters from the domain and prefixes each entry with it and a backslash:
        /// DOM and PC1 give "DOM\PC1"; FQDN and IP entries get the same prefix. ToList builds the
        /// list once.
        /// </summary>
        private IEnumerable<string> DomainDecorateComputers(IEnumerable<string> deployedComputers, string domain)
        {
            return deployedComputers.Select(deployed => domain.Trim('\0') + DomainPrefixDelimiter + deployed).ToList();
        }

        /// <summary>
        /// Returns on completion or when no callback has come for longer than MaximumProgressDelay
        /// seconds, and the caller cannot tell which. With a delay of 300, a 301-second gap ends
        /// the loop.
        /// </summary>
        private void InstallMonitorThreadProc()
        {
            TimeSpan maximumProgressDelay = TimeSpan.FromSeconds(_configuration.MaximumProgressDelay);

            while (true)
            {
                DateTime currentTime = DateTime.UtcNow;

                if (currentTime - _lastProgressNotification > maximumProgressDelay)
                {
                    _log.Warn("Maximum delay allowed between updates from client has been reached. This will result in a failed unattended deployment job.");
                    break;
                }

                if (IsUpdateComplete)
                {
                    _log.Info("Install process completed.");
                    break;
                }

                Thread.Sleep(_configuration.InstallResultCheckInterval);
            }
        }


        /// <summary>
        /// True only when every tracked node, including nodes outside the current pass, shows 100%
        /// and a terminal state. A node whose last percentage is below 100 keeps it false, even in
        /// an error state. With no tracked nodes, both counts are 0 and it is true at once.
        /// </summary>
        protected bool IsUpdateComplete
        {
            get
            {
                int incompleteCount;

                lock (_progressDictionary)
                {
                    incompleteCount = _progressDictionary.Where(pd => pd.Value != 100).Count();
                }

                int abnormalCount;

                lock (_statusDictionary)
                {
                    abnormalCount = _statusDictionary.Where(sd => !terminalStates.Contains(sd.Value)).Count();
                }

                return (incompleteCount == 0 && abnormalCount == 0);
            }
        }

        /// <summary>
        /// Seeds every target with 0% and eUnknown so IsUpdateComplete waits for each; a repeated
        /// name just rewrites its entry. With no targets it does nothing.
        /// </summary>
        private void PopulateProgressCollections()
        {
            if (_targetNodes == null || _targetNodes.Count() == 0)
            {
                return;
            }

            foreach (Node wks in _targetNodes)
            {
                lock (_statusDictionary)
                {
                    _statusDictionary[wks.Name] = EProgress.eUnknown;
                }

                lock (_progressDictionary)
                {
                    _progressDictionary[wks.Name] = 0;
                }
            }
        }

        /// <summary>
        /// Values up to 100 are percentages; larger values are EProgress codes stored as status.
        /// The three error states also record errorCode under the node name. Every call refreshes
        /// _lastProgressNotification, which keeps the monitor thread from timing out. The locks
        /// guard the maps that IsUpdateComplete reads from the monitor thread.
        /// </summary>
        private void ProgressMonitor(string computer, int progress, int errorCode, int time)
        {
            // Maps the reported computer back to the node name used as key, trying name, then
            // FQDN, then last seen IP.
            string key = ResolveComputer(computer);

            if (progress <= 100)
            {
                _log.DebugFormat("Progress of {0}% received from deploy on {1}", progress, computer);

                lock (_progressDictionary)
                {
                    _progressDictionary[key] = progress;
                }
            }
            else
            {
                _log.DebugFormat("Progress status {0} received from deploy on {1}", (EProgress)progress, computer);

                lock (_statusDictionary)
                {
                    _statusDictionary[key] = (EProgress)progress;
                }

                switch (progress)
                {
                    case ((int)EProgress.eError):
                    case ((int)EProgress.eSetupError):
                    case ((int)EProgress.eServiceError):
                        _log.ErrorFormat("Windows specific error on node {0} was: {1}", computer, errorCode);

                        if (_computerError == null)
                        {
                            _computerError = new Dictionary<string, int>();
                        }

                        // A later error state from the same computer replaces the earlier code.
                        _computerError[key] = errorCode;
                        break;
                }
            }

            _lastProgressNotification = DateTime.UtcNow;
        }

        /// <summary>
        /// Returns null when nothing matches. SingleOrDefault throws if two target nodes with
        /// different names share the matched FQDN or IP.
        /// </summary>
        private string ResolveComputer(string computer)
        {
            // First look for match to Node.Name
            string res = _targetNodes.Where(tn => tn.Name == computer).Select(tn => tn.Name).Distinct().SingleOrDefault();

            if (res != null)
            {
                return res;
            }

            // Reached only when no Name matches; several FQDN matches that share one Name collapse
            // through Distinct.
            string fqdn = _targetNodes.Where(tn => tn.FullName == computer).Select(tn => tn.Name).Distinct().SingleOrDefault();

            if (fqdn != null)
            {
                return fqdn;
            }

            return _targetNodes.Where(tn => tn.LastSeenIp == computer).Select(tn => tn.Name).Distinct().SingleOrDefault();
        }

        #endregion

        #region IDefaultTaskPropertiesProvider members

        /// <summary>
        /// Returns the default properties of the unattended deployment task.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<NativeProperty> GetDefaultProperties()
        {
            string domain;

            try
            {
                // Throws when the server is not joined to an Active Directory domain. Only the two
                // "not in domain" exceptions, and a host without Active Directory (Mono elsewhere
                // than Windows does not implement it), are absorbed, and the default then becomes
                // an empty domain.
                domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
            }
            catch (Exception e)
            {
                if (e is System.DirectoryServices.ActiveDirectory.ActiveDirectoryOperationException || e is System.DirectoryServices.ActiveDirectory.ActiveDirectoryObjectNotFoundException
                    || e is NotImplementedException)
                {
                    _log.Debug("Computer is not in AD domain.", e);
                    domain = string.Empty;
                }
                else
                {
                    throw;
                }
            }

            // Six defaults, each with a new Guid on every call; only Domain depends on the host.
            return new List<NativeProperty>()
                {
                    new NativeProperty()
                    {
                        PropertyId = Guid.NewGuid(),
                        PropertyPath = "avastcfg://zalrivo/deployment/unattended/AllNewNodes",
                        PropertyValue = "0",
                    },
                    new NativeProperty()
                    {
                        PropertyId = Guid.NewGuid(),
                        PropertyPath = "avastcfg://zalrivo/deployment/unattended/ForceInstallOnExisting",
                        PropertyValue = "0",
                    },
                    new NativeProperty()
                    {
                        PropertyId = Guid.NewGuid(),
                        PropertyPath = "avastcfg://zalrivo/deployment/unattended/Password",
                        PropertyValue = string.Empty,
                    },
                    new NativeProperty()
                    {
                        PropertyId = Guid.NewGuid(),
                        PropertyPath = "avastcfg://zalrivo/deployment/unattended/Username",
                        PropertyValue = string.Empty,
                    },
                    new NativeProperty()
                    {
                        PropertyId = Guid.NewGuid(),
                        PropertyPath = "avastcfg://zalrivo/deployment/unattended/PasswordFlags",
                        PropertyValue = "511",
                    },
                    new NativeProperty()
                    {
                        PropertyId = Guid.NewGuid(),
                        PropertyPath = "avastcfg://zalrivo/deployment/unattended/Domain",
                        PropertyValue = domain,
                    }
                };
        }
        #endregion
    }
}
