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
    public class ServiceTests : ProductFolder
    {
        private readonly List<ChannelFactory> _factories = new List<ChannelFactory>();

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
            Start(service, settings);
            var console = new ConsoleTests.ConsoleCallback();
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

                var refused = Login(address, Hash("wrong"), new ConsoleTests.ConsoleCallback());
                Assert.False(refused.Success);
                Assert.Null(refused.LoggedUser);
                Assert.True(Login(address, Hash("Secret1"), console).Success);
            }
            finally
            {
                service.StopServer(new SafeScmNotify());
                _factories.ForEach(f => f.Abort());
            }

            // Stopping the server told the console and ended the session it held.
            Assert.True(console.ShutdownReceived.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.Empty((IDictionary)typeof(ServerCore).GetField("_clients", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ServerCore.Instance));
        }

        [Fact]
        public void PasswordCommandSetsAValidPasswordAndRefusesOthers()
        {
            var settings = NewDatabase(database => { });
            using (var file = File.Create(SettingsFile))
            {
                new IniStreamParser().Compose(settings, file);
            }

            Assert.Throws<ApplicationException>(() => new PasswordResetUtility().SetNewPassword("short"));
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { "-c", "password", "-p", "NewSecret2" } });

            var database = new DatabaseFactory(File.OpenRead(SettingsFile)).ConnectDatabase();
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

        /// <summary>
        /// Starts the server as the program does; the program starts one a process, the tests more,
        /// so the process-wide server core and fault mappings of an earlier one are let go first.
        /// </summary>
        internal static void Start(ZalrivoService service, IniStreamData settings)
        {
            typeof(ServerCore).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            AutoMapper.Mapper.Reset();
            service.StartServer(settings, new SafeScmNotify());
        }

        internal static string Hash(string password)
        {
            return Md5Helper.GetHashString("(*$!#*%velraren! ZalriVo" + password + "velraren! ZALRIVO $%#@");
        }

        /// <summary>
        /// A port that no one listens on, below 32768 as the configuration holds ports as short.
        /// </summary>
        internal static short FreePort()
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

        /// <summary>
        /// Logs in over a new console session, which stays open until the test ends.
        /// </summary>
        private LoginInfo Login(EndpointAddress address, string passwordHash, IZalrivoManagementConsole console)
        {
            var factory = new DuplexChannelFactory<IZalrivoConnectionPointServer>(new InstanceContext(console),
                new NetTcpBinding(SecurityMode.None), address);
            _factories.Add(factory);
            var server = factory.CreateChannel();
            // Mono's WCF leaves a transaction of its own as the thread's ambient one when it
            // opens a channel; the server's database work later on this thread must not join it.
            System.Transactions.Transaction.Current = null;
            return server.Login("admin", passwordHash);
        }
    }

    /// <summary>
    /// The product's folders in a new folder of the test's own, and the settings file beside the
    /// program, which the end of the test lets go.
    /// </summary>
    public abstract class ProductFolder : IDisposable, IProductPaths
    {
        protected readonly string SettingsFile = new Uri(typeof(ZalrivoService).Assembly.CodeBase).LocalPath + ".cfg";
        private readonly IProductPaths _previousPaths = ProductPaths.Instance;

        protected ProductFolder()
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

        public virtual void Dispose()
        {
            ProductPaths.Initialize(_previousPaths);
            File.Delete(SettingsFile);
        }
    }
}
