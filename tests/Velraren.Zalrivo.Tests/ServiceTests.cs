using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using Velraren.Messaging;
using Velraren.Net.Util;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using Xunit;
using Path = System.IO.Path;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>
    /// The server program: its installer, its start with the console's net.tcp endpoint, and the
    /// password command. The product's folders point into a folder of the test's own.
    /// </summary>
    [Collection(MaintenanceTests.ProductPathsCollection)]
    public class ServiceTests : IDisposable, IProductPaths
    {
        private readonly IProductPaths _previousPaths = ProductPaths.Instance;
        private readonly string _settingsFile = new Uri(typeof(ZalrivoService).Assembly.CodeBase).LocalPath + ".cfg";

        public ServiceTests()
        {
            ProgramData = Path.Combine(Path.GetTempPath(), "zalrivo-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            LogsFolder = Path.Combine(ProgramData, "Logs") + Path.DirectorySeparatorChar;
            ProgramFiles = Path.GetDirectoryName(typeof(ZalrivoService).Assembly.Location);
            Directory.CreateDirectory(ProgramData);
            ProductPaths.Initialize(this);
        }

        public string ProgramFiles { get; private set; }
        public string ProgramData { get; private set; }
        public string LogsFolder { get; private set; }

        public void Dispose()
        {
            ProductPaths.Initialize(_previousPaths);
            File.Delete(_settingsFile);
        }

        [Fact]
        public void InstallCreatesTheDatabaseWithItsFirstContent()
        {
            File.WriteAllLines(Path.Combine(ProgramData, "Velraren.Zalrivo.Service.exe.install"), new[]
            {
                "ServiceUserAccount=" + Environment.UserName, "AdminPassword=" + Hash("Secret1"),
                "AdministratorEmail=admin@example.test", "SkipMirrorDownload=True", "SkipNetworkDiscovery=True"
            });
            var installer = new ZalrivoServiceInstaller { Context = new InstallContext(null, new string[0]) };

            installer.Install(new Hashtable());

            // The settings file beside the program names the new Compact database.
            var settings = new IniStreamParser().Parse(File.OpenRead(_settingsFile));
            Assert.Equal(DbType.MsSqlServerCe, settings.DatabaseType);
            var database = new DatabaseConnector(settings.ConnectionString,
                new ZalrivoDatabaseFactory(settings).CreateZalrivoDatabaseFactoryMethod()).ConnectDatabase();
            try
            {
                Assert.True(database.UsersDatabase.IsValid("admin", Hash("Secret1")));
                Assert.Equal("admin@example.test", database.UsersDatabase.GetUser("admin").Email);
                Assert.Equal(12, database.ComputerCatalogDatabase.ShieldList(true).Count(s => !s.IsObsolete()));
                Assert.Equal(12, database.ComputerCatalogDatabase.GetNodeGroupShiels(NodeGroup.RootNodeGroupId).Count());
                Assert.NotNull(database.ComputerCatalogDatabase.GetNodeGroup(NodeGroup.UnmanagedNodeGroupId, null));
                Assert.Equal(VelrarenTaskTypes.NetworkDiscovery, database.SchedulerDatabase.LoadJobById(VelrarenJobGuids.NetworkDiscovery).TaskTypeId);
                Assert.Contains(database.ConfigurationDatabase.GetNativePropertiesForNodeGroup(NodeGroup.RootNodeGroupId),
                    p => p.PropertyPath == "avastcfg://velraren5/Common/Password" && p.PropertyValue == Hash("Secret1"));
            }
            finally
            {
                database.Close();
            }

            // The program's configuration keeps the Compact provider and gains the console's endpoint.
            var config = File.ReadAllText(typeof(ZalrivoService).Assembly.Location + ".config");
            Assert.Contains("System.Data.SqlServerCe.4.0", config);
            Assert.Contains("contract=\"" + typeof(IZalrivoConnectionPointServer).FullName + "\"", config);
        }

        [Fact]
        public void ServerServesTheConsoleLoginOverNetTcp()
        {
            var settings = NewDatabase(database =>
            {
                var configuration = database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();
                configuration.ServerPort = FreePort();
                database.ConfigurationDatabase.SaveConfiguration(configuration);
                var messaging = database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerMessagingConfiguration>();
                messaging.PrimaryServerPort = FreePort();
                database.ConfigurationDatabase.SaveConfiguration(messaging);
            });
            var service = new ZalrivoService();
            service.StartServer(settings, new SafeScmNotify());
            try
            {
                var configuration = ServerCore.Instance.Database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();
                var address = new EndpointAddress(string.Format("net.tcp://{0}:{1}/{2}",
                    Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName, configuration.ServerPort, configuration.ServerPath));
                using (var engines = new TcpClient())
                {
                    engines.Connect(Velraren.Zalrivo.Util.NetworkAdapterBinding.Common.GetPreferredAddress(),
                        ServerCore.Instance.ConfigurationServerClient.PrimaryServerPort);
                }

                Assert.True(Login(address, Hash("Secret1")).Success);
                var refused = Login(address, Hash("wrong"));
                Assert.False(refused.Success);
                Assert.Null(refused.LoggedUser);
            }
            finally
            {
                service.StopServer(new SafeScmNotify());
            }
        }

        [Fact]
        public void PasswordCommandSetsAValidPasswordAndRefusesOthers()
        {
            var settings = NewDatabase(database => { });
            using (var file = File.Create(_settingsFile))
            {
                new IniStreamParser().Compose(settings, file);
            }

            Assert.Throws<ApplicationException>(() => new PasswordResetUtility().SetNewPassword("short"));
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { "-c", "password", "-p", "NewSecret2" } });

            var database = new DatabaseFactory(File.OpenRead(_settingsFile)).ConnectDatabase();
            Assert.False(database.UsersDatabase.IsValid("admin", Hash("Secret1")));
            Assert.True(database.UsersDatabase.IsValid("admin", Hash("NewSecret2")));
            database.Close();
        }

        /// <summary>
        /// A new Compact database, made as the installer makes it, whose administrator has the
        /// password "Secret1".
        /// </summary>
        private IniStreamData NewDatabase(Action<IZalrivoDatabase> configure)
        {
            var settings = new IniStreamData();
            var stream = new MemoryStream();
            new IniStreamParser().Compose(settings, stream);
            var factory = new DatabaseFactory(new MemoryStream(stream.ToArray()));
            Assert.True(factory.CreateNewDatabase(false));
            var database = factory.ConnectDatabase();
            var admin = database.UsersDatabase.GetUser("admin");
            admin.StartTracking();
            admin.PasswordHash = Hash("Secret1");
            database.UsersDatabase.UpdateUser(admin);
            configure(database);
            database.Close();
            return settings;
        }

        private static string Hash(string password)
        {
            return Md5Helper.GetHashString("(*$!#*%velraren! ZalriVo" + password + "velraren! ZALRIVO $%#@");
        }

        /// <summary>
        /// A port that no one listens on, below 32768 as the configuration holds ports as short.
        /// </summary>
        private static short FreePort()
        {
            for (var port = (short)new Random().Next(20000, 30000); ; port++)
            {
                var listener = new TcpListener(IPAddress.Any, port);
                try
                {
                    listener.Start();
                    listener.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        private static LoginInfo Login(EndpointAddress address, string passwordHash)
        {
            var factory = new DuplexChannelFactory<IZalrivoConnectionPointServer>(new InstanceContext(new Console()),
                new NetTcpBinding(SecurityMode.None), address);
            try
            {
                return factory.CreateChannel().Login("admin", passwordHash);
            }
            finally
            {
                factory.Abort();
                // Mono's WCF leaves a transaction of its own as the thread's ambient one when it
                // opens a channel; the server's database work later on this thread must not join it.
                System.Transactions.Transaction.Current = null;
            }
        }

        /// <summary>
        /// The console's side of the duplex contract; the login sends it nothing.
        /// </summary>
        private class Console : IZalrivoManagementConsole
        {
            public bool IsLogged { get; set; }
            public void DashboardSystemStatusChanged(SystemStatusDataItem[] updatedStatus) { }
            public void VpsVersionsUpdate(VpsVersionDataItem[] updatedVersions) { }
            public void SchedulerJobChanged(Job updatedJob, JobChangeType changeType) { }
            public void GenerateReportResponse(ReportFile reportFile) { }
            public void ServerShutdown(ShutdownReason shutdownReason) { }
            public void RequestLicenceResponse(LicenseInfo licenseInfo) { }
            public void CatalogNodesChanged(Node[] updatedNodes, ComputerCatalogChange changeType) { }
            public void CatalogNodeGroupChanged(NodeGroup updatedNodeGroup, ComputerCatalogChange changeType) { }
            public void MirrorInfoUpdate(MirrorInfo info) { }
            public void SystemMessageSent(SystemMessage updatedMessage) { }
            public void GenerateTroubleshootingPackageResponse(TroubleshootingFile troubleshootingFile) { }
            public void NodeLoginRequestsChanged(IEnumerable<EntityBehavior<NodeLoginRequest>> requests) { }
        }
    }
}
