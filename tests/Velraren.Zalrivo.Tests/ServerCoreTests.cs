/*
 * Runs server-core pieces against a Compact database that the Database property creates on first
 * use in a per-instance temporary folder, which Dispose closes and removes. The tests cover the
 * per-node message queue, age-based expiry, provider status aggregation, node status notifications
 * delivered to a recorded console, load-level choices, mail composition and refused licence files.
 * Seed, EngineReply and AddNode build the stored rows and parsed engine messages the tests need.
 * ReceiveMail stands in for an SMTP server, and Recorder stands in for the management console.
 * Each helper class replaces a collaborator that is not under test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using Velraren.Messaging;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.ComputerCatalog.Iface;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Service.Core.Mail;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Xunit;
using Path = System.IO.Path;

namespace Velraren.Zalrivo.Tests
{
    public class ServerCoreTests : IDisposable
    {
        /// <summary>
        /// EngineReply encodes with this provider and Factory decodes with it, so both sides of
        /// each frame use the same checksum.
        /// </summary>
        private static readonly IChecksumProvider Crc = ChecksumProviderFactory.Create("CRC32");
        /// <summary>
        /// A fresh GUID per instance keeps the database and licence file of concurrent or earlier
        /// tests apart.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "zalrivo-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Stays null until the Database property is first read, so a test that never reads it
        /// never creates a database.
        /// </summary>
        private IZalrivoDatabase _database;

        /// <summary>
        /// The database is disposed before the folder is deleted, which releases its files first;
        /// the recursive delete also removes the licence file.
        /// </summary>
        public void Dispose()
        {
            if (_database != null)
            {
                _database.Dispose();
            }
            // The folder may never have been created if the test did not touch the database or the
            // licence file.
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void QueuedMessagesComeBackOldestFirstAndLeaveWhenConfirmed()
        {
            var now = DateTime.UtcNow;
            var node = Guid.NewGuid();
            var started = new ZalrivoOperationContext();
            // Only this message carries the started context's CorrelationId, so the confirmation
            // built from started later matches it alone.
            Seed(node, "StartScanMessage", now.AddMinutes(-50), now.AddMinutes(-50), started.CorrelationId);
            Seed(node, "StopScanMessage", now.AddMinutes(-30), now.AddMinutes(-30));
            Seed(node, "PauseScanMessage", now.AddMinutes(-90), now.AddMinutes(-90));
            // Resent lately, so it waits for the next round although it was first sent long ago.
            Seed(node, "ProviderStartMessage", now.AddMinutes(-120), now.AddMinutes(-5));
            // This message belongs to another node, so it must not appear in the queue returned by
            // ForNode(node).
            Seed(Guid.NewGuid(), "ProviderStopMessage", now.AddMinutes(-100), now.AddMinutes(-100));
            var queue = new MessageQueueManager(Database.MessageQueueDatabase, Database.ComputerCatalogDatabase).ForNode(node);

            // Ordered by first send: -120, -90, -50 and -30 minutes give ProviderStart, Pause,
            // Start and Stop, regardless of the five-minute-old resend.
            Assert.Equal(new[] { "ProviderStartMessage", "PauseScanMessage", "StartScanMessage", "StopScanMessage" }, queue.GetMessages().Select(m => m.MessageName));
            // The 40-minute filter applies to the last send. Pause (-90) and Start (-50) pass,
            // Stop (-30) and ProviderStart (-5) do not, and the order still follows first send.
            Assert.Equal(new[] { "PauseScanMessage", "StartScanMessage" }, queue.GetMessagesSentBefore(TimeSpan.FromMinutes(40)).Select(m => m.MessageName));

            // The engine's start confirmation reuses the started context, so the StartScanMessage
            // with that CorrelationId leaves the queue.
            queue.Confirmed(EngineReply(e => e.ScanStartConfirmation(started, Guid.NewGuid())));

            Assert.Equal(new[] { "ProviderStartMessage", "PauseScanMessage", "StopScanMessage" }, queue.GetMessages().Select(m => m.MessageName));

            // A message built the same way but with a new context is stored instead, raising the
            // count from three to four.
            queue.Insert(EngineReply(e => e.ScanStartConfirmation(new ZalrivoOperationContext(), Guid.NewGuid())), false);
            Assert.Equal(4, queue.GetMessages().Count());
        }

        [Fact]
        public void ExpiredMessagesAreDeletedForTheirNodeOrForEveryNode()
        {
            var now = DateTime.UtcNow;
            // The manager spans every node; ForNode gives views limited to one node's messages.
            var manager = new MessageQueueManager(Database.MessageQueueDatabase, Database.ComputerCatalogDatabase);
            var first = manager.ForNode(Guid.NewGuid());
            var second = manager.ForNode(Guid.NewGuid());
            foreach (var queue in new[] { first, second })
            {
                // Age counts from the first send, not from the last resend.
                Seed(queue.NodeId, "StartScanMessage", now.AddDays(-10), now.AddMinutes(-1));
                // One day old stays within the seven-day limit in both deletion passes.
                Seed(queue.NodeId, "StopScanMessage", now.AddDays(-1), now.AddDays(-1));
            }

            using (var tx = Database.MessageQueueDatabase.OpenTransaction())
            {
                // The node-scoped deletion runs in a committed transaction and touches only the
                // first node, so the second keeps both messages.
                first.DeleteOldMessages(TimeSpan.FromDays(7), tx);
                tx.Commit();
            }

            Assert.Equal(new[] { "StopScanMessage" }, first.GetMessages().Select(m => m.MessageName));
            Assert.Equal(2, second.GetMessages().Count());

            // Eight days old and added only after the first pass, so only the manager-wide pass
            // can remove it.
            Seed(first.NodeId, "PauseScanMessage", now.AddDays(-8), now.AddDays(-8));
            using (var tx = Database.MessageQueueDatabase.OpenTransaction())
            {
                // Every node is purged: first loses Pause (8 days) and second loses Start (10 days
                // since first send), leaving one Stop each, two in total.
                manager.DeleteOldMessages(TimeSpan.FromDays(7), tx);
                tx.Commit();
            }

            Assert.Equal(new[] { "StopScanMessage" }, first.GetMessages().Select(m => m.MessageName));
            Assert.Equal(new[] { "StopScanMessage" }, second.GetMessages().Select(m => m.MessageName));
            Assert.Equal(2, manager.GetTotalMessageCount());
        }

        [Fact]
        public void ProviderStatusAggregationKeepsTheLatestStatusOfEachNode()
        {
            var group = new NodeGroup("Office");
            Database.ComputerCatalogDatabase.MergeNodeGroup(group);
            var now = DateTime.UtcNow;
            var first = AddNode(Database.ComputerCatalogDatabase, group, "First", now);
            var second = AddNode(Database.ComputerCatalogDatabase, group, "Second", now);
            // Rounds now down to a whole five-minute multiple of ticks, e.g. 10:07:30 becomes
            // 10:05:00. All three timestamps therefore fall before the slot that contains now.
            var boundary = new DateTime(now.Ticks - now.Ticks % TimeSpan.FromMinutes(5).Ticks);
            Guid older = Guid.NewGuid(), latest = Guid.NewGuid(), only = Guid.NewGuid();
            using (var context = new ZalrivoEntities(Database.EntityConnectionString))
            {
                var shield = new Shield { ShieldID = Guid.NewGuid(), ShieldName = "Shield", VelrarenName = "Shield" };
                context.Shields.AddObject(shield);
                // Each tuple is status id, node and minute offset: First gets statuses at -10 and
                // -5, Second one at -15.
                foreach (var status in new[] { Tuple.Create(older, first, -10), Tuple.Create(latest, first, -5), Tuple.Create(only, second, -15) })
                {
                    context.ProviderStatus.AddObject(new ProviderStatus
                    {
                        StatusId = status.Item1, GranularityId = Granularity.TodayId, ShieldId = shield.ShieldID, NodeId = status.Item2.NodeId,
                        TimeStamp = boundary.AddMinutes(status.Item3), Scanned = 2, Infected = 1
                    });
                }
                context.SaveChanges();
            }
            // The monitor type is not public, so it is loaded by name; throwOnError makes a
            // missing type fail the test at once.
            var monitor = typeof(ServerCore).Assembly.GetType("Velraren.Zalrivo.Service.Core.ProviderStatusAggregate.ProviderStatusAggregateMonitor", true);

            // The constructor arguments are passed positionally, and the non-public
            // AggregateStatuses is called directly on the new instance.
            monitor.GetMethod("AggregateStatuses", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Activator.CreateInstance(monitor, Granularity.TodayId, Database, new object()), null);

            using (var context = new ZalrivoEntities(Database.EntityConnectionString))
            {
                // Rows without a NodeId are left out, and ordering by time puts Second's -15 row
                // before First's -5 row; First's -10 row must be gone.
                var kept = context.ProviderStatus.Where(s => s.NodeId != null).OrderBy(s => s.TimeStamp).ToList();
                Assert.Equal(new[] { only, latest }, kept.Select(s => s.StatusId));
                Assert.All(kept, s => Assert.True(s.aggregated));
            }
        }

        [Fact]
        public void NodeStatusChangesReachTheLoggedInConsoleThatSubscribed()
        {
            var catalogDatabase = Database.ComputerCatalogDatabase;
            var group = new NodeGroup("Office");
            catalogDatabase.MergeNodeGroup(group);
            var now = DateTime.UtcNow;
            // Changed and Steady were seen just now, while Silent was last seen an hour ago and
            // gets no status update.
            var changed = AddNode(catalogDatabase, group, "Changed", now);
            AddNode(catalogDatabase, group, "Silent", now.AddHours(-1));
            var steady = AddNode(catalogDatabase, group, "Steady", now);
            var catalog = new CachingComputerCatalog(Database, 300);
            var console = new Recorder<IZalrivoManagementConsole>();
            // The proxy delivers catalog events to the recorded console through CatalogChannels.
            var proxy = new ClientProxyQueue("console", console.Instance, new CatalogChannels(catalog));
            try
            {
                // Subscribing before IsLogged is set throws SecurityException; after it is set,
                // the same call succeeds.
                Assert.Throws<SecurityException>(() => proxy.Subscribe("CatalogNodesChanged"));
                proxy.IsLogged = true;
                proxy.Subscribe("CatalogNodesChanged");

                catalog.UpdateMainStatus(changed.NodeId, (int)NodeStatusEnum.NodeRed, new VelrarenVpsVersion(1), new VelrarenProgramVersion(1), now);
                // Steady is set to the Green it already has, so this first Evaluate reports only
                // Changed and Silent.
                catalog.UpdateMainStatus(steady.NodeId, (int)NodeStatusEnum.NodeGreen, new VelrarenVpsVersion(1), new VelrarenProgramVersion(1), now);
                catalog.Evaluate();

                // The two calls may arrive in either order, so they are sorted before comparing.
                var handedOn = new[] { console.Next(), console.Next() }.Select(Reported).OrderBy(x => x).ToArray();
                Assert.Equal(new[] { "Changed NodeRed", "Silent Invisible" }, handedOn);

                // Nothing new is reported again; the next call is for the next change.
                catalog.Evaluate();
                // Only Steady moves, to Amber. If the previous Evaluate had re-reported anything,
                // Next would return that call and the assert would fail.
                catalog.UpdateMainStatus(steady.NodeId, (int)NodeStatusEnum.NodeAmber, new VelrarenVpsVersion(1), new VelrarenProgramVersion(1), now);
                catalog.Evaluate();
                Assert.Equal("Steady NodeAmber", Reported(console.Next()));
            }
            finally
            {
                // Stopping in finally shuts the proxy queue down even when an assertion throws.
                proxy.Stop();
            }
        }

        /// <summary>
        /// From no level, 21 engines give 0 and 22 give 1. From 2, 105 keeps 2 and 106 gives 3.
        /// From 3, 95 keeps 3, 94 gives 2 and 10 drops straight to 0. From 0, 600 jumps to 5.
        /// </summary>
        [Theory]
        [InlineData(null, 21, 0)]
        [InlineData(null, 22, 1)]
        [InlineData(2, 105, 2)]
        [InlineData(2, 106, 3)]
        [InlineData(0, 600, 5)]
        [InlineData(3, 95, 3)]
        [InlineData(3, 94, 2)]
        [InlineData(3, 10, 0)]
        [InlineData(6, 5000, 6)]
        public void LoadLevelChangesOnlyOutsideTheToleranceAndMaySkipLevels(int? previousLevel, int engines, int expectedLevel)
        {
            // A missing previous level is passed as null; otherwise the level is wrapped with null
            // parameters.
            var previous = previousLevel.HasValue ? new PerformanceLoad(previousLevel.Value, null) : null;

            var load = new DefaultBalancingStrategy().Evaluate(engines, previous);

            Assert.Equal(expectedLevel, load.Load);
            // Assert.Equal compares sequences in order, so every result must carry all
            // load-balancing tokens in that order.
            Assert.Equal(VelrarenIniTokens.LoadBalancing.All, load.Parameters.Select(p => p.PropertyPath));
        }

        [Fact]
        public void MailIsComposedFromResourceTemplatesAndSentToTheRecipient()
        {
            var emails = new EmailsConfiguration { FromEmailAddress = "server@example.com", FromName = "Zalrivo server", SmtpHost = "127.0.0.1" };

            // ReceiveMail picks the port and passes it in, so SmtpPort is set just before sending.
            var received = ReceiveMail(port =>
            {
                emails.SmtpPort = port;
                // The subject and the first format argument are @-prefixed resource keys. The
                // asserts expect each as the key without its @, giving the body "L0851: 42".
                Mailer.Send(emails, "admin@example.com", "@L1014", "{0}: {1}", "@L0851", 42);
            });

            Assert.Contains("MAIL FROM:<server@example.com>", received);
            Assert.Contains("From: \"Zalrivo server\" <server@example.com>", received);
            Assert.Contains("RCPT TO:<admin@example.com>", received);
            Assert.Contains("Subject: L1014", received);
            // The body reaches the wire base64-encoded UTF-8, so the expected text is encoded the
            // same way before searching.
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("L0851: 42")), received);

            // Without a recipient the message goes to the sender's own address.
            var composed = new SystemMailFactory().CreateMailComposer(emails, typeof(Strings))
                .Compose(null, null, null, null, "@L1014", "{0}", "@L0851");
            // With a null recipient the single To address is the configured sender, and Sender
            // equals From.
            Assert.Equal("server@example.com", composed.To.Single().Address);
            Assert.Equal(composed.From, composed.Sender);
            Assert.Equal("Zalrivo server", composed.From.DisplayName);
            Assert.Equal(new[] { "L1014", "L0851" }, new[] { composed.Subject, composed.Body });
        }

        [Theory]
        [InlineData(null, SubscriptionStatus.WaitingForTrial, "@L0978")]
        [InlineData("not a licence", SubscriptionStatus.Undefined, "@L1138")]
        public void RefusedLicenceFileIsReportedAndGivesNoActiveLicence(string content, SubscriptionStatus status, string reportText)
        {
            var file = Path.Combine(_folder, "licence.lic");
            // The folder may not exist yet because the Database property has not been read at this
            // point.
            Directory.CreateDirectory(_folder);
            if (content != null)
            {
                File.WriteAllText(file, content);
            }
            var messages = new SystemMessageManager(Database.Events, new SystemManagerConfiguration { ResourceType = typeof(Strings) });
            var issuer = new LicenceIssuer(new FileLicenceProvider(file, messages));

            Assert.False(issuer.LicenceProvider.IsActive);
            Assert.Equal(status, issuer.SubscriptionStatus);
            Assert.Equal(status, issuer.GetLicenseInfo().SubscriptionStatus);
            // With no valid licence, claiming one for any computer fails.
            Assert.False(issuer.ClaimLicence(new FullNameComputerIdentity("pc1.example.test")));
            Assert.Throws<LicenseValidationException>(() => issuer.LicenceProvider.Validate());
            Assert.Throws<LicenseValidationException>(() => issuer.LicenceProvider.Validate());

            // Repeated refusals update one unread report.
            var report = Assert.Single(messages.RetrieveUnreadMessages(TimeSpan.FromDays(1)));
            // The report stores the resource key itself, @-prefix included, as its text.
            Assert.Equal(reportText, report.MessageText);
            Assert.Equal(SystemMessageLevel.Error, (SystemMessageLevel)report.MessageLevel);
        }

        /// <summary>
        /// Created on first read from a connection string for _folder, then reused until Dispose
        /// closes it.
        /// </summary>
        private IZalrivoDatabase Database
        {
            get
            {
                if (_database == null)
                {
                    _database = CompactDatabaseTests.NewDatabase(CompactDatabaseTests.ConnectionString(_folder));
                }
                return _database;
            }
        }

        /// <summary>
        /// Stores a queued message with the given send times through the message-queue database.
        /// </summary>
        private void Seed(Guid node, string name, DateTime firstSent, DateTime lastSent, Guid correlationId = default(Guid))
        {
            // One random 16-byte array fills the body, hash and raw fields; the tests only read
            // names and times.
            var body = Guid.NewGuid().ToByteArray();
            Database.MessageQueueDatabase.MergeMessage(new QueuedMessage
            {
                MessageId = Guid.NewGuid(), MessageName = name, NodeId = node, CorrelationId = correlationId, RequiresConfirmation = true,
                FirstSendAttempt = firstSent, LastSendAttempt = lastSent, BodyData = body, BodyDataHash = body, RawData = body
            });
        }

        /// <summary>
        /// The action calls the client stub, which encodes one frame into SendBuffer; Factory
        /// parses it back. Single throws if the action sent no frame or more than one.
        /// </summary>
        private static Message EngineReply(Action<IContextZalrivoEngineConnectionPoint> send)
        {
            var sent = new SendBuffer();
            send(new ClientForIZalrivoEngineConnectionPoint(sent, Crc));
            return Factory().BuildMessage(sent.Frames.Single());
        }

        private static MessageFactory Factory()
        {
            var factory = new MessageFactory(Crc);
            // Both helpers are registered so the factory can parse messages of either engine
            // interface.
            factory.RegisterMessages(new IZalrivoEngineConnectionPointMessageFactoryHelper());
            factory.RegisterMessages(new IZalrivoEngineMessageFactoryHelper());
            return factory;
        }

        private static Node AddNode(IComputerCatalogDatabase catalog, NodeGroup group, string name, DateTime lastSeen)
        {
            // Each node starts Green, so a later Green update is no change and only other statuses
            // get reported.
            var node = new Node(name, name + ".example.local") { OwnerGroupId = group.NodeGroupId, LastSeen = lastSeen, NodeStatus = (int)NodeStatusEnum.NodeGreen };
            catalog.AddNode(node);
            return node;
        }

        /// <summary>
        /// Checks that the call is CatalogNodesChanged for a synchronization status change of
        /// exactly one node, and returns its name and status, e.g. "Changed NodeRed".
        /// </summary>
        private static string Reported(IMethodCallMessage call)
        {
            Assert.Equal("CatalogNodesChanged", call.MethodName);
            Assert.Equal(ComputerCatalogChange.NodeSynchronizationStatusChanged, call.Args[1]);
            var node = Assert.Single((Node[])call.Args[0]);
            return node.Name + " " + node.NodeStatusEnum;
        }

        /// <summary>Serves one SMTP session on loopback and returns the commands and data it received.</summary>
        private static string ReceiveMail(Action<int> send)
        {
            // Port 0 makes the OS pick a free port, which is read back from LocalEndpoint before
            // sending.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The session runs on another thread so that send can block on the client side
                // while the server answers.
                var session = Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        // A ten-second read timeout makes a stalled client end the session with an
                        // exception instead of hanging the test.
                        stream.ReadTimeout = 10000;
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                        var received = new StringBuilder();
                        // An SMTP client waits for the 220 greeting before its first command.
                        writer.WriteLine("220 localhost");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            received.AppendLine(line);
                            // After DATA the reply is 354, then message lines are kept up to the
                            // lone "." line. That line then falls through to the 250 reply that
                            // accepts the message.
                            if (line.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 Go ahead");
                                while ((line = reader.ReadLine()) != null && line != ".")
                                {
                                    received.AppendLine(line);
                                }
                            }
                            // QUIT gets 221 and ends the loop, so the session returns what it
                            // collected.
                            if (line.StartsWith("QUIT"))
                            {
                                writer.WriteLine("221 Bye");
                                break;
                            }
                            // Every other command, including the end of the data, is answered with
                            // 250.
                            writer.WriteLine("250 OK");
                        }
                        return received.ToString();
                    }
                });
                send(((IPEndPoint)listener.LocalEndpoint).Port);
                // Waits up to ten seconds; Result rethrows any session failure wrapped in an
                // AggregateException.
                Assert.True(session.Wait(10000));
                return session.Result;
            }
            finally
            {
                // Stopping the listener in finally frees the port even when the wait or the send
                // fails.
                listener.Stop();
            }
        }

        /// <summary>
        /// Keeps each encoded frame, in order, instead of sending it anywhere.
        /// </summary>
        private class SendBuffer : ISendBuffer
        {
            public readonly List<byte[]> Frames = new List<byte[]>();

            public void Enqueue(byte[] buffer)
            {
                Frames.Add(buffer);
            }
        }

        /// <summary>The server core's part for the catalog topic: it passes the catalog's node events on to the subscribed channels.</summary>
        private class CatalogChannels : IZalrivoSubscriptionChannelManager
        {
            public CatalogChannels(ICachingComputerCatalog catalog)
            {
                // Re-raises the catalog's node event with this object as sender; the
                // empty-delegate initial values mean raising it never meets a null handler.
                catalog.ComputerCatalogNodeChanged += (s, e) => ComputerCatalogNodeChanged(this, e);
            }

            public event JobChangeDelegate TaskChanged = delegate { };
            public event EventHandler<ComputerCatalogNodeChangedArgs> ComputerCatalogNodeChanged = delegate { };
            public event EventHandler<ComputerCatalogNodeGroupChangedEventArgs> ComputerCatalogNodeGroupChanged = delegate { };
            public event EventHandler<ComputerCatalogMultipleNodesChangedArgs> ComputerCatalogMultipleNodesChanged = delegate { };
            public event EventHandler<SystemMessageEventArgs> SystemMessageSent = delegate { };
            public event EventHandler<NodeLoginRequestsEventArgs> NodeLoginRequestsChanged = delegate { };

            /// <summary>
            /// Subscription requests go straight to the channel given, which is all the catalog
            /// topic needs here.
            /// </summary>
            public void AddOperationSubscription(string request, IZalrivoSubscribeChannel channel)
            {
                channel.Subscribe(request);
            }

            public void RemoveOperationSubscription(string request, IZalrivoSubscribeChannel channel)
            {
                channel.Unsubscribe(request);
            }
        }

        /// <summary>Records the calls made on an interface, from any thread, and answers with default values.</summary>
        private class Recorder<T> : RealProxy
        {
            /// <summary>
            /// A blocking collection lets Next wait for calls made on the proxy queue's own
            /// threads.
            /// </summary>
            private readonly BlockingCollection<IMethodCallMessage> _calls = new BlockingCollection<IMethodCallMessage>();

            public Recorder() : base(typeof(T))
            {
            }

            public T Instance
            {
                get { return (T)GetTransparentProxy(); }
            }

            public IMethodCallMessage Next()
            {
                IMethodCallMessage call;
                // Waits up to ten seconds for the next call and fails the test with a message if
                // none comes.
                Assert.True(_calls.TryTake(out call, 10000), "No call arrived.");
                return call;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                _calls.Add(call);
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                // Value return types get their default instance, e.g. 0 or false; void and
                // reference types get null.
                var result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                // The reply has no out arguments and keeps the call's logical call context.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
