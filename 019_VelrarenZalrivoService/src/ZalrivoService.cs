using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using System.Transactions;
using log4net;
using Velraren.Messaging;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Service.Core.Rpc.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.UpdateEngine.Iface;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Util.Exceptions;

namespace Velraren.Zalrivo.Service
{
    /// <summary>
    /// The server as a Windows service, or in the foreground: start opens the database that the
    /// settings name, creates the server core with its parts and starts it, then serves the
    /// engines (messaging port), the console (WCF over net.tcp) and the Silverlight access policy;
    /// stop ends them in the reverse order.
    /// </summary>
    public class ZalrivoService : ServiceBase
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A Silverlight console asks port 80 of the server for the policy before it opens net.tcp.
        /// </summary>
        private const string PolicyListenAddress = "http://+:80/";

        private IZalrivoDatabase _database;
        private ServerCore _core;
        private IClientMonitor<IContextZalrivoEngine, IContextZalrivoEngineConnectionPoint> _engineMonitor;
        private ServiceHost _consoleHost;
        private IAccessPolicyRequestListener _policyListener;

        public ZalrivoService()
        {
            ServiceName = ZalrivoServiceInstaller.VelrarenZalrivo;
        }

        /// <summary>
        /// The settings file beside the program; without one, the Compact database in the program
        /// data folder.
        /// </summary>
        public static IniStreamData ReadSettings()
        {
            return new IniStreamParser().Parse(new IniStream(Assembly.GetExecutingAssembly()).Data);
        }

        protected override void OnStart(string[] args)
        {
            StartServer(ReadSettings(), new ScmNotify(this));
        }

        protected override void OnStop()
        {
            StopServer(new ScmNotify(this));
        }

        public void StartServer(IniStreamData settings, IScmProgressNotify progressNotify)
        {
            _log.Info("Starting the server.");
            ExceptionConfiguration.Configure();
            WebRequestConfiguration.ConfigureCachePolicy();
            _database = new DatabaseConnector(settings.ConnectionString,
                new ZalrivoDatabaseFactory(settings).CreateZalrivoDatabaseFactoryMethod()).ConnectDatabase(true);

            var configuration = _database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();
            configuration.ProcessObsoleteItems();
            NetworkAdapterBinding.InitializeCommon(configuration.NetworkType, configuration.NetworkMACAddress,
                configuration.NetworkAdapterName, configuration.NetworkIPAddress);
            var mirror = _database.ConfigurationDatabase.LoadConfiguration<MirrorConfiguration>();
            WebRequestConfiguration.ConfigureProxy(mirror.ProxyAddress, mirror.ProxyPort, mirror.ProxyUseNtlm,
                mirror.ProxyUsername, mirror.ProxyPassword);

            var messages = new SystemMessageManager(_database.Events, new SystemManagerConfiguration { ResourceType = typeof(Strings) });
            var licenceProvider = new FileLicenceProvider(configuration.LicenceFileLocation, messages);
            _core = new ServerCore(
                new CachingComputerCatalog(_database, configuration.ActivityWindow),
                new Scheduler.Core.Scheduler(_database),
                _database.UsersDatabase,
                _database.ReportsRepository,
                new StiReportGenerator(_database.RawConnectionString),
                messages,
                new ProductInfoProvider(),
                new WebProgramUpdateChecker(new DataContractProgramUpdateManifestParser(),
                    new Uri(configuration.ProgramUpdateManifestUrl), licenceProvider));
            ServerCore.Instance = _core;
            _core.Initialize(_database, progressNotify, new Auth(_database.UsersDatabase), licenceProvider);

            _engineMonitor = ClientMonitorFactory.CreatePrimary(_core.ConfigurationServerClient,
                TimeSpan.FromSeconds(configuration.ActivityWindow), _core);
            _core.RegisterEngineMonitor(_engineMonitor);

            _consoleHost = new ServiceHost(typeof(ZalrivoConnectionPoint), new Uri(String.Format("net.tcp://{0}:{1}/{2}",
                Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName, configuration.ServerPort, configuration.ServerPath)));
            // Mono's host takes no service behaviour but [ServiceBehavior] from the class's attributes.
            if (_consoleHost.Description.Behaviors.Find<ExceptionShieldingBehaviorAttribute>() == null)
            {
                _consoleHost.Description.Behaviors.Add(new ExceptionShieldingBehaviorAttribute());
            }
            _consoleHost.Open();
            // Mono's ServiceHost.Open leaves a transaction of its own as the thread's ambient one,
            // which the database connections opened on this thread later would have to join.
            Transaction.Current = null;
            _policyListener = new HttpDomainAccessPolicyRequestListener(PolicyListenAddress);
            _policyListener.Start();

            _log.InfoFormat("The server runs: console at {0}, engines on port {1}.",
                _consoleHost.BaseAddresses[0], _core.ConfigurationServerClient.PrimaryServerPort);
        }

        public void StopServer(IScmProgressNotify progressNotify)
        {
            _log.Info("Stopping the server.");
            _core.Stop(progressNotify);
            _engineMonitor.Stop();
            _consoleHost.Close();
            _policyListener.Stop();
            _policyListener.Close();
            _database.Close();
            _log.Info("The server has stopped.");
        }

        /// <summary>
        /// Asks the service control manager for more time while the service starts or stops.
        /// </summary>
        private class ScmNotify : IScmProgressNotify
        {
            private readonly ServiceBase _service;

            public ScmNotify(ServiceBase service)
            {
                _service = service;
            }

            public void RequestTime()
            {
                try
                {
                    _service.RequestAdditionalTime(30000);
                }
                catch (NotImplementedException)
                {
                    // Mono's ServiceBase has no service control manager to ask; mono-service waits.
                }
            }
        }
    }
}
