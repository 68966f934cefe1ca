using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using ConsoleClient = Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Shell.ViewModels;
using Velraren.Net.Util;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Faults;
using Velraren.Zalrivo.Model.Queries;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using Velraren.ExpressionBuilder;
using Xunit;
using Path = System.IO.Path;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>
    /// The server installed and started as the README does it, and the console's operations called
    /// group by group over the program's own net.tcp endpoint.
    /// </summary>
    [Collection(MaintenanceTests.ProductPathsCollection)]
    public class ConsoleTests : IClassFixture<ConsoleTests.InstalledServer>
    {
        private readonly InstalledServer _server;

        public ConsoleTests(InstalledServer server)
        {
            _server = server;
        }

        [Fact]
        public void InstallCreatesTheDatabaseWithItsFirstContent()
        {
            // The settings file beside the program names the new Compact database.
            Assert.Equal(DbType.MsSqlServerCe, _server.Settings.DatabaseType);
            var database = ServerCore.Instance.Database;
            Assert.Equal("admin@example.test", database.UsersDatabase.GetUser("admin").Email);
            Assert.Equal(12, database.ComputerCatalogDatabase.ShieldList(true).Count(s => !s.IsObsolete()));
            Assert.Equal(12, database.ComputerCatalogDatabase.GetNodeGroupShiels(NodeGroup.RootNodeGroupId).Count());
            Assert.NotNull(database.ComputerCatalogDatabase.GetNodeGroup(NodeGroup.UnmanagedNodeGroupId, null));
            Assert.Equal(VelrarenTaskTypes.NetworkDiscovery, database.SchedulerDatabase.LoadJobById(VelrarenJobGuids.NetworkDiscovery).TaskTypeId);
            Assert.Contains(database.ConfigurationDatabase.GetNativePropertiesForNodeGroup(NodeGroup.RootNodeGroupId),
                p => p.PropertyPath == "avastcfg://velraren5/Common/Password" && p.PropertyValue == ServiceTests.Hash("Secret1"));

            // The program's configuration keeps the Compact provider and gains the console's endpoint.
            var config = File.ReadAllText(typeof(ZalrivoService).Assembly.Location + ".config");
            Assert.Contains("System.Data.SqlServerCe.4.0", config);
            Assert.Contains("contract=\"" + typeof(IZalrivoConnectionPointServer).FullName + "\"", config);
        }

        [Fact]
        public void UsersAndTheLoginAuditAnswerOnlyAfterALogin()
        {
            var console = _server.Connect();
            Assert.Equal("Server not available.", Assert.Throws<FaultException>(() => console.Server.GetUsers()).Message);
            Assert.False(console.Server.Login("admin", ServiceTests.Hash("wrong")).Success);
            Assert.Throws<FaultException>(() => console.Server.GetUsers());

            Assert.True(console.Server.Login("admin", ServiceTests.Hash("Secret1")).Success);
            var user = new User { UserId = Guid.NewGuid(), UserName = "operator", PasswordHash = ServiceTests.Hash("Other1"), Email = "operator@example.test" };
            Assert.True(console.Server.SaveUser(user));
            Assert.Equal("operator@example.test", console.Server.GetUsers().Single(u => u.UserName == "operator").Email);
            RemoteQueryResult result;
            var logins = console.Server.GetUserLogins(Query(new RemoteQueryable<LoginAuditTrail>().OrderByDescending(l => l.AttemptDateTime)), out result);
            Assert.Equal(new[] { true, false }, logins.Take(2).Select(l => l.Success));
        }

        [Fact]
        public void TheConsolesGeneratedClientLogsInAndReadsTheLoginAudit()
        {
            // The console's own client, as its screens call it: each operation's Async method and
            // its Completed event.
            var client = _server.ConsoleClientLoggedIn();
            // GetLogins is the server's GetUserLogins: the audit holds the console's login.
            var query = Query(new RemoteQueryable<LoginAuditTrail>().OrderByDescending(l => l.AttemptDateTime));
            var logins = Call<ConsoleClient.GetLoginsCompletedEventArgs>(h => client.GetLoginsCompleted += h, () => client.GetLoginsAsync(query));
            Assert.True(logins.Result.First().Success);
            Assert.True(logins.queryResult.TotalCount > 0);
        }

        [Fact]
        public void TheShellTakesTheEditionThatTheLoginAnswers()
        {
            // ZalrivoApplication.OnLoggedIn hands the login's edition to the shell's view model
            // (whose constructor needs the WPF application, which Mono cannot load).
            var login = _server.Connect().Server.Login("admin", ServiceTests.Hash("Secret1"));
            var shell = (MainViewModel)FormatterServices.GetUninitializedObject(typeof(MainViewModel));
            typeof(MainViewModel).GetMethod("OnEditionChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(shell, new object[] { null, new EditionChangedEventArgs(login.Edition) });
            Assert.Equal("EP", shell.CurrentEdition);
        }

        [Fact]
        public void AUserIsEditedAndDeletedFromTheAdminPage()
        {
            // AdminUsersView's Edit opens the user dialog over the listed user, whose view model's
            // Save sends it; Delete sends the listed user; the list is read again after each.
            var client = _server.ConsoleClientLoggedIn();
            Func<User> listed = () => Call<ConsoleClient.GetUsersCompletedEventArgs>(h => client.GetUsersCompleted += h,
                () => client.GetUsersAsync()).Result.SingleOrDefault(u => u.UserName == "clerk");
            Assert.True(Call<ConsoleClient.SaveUserCompletedEventArgs>(h => client.SaveUserCompleted += h,
                () => client.SaveUserAsync(new User { UserName = "clerk", PasswordHash = ServiceTests.Hash("Old1") })).Result);
            var dialog = new Velraren.Net.Console.Admin.ViewModels.UserDetailViewModel(listed());
            dialog.User.Email = "clerk@example.test";
            dialog.Password = "New1";
            dialog.PasswordRetype = "New1";
            Assert.True(Call<ConsoleClient.SaveUserCompletedEventArgs>(h => client.SaveUserCompleted += h, () => client.SaveUserAsync(dialog.User)).Result);

            Assert.Equal("clerk@example.test", listed().Email);
            Assert.True(_server.Connect().Server.Login("clerk", ServiceTests.Hash("New1")).Success);
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.DeleteUserCompleted += h, () => client.DeleteUserAsync(listed()));
            Assert.Null(listed());
        }

        [Fact]
        public void TheAdvancedAdminPageShowsTheServersLicence()
        {
            // The subscription view's view model (whose constructor needs the WPF application) over
            // what GetLicenseInfo answers: an unlicensed server waits for a trial, with no feature
            // whose days could run out.
            var client = _server.ConsoleClientLoggedIn();
            var subscription = (Velraren.Net.Console.Admin.ViewModels.SubscriptionViewModel)FormatterServices.GetUninitializedObject(
                typeof(Velraren.Net.Console.Admin.ViewModels.SubscriptionViewModel));
            subscription.CurrentLicense = Call<ConsoleClient.GetLicenseInfoCompletedEventArgs>(h => client.GetLicenseInfoCompleted += h,
                () => client.GetLicenseInfoAsync()).Result;
            Assert.Equal(SubscriptionStatus.WaitingForTrial, subscription.CurrentLicense.SubscriptionStatus);
            Assert.Equal(0, subscription.RemainingDaysToExpire);
        }

        [Fact]
        public void AGroupsBasicSettingsAreChangedThroughTheConsole()
        {
            // The group dialog's settings page: the group's native properties behind the settings
            // view model, saved with the group.
            var client = _server.ConsoleClientLoggedIn();
            var group = RootGroup(client);
            var settings = new Velraren.Net.Console.Network.ViewModels.BasicSettingsViewModel(group.NativeProperties);
            Assert.True(settings.AnimateIcon);
            settings.AnimateIcon = false;
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.CatalogUpdateNodeGroupCompleted += h, () => client.CatalogUpdateNodeGroupAsync(group));

            Assert.False(new Velraren.Net.Console.Network.ViewModels.BasicSettingsViewModel(RootGroup(client).NativeProperties).AnimateIcon);
        }

        /// <summary>
        /// An Async call of the console's client, made off the test's synchronization context, and
        /// the arguments of its Completed event.
        /// </summary>
        private static T Call<T>(Action<EventHandler<T>> subscribe, Action call) where T : System.ComponentModel.AsyncCompletedEventArgs
        {
            return Task.Run(() =>
            {
                T result = null;
                var done = new ManualResetEvent(false);
                subscribe((s, e) => { result = e; done.Set(); });
                call();
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(60)));
                Assert.Null(result.Error);
                return result;
            }).Result;
        }

        [Fact]
        public void NodeGroupsAndNodesAreSavedAndRead()
        {
            var console = _server.LoggedIn();
            var group = new NodeGroup { NodeGroupId = Guid.NewGuid(), Name = "Office" };
            console.Server.CatalogUpdateNodeGroup(group);
            var node = new Node { Name = "desk1", FullName = "desk1.example.test", OwnerGroupId = group.NodeGroupId };
            console.Server.CatalogUpdateNode(node);

            Assert.Contains(console.Server.CatalogGetNodeGroups(), g => g.Name == "Office");
            var saved = console.Server.CatalogGetNodesWithOperatingSystemAndGroup().Single(n => n.NodeId == node.NodeId);
            Assert.Equal(Model.OperatingSystem.UnknownOsId, saved.OperatingSystem.OsId);
            Assert.Equal("Office", saved.NodeGroup.Name);
            Assert.Empty(console.Server.GetPendingNodeLoginRequests());
            // A second group of the same name is refused with the declared fault.
            Assert.Throws<FaultException<ValidationFault>>(() =>
                console.Server.CatalogUpdateNodeGroup(new NodeGroup { NodeGroupId = Guid.NewGuid(), Name = "Office" }));
        }

        [Fact]
        public void TheCatalogByGroupHoldsEachGroupWithItsNodes()
        {
            // The catalog pages' view model (which needs the WPF application) reads the groups, then
            // the nodes, through the console's client and hands them to the list by group.
            var client = _server.ConsoleClientLoggedIn();
            var group = NewGroup(client, "Lab");
            NewNode(client, "lab1", group.NodeGroupId);

            var list = new Velraren.Net.Console.Network.ViewModels.NetworkListViewModel();
            foreach (var nodeGroup in Groups(client))
            {
                list.AddGroup(nodeGroup);
            }
            list.RefreshNodes(Rows(client));

            Assert.Contains(list.NodeGroups, g => g.NodeGroupId == group.NodeGroupId);
            Assert.Equal("lab1", list.Nodes.Single(n => n.OwnerGroupId == group.NodeGroupId).Name);
        }

        [Fact]
        public void ANodeIsEditedFromTheCatalog()
        {
            // A row's Edit: the node dialog reads the node again and saves it as NodeDetailViewModel.Save does.
            var client = _server.ConsoleClientLoggedIn();
            var node = NewNode(client, "pc1", NodeGroup.RootNodeGroupId);
            var edited = NodeById(client, node.NodeId);
            edited.NodeDescription = "front desk";
            edited.StopTracking();
            edited.Cleanup();
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.CatalogUpdateNodeCompleted += h, () => client.CatalogUpdateNodeAsync(edited));

            Assert.Equal("front desk", NodeById(client, node.NodeId).NodeDescription);
        }

        [Fact]
        public void TheGridsSelectedNodesAreMovedToAGroupAndRemoved()
        {
            // The grid's rows, as MoveNodesToGroupCommand sends them to another group and
            // RemoveNodesCommand removes them.
            var client = _server.ConsoleClientLoggedIn();
            var group = NewGroup(client, "Moved");
            var names = new[] { "move1", "move2" };
            foreach (var name in names)
            {
                NewNode(client, name, NodeGroup.RootNodeGroupId);
            }
            Func<List<Node>> rows = () => Rows(client).Where(n => names.Contains(n.Name)).ToList();
            var selected = rows();
            foreach (var node in selected)
            {
                node.OwnerGroupId = group.NodeGroupId;
                node.StopTracking();
                node.Cleanup();
            }
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.UpdateNodesCompleted += h, () => client.UpdateNodesAsync(selected.ToObservableCollection()));

            selected = rows();
            Assert.Equal(new[] { "Moved", "Moved" }, selected.Select(n => n.NodeGroup.Name));
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.RemoveNodesCompleted += h, () => client.RemoveNodesAsync(selected.ToObservableCollection()));
            Assert.Empty(rows());
        }

        [Fact]
        public void ANodeAndAGroupAreDeletedFromTheCatalog()
        {
            // The Delete of a grid row and of a group of the catalog by group, once confirmed.
            var client = _server.ConsoleClientLoggedIn();
            var group = NewGroup(client, "Gone");
            var node = NewNode(client, "gone1", group.NodeGroupId);
            var row = Rows(client).Single(n => n.NodeId == node.NodeId);
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.CatalogDeleteNodeCompleted += h, () => client.CatalogDeleteNodeAsync(row));
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.CatalogDeleteNodeGroupCompleted += h,
                () => client.CatalogDeleteNodeGroupAsync(Groups(client).Single(g => g.NodeGroupId == group.NodeGroupId)));

            // A deleted node stays in the catalog, marked deleted.
            Assert.True(NodeById(client, node.NodeId).Deleted);
            Assert.DoesNotContain(Groups(client), g => g.NodeGroupId == group.NodeGroupId);
        }

        /// <summary>
        /// A new group and a new node, saved as the group and node dialogs save them; the catalog's
        /// groups and the grid's rows, as the catalog pages read them; the root group and a node,
        /// as the group and node dialogs read them again.
        /// </summary>
        private static NodeGroup NewGroup(ConsoleClient.ZalrivoConnectionPointServerClient client, string name)
        {
            var group = new NodeGroup { NodeGroupId = Guid.NewGuid(), Name = name };
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.CatalogUpdateNodeGroupCompleted += h, () => client.CatalogUpdateNodeGroupAsync(group));
            return group;
        }

        private static Node NewNode(ConsoleClient.ZalrivoConnectionPointServerClient client, string name, Guid groupId)
        {
            var node = new Node { Name = name, FullName = name + ".example.test", OwnerGroupId = groupId };
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.CatalogUpdateNodeCompleted += h, () => client.CatalogUpdateNodeAsync(node));
            return node;
        }

        private static IEnumerable<NodeGroup> Groups(ConsoleClient.ZalrivoConnectionPointServerClient client)
        {
            return Call<ConsoleClient.CatalogGetNodeGroupsCompletedEventArgs>(h => client.CatalogGetNodeGroupsCompleted += h, () => client.CatalogGetNodeGroupsAsync()).Result;
        }

        private static IEnumerable<Node> Rows(ConsoleClient.ZalrivoConnectionPointServerClient client)
        {
            return Call<ConsoleClient.CatalogGetNodesWithOperatingSystemAndGroupCompletedEventArgs>(h => client.CatalogGetNodesWithOperatingSystemAndGroupCompleted += h,
                () => client.CatalogGetNodesWithOperatingSystemAndGroupAsync()).Result;
        }

        private static NodeGroup RootGroup(ConsoleClient.ZalrivoConnectionPointServerClient client)
        {
            return Call<ConsoleClient.GetNodeGroupByIdCompletedEventArgs>(h => client.GetNodeGroupByIdCompleted += h,
                () => client.GetNodeGroupByIdAsync(NodeGroup.RootNodeGroupId)).Result;
        }

        private static Node NodeById(ConsoleClient.ZalrivoConnectionPointServerClient client, Guid nodeId)
        {
            return Call<ConsoleClient.GetNodeByIdCompletedEventArgs>(h => client.GetNodeByIdCompleted += h, () => client.GetNodeByIdAsync(nodeId)).Result;
        }

        [Fact]
        public void AGroupsMaintenanceNumbersAreChangedThroughTheConsole()
        {
            // The maintenance settings page reads and writes its numbers as the text of the group's
            // native properties, saved with the group.
            var client = _server.ConsoleClientLoggedIn();
            var group = RootGroup(client);
            var settings = new Velraren.Net.Console.Network.ViewModels.MaintenanceSettingsViewModel(group.NativeProperties);
            Assert.Equal(30, settings.DeleteLogsOlderThan);
            Assert.Equal(4096, settings.MaxLogSize);
            settings.MaxLogSize = 8192;
            Call<System.ComponentModel.AsyncCompletedEventArgs>(h => client.CatalogUpdateNodeGroupCompleted += h, () => client.CatalogUpdateNodeGroupAsync(group));

            Assert.Equal("8192", RootGroup(client).NativeProperties.Single(p => p.PropertyPath == "avastcfg://velraren5/Common/LogMaxSize").PropertyValue);
        }

        [Fact]
        public void AJobRunsAndItsSessionIsReadBack()
        {
            var console = _server.LoggedIn();
            console.Server.RunJob(VelrarenJobGuids.CleanUnusedDatabaseEntries);

            JobSession session = null;
            for (var i = 0; i < 60 && session == null; i++, Thread.Sleep(500))
            {
                session = console.Server.GetJobSessions(new PagingInfo(1, 20), true)
                    .FirstOrDefault(s => s.JobId == VelrarenJobGuids.CleanUnusedDatabaseEntries && s.EndTime != null);
            }
            Assert.NotNull(session);
            Assert.Equal(VelrarenJobGuids.CleanUnusedDatabaseEntries, session.Job.JobId);
            RemoteQueryResult result;
            Assert.Contains(console.Server.GetJobSessionsHistory(Query(new RemoteQueryable<JobSession>().OrderByDescending(s => s.EndTime)), out result),
                s => s.JobSessionId == session.JobSessionId);
        }

        [Fact]
        public void ANewJobKeepsItsTypesSettingsThroughTheConsole()
        {
            // The job dialog: a family's types, a new job with the chosen type's native properties
            // (JobDetailViewModel.OnCurrentTaskTypeChanged) and a schedule, the backup panel's view
            // model over them, saved and read back.
            var client = _server.ConsoleClientLoggedIn();
            var families = Call<ConsoleClient.SchedulerGetJobTypeFamiliesCompletedEventArgs>(h => client.SchedulerGetJobTypeFamiliesCompleted += h, () => client.SchedulerGetJobTypeFamiliesAsync()).Result;
            var type = families.SelectMany(f => Call<ConsoleClient.SchedulerGetJobTypesCompletedEventArgs>(h => client.SchedulerGetJobTypesCompleted += h, () => client.SchedulerGetJobTypesAsync(f)).Result)
                .Single(t => t.Id == Guid.Parse("d0434d59-4cbd-4e7a-90ed-a4db6710d75b"));
            var job = new Job { Name = "backup", TaskType = type };
            foreach (var property in type.NativeProperties)
            {
                job.NativeProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = property.PropertyPath, PropertyValue = property.PropertyValue });
            }
            job.ScheduleItems.Add(new ScheduleItem(DateTime.Today, new TimeSpan(1, 0, 0)));
            new Velraren.Net.Console.MaintainancePlugin.ViewModels.SystemBackupPluginViewModel(job.NativeProperties).BackupFileStrategy = Velraren.Zalrivo.MaintainancePlugin.Iface.BackupFileStrategy.Overwrite;
            Assert.True(Call<ConsoleClient.SchedulerSaveJobCompletedEventArgs>(h => client.SchedulerSaveJobCompleted += h, () => client.SchedulerSaveJobAsync(job)).Result);

            var saved = JobById(client, job.JobId);
            Assert.Equal(Velraren.Zalrivo.MaintainancePlugin.Iface.BackupFileStrategy.Overwrite,
                new Velraren.Net.Console.MaintainancePlugin.ViewModels.SystemBackupPluginViewModel(saved.NativeProperties).BackupFileStrategy);
        }

        [Fact]
        public void AListedJobsSettingIsSavedFromTheJobDialog()
        {
            // The job dialog over a listed job: the job read again, one setting changed through its
            // panel's view model, and the job sent as JobDetailViewModel.Save sends it: marked as
            // modified, though only its native properties changed.
            var client = _server.ConsoleClientLoggedIn();
            var job = JobById(client, VelrarenJobGuids.UnattendedInstallAll);
            var panel = new Velraren.Net.Console.MaintainancePlugin.ViewModels.UnattendedDeploymentPluginViewModel(job.NativeProperties);
            Assert.False(panel.ForceInstallOnExisting);
            panel.ForceInstallOnExisting = true;
            job.MarkAsModified();
            Assert.True(Call<ConsoleClient.SchedulerSaveJobCompletedEventArgs>(h => client.SchedulerSaveJobCompleted += h, () => client.SchedulerSaveJobAsync(job)).Result);

            Assert.True(new Velraren.Net.Console.MaintainancePlugin.ViewModels.UnattendedDeploymentPluginViewModel(JobById(client, job.JobId).NativeProperties).ForceInstallOnExisting);
        }

        /// <summary>
        /// A job, as the job dialog reads a listed job again.
        /// </summary>
        private static Job JobById(ConsoleClient.ZalrivoConnectionPointServerClient client, Guid jobId)
        {
            return Call<ConsoleClient.SchedulerGetJobByIdCompletedEventArgs>(h => client.SchedulerGetJobByIdCompleted += h, () => client.SchedulerGetJobByIdAsync(jobId)).Result;
        }

        [Fact]
        public void ReportsScanAndProviderResultsAnswer()
        {
            var console = _server.LoggedIn();
            RemoteQueryResult result;
            Assert.Empty(console.Server.GetScanResults(Query(new RemoteQueryable<ScanResult>().OrderByDescending(s => s.Time)), out result));
            Assert.Empty(console.Server.GetProviderResults(Query(new RemoteQueryable<ProviderResult>().OrderByDescending(p => p.TimeStamp)), out result));
            Assert.Equal(new[] { Granularity.TodayId, Granularity.WeekId, Granularity.MonthId, Granularity.YearId },
                console.Server.GetGranularities().Select(g => g.GranularityId).Intersect(new[] { Granularity.TodayId, Granularity.WeekId, Granularity.MonthId, Granularity.YearId }));
            Assert.Empty(console.Server.GetProviderStatuses(Granularity.TodayId, Shield.FileSystemShieldId));
            // A new database holds the one report definition; an unknown name answers no file.
            Assert.Equal("Summary", console.Server.GetReports().Single().Name);
            console.Server.GenerateReport("none", ReportFormat.Pdf, "en-US");
            Assert.True(console.Callback.ReportAnswered.WaitOne(TimeSpan.FromSeconds(30)));
        }

        [Fact]
        public void ASystemMessageIsMarkedRead()
        {
            var console = _server.LoggedIn();
            var message = console.Server.GetUnreadSystemMessages().First();
            console.Server.MarkSystemMessageAsRead(message);

            Assert.DoesNotContain(console.Server.GetUnreadSystemMessages(), m => m.MessageId == message.MessageId);
            Assert.True(console.Server.GetAllSystemMessages().Single(m => m.MessageId == message.MessageId).IsRead);
        }

        [Fact]
        public void SettingsTheLicenceTheLogoAndTheDashboard()
        {
            var console = _server.LoggedIn();
            // A saved setting takes effect: the debug logging of the Common settings.
            var log = LogManager.GetLogger(typeof(ConsoleTests));
            Velraren.Net.Util.Logger.LoggerSetup.ChangeSetup("Velraren.Net.Util.Logger.LoggerSetup.xml");
            Assert.False(log.IsDebugEnabled);
            var common = console.Server.AdminConfigurationGetClassData("Common");
            common["Enable debug logging"] = "True";
            console.Server.AdminSaveConfiguration("Common", common);
            for (var i = 0; i < 60 && !log.IsDebugEnabled; i++)
            {
                Thread.Sleep(500);
            }
            Assert.True(log.IsDebugEnabled);
            common["Enable debug logging"] = "False";
            console.Server.AdminSaveConfiguration("Common", common);

            var fault = Assert.Throws<FaultException<LicenseValidationFault>>(() => console.Server.UploadLicence(new byte[] { 1, 2, 3 }));
            Assert.Equal("The licence file's signature cannot be verified.", fault.Message);
            // Unlicensed, the server acts as the edition EP.
            Assert.Equal("EP", console.Server.GetWizardContext().ProductCode);
            Assert.NotEmpty(console.Server.GetShields());

            console.Server.UploadCustomLogo(new CustomLogo { DarkBackgroundImageContent = new byte[] { 1, 2, 3 }, LightBackgroundImageContent = new byte[] { 4, 5 } });
            Assert.Equal(new byte[] { 4, 5 }, console.Server.GetCurrentCustomLogo().LightBackgroundImageContent);

            console.Server.DashboardSubscribeSystemStatusChanged(true);
            Assert.True(console.Callback.StatusReceived.WaitOne(TimeSpan.FromSeconds(30)));
        }

        internal static RemoteQuery Query<T>(IQueryable<T> query)
        {
            return new RemoteQuery { PagingInfo = new PagingInfo(1, 20), EditableExpression = query.Expression.ToEditableExpression() };
        }

        /// <summary>
        /// A console connected to the server: the contract's channel and its callback.
        /// </summary>
        public class ConsoleChannel
        {
            public IZalrivoConnectionPointServer Server;
            public ConsoleCallback Callback;
        }

        /// <summary>
        /// The server as the install example installs it (the administrator's password "Secret1",
        /// the console on a free port) and as the program starts it; the product's folders point
        /// into a folder of the fixture's own.
        /// </summary>
        public sealed class InstalledServer : ProductFolder
        {
            private readonly ZalrivoService _service = new ZalrivoService();
            private readonly List<ICommunicationObject> _channels = new List<ICommunicationObject>();
            private readonly EndpointAddress _address;
            private ConsoleChannel _loggedIn;
            private ConsoleClient.ZalrivoConnectionPointServerClient _consoleClient;

            public InstalledServer()
            {
                var consolePort = ServiceTests.FreePort();
                Directory.CreateDirectory(ProgramData + @"Reports\");
                File.WriteAllLines(Path.Combine(ProgramData, "Velraren.Zalrivo.Service.exe.install"), new[]
                {
                    "ServiceUserAccount=" + Environment.UserName, "AdminPassword=" + ServiceTests.Hash("Secret1"), "ServerPort=" + consolePort,
                    "AdministratorEmail=admin@example.test", "SkipMirrorDownload=True", "SkipNetworkDiscovery=True"
                });
                new ZalrivoServiceInstaller { Context = new InstallContext(null, new string[0]) }.Install(new Hashtable());

                Settings = ZalrivoService.ReadSettings();
                var database = new DatabaseFactory(File.OpenRead(SettingsFile)).ConnectDatabase();
                var messaging = database.ConfigurationDatabase.LoadConfiguration<Velraren.Messaging.ZalrivoServerMessagingConfiguration>();
                messaging.PrimaryServerPort = ServiceTests.FreePort();
                database.ConfigurationDatabase.SaveConfiguration(messaging);
                var configuration = database.ConfigurationDatabase.LoadConfiguration<ZalrivoServerConfiguration>();
                database.Close();

                ServiceTests.Start(_service, Settings);
                _address = new EndpointAddress(string.Format("net.tcp://{0}:{1}/{2}",
                    Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName, consolePort, configuration.ServerPath));
            }

            public IniStreamData Settings { get; private set; }

            /// <summary>
            /// A new console session, not logged in.
            /// </summary>
            public ConsoleChannel Connect()
            {
                var callback = new ConsoleCallback();
                var factory = new DuplexChannelFactory<IZalrivoConnectionPointServer>(new InstanceContext(callback),
                    new NetTcpBinding(SecurityMode.None), _address);
                _channels.Add(factory);
                var server = factory.CreateChannel();
                // Mono's WCF leaves a transaction of its own as the thread's ambient one when it
                // opens a channel; the server's database work later on this thread must not join it.
                System.Transactions.Transaction.Current = null;
                return new ConsoleChannel { Server = server, Callback = callback };
            }

            /// <summary>
            /// The administrator's session, logged in once and kept, as the console's client is:
            /// Mono's listener takes at most ten sessions.
            /// </summary>
            public ConsoleChannel LoggedIn()
            {
                if (_loggedIn == null)
                {
                    _loggedIn = Connect();
                    Assert.True(_loggedIn.Server.Login("admin", ServiceTests.Hash("Secret1")).Success);
                }
                return _loggedIn;
            }

            /// <summary>
            /// The console's client, logged in, that the tests share and leave open until the server
            /// stops: Mono's listener can drop a connection that arrives while it is still closing an
            /// aborted one, and it serves ten sessions at most.
            /// </summary>
            public ConsoleClient.ZalrivoConnectionPointServerClient ConsoleClientLoggedIn()
            {
                if (_consoleClient == null)
                {
                    var client = new ConsoleClient.ZalrivoConnectionPointServerClient(new NetTcpBinding(SecurityMode.None), _address);
                    client.Open();
                    // Mono's WCF leaves its own transaction as the ambient one of the thread that opens.
                    System.Transactions.Transaction.Current = null;
                    _channels.Add(client);
                    Assert.True(Call<ConsoleClient.LoginCompletedEventArgs>(h => client.LoginCompleted += h, () => client.LoginAsync("admin", ServiceTests.Hash("Secret1"))).Result.Success);
                    _consoleClient = client;
                }
                return _consoleClient;
            }

            public override void Dispose()
            {
                _service.StopServer(new SafeScmNotify());
                _channels.ForEach(c => c.Abort());
                base.Dispose();
            }
        }

        /// <summary>
        /// The console's side of the duplex contract: it notes what the server sends.
        /// </summary>
        public class ConsoleCallback : IZalrivoManagementConsole
        {
            public readonly ManualResetEvent StatusReceived = new ManualResetEvent(false);
            public readonly ManualResetEvent ReportAnswered = new ManualResetEvent(false);
            public readonly ManualResetEvent ShutdownReceived = new ManualResetEvent(false);
            public bool IsLogged { get; set; }
            public void DashboardSystemStatusChanged(SystemStatusDataItem[] updatedStatus) { StatusReceived.Set(); }
            public void VpsVersionsUpdate(VpsVersionDataItem[] updatedVersions) { }
            public void SchedulerJobChanged(Job updatedJob, JobChangeType changeType) { }
            public void GenerateReportResponse(ReportFile reportFile) { ReportAnswered.Set(); }
            public void ServerShutdown(ShutdownReason shutdownReason) { ShutdownReceived.Set(); }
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
