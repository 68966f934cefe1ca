/*
 * Drives an installed, running server through its console channel, as an operator would. Most
 * tests save a job whose properties are copied from a task type's defaults, start it with RunJob,
 * and then poll the job sessions until a new session carries a result status. Tests that expect
 * mail first point the server's e-mail settings at a local listener that accepts one message, and
 * they stop the listener once the job has ended. One server instance is shared by all the tests of
 * the class, so jobs and settings saved by one test stay visible to the others. The engine-login
 * test talks to the server's primary port directly, using the messaging layer's framing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Velraren.Messaging;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Queries;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Core;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using Xunit;
using Path = System.IO.Path;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>
    /// The installed jobs and jobs saved with their task type's defaults, each family run by the
    /// running server's scheduler as the console's RunJob starts it.
    /// </summary>
    [Collection(MaintenanceTests.ProductPathsCollection)]
    public class JobTests : IClassFixture<ConsoleTests.InstalledServer>
    {
        /// <summary>
        /// Shared by every test in this class; each test takes its own logged-in console from it.
        /// </summary>
        private readonly ConsoleTests.InstalledServer _server;

        public JobTests(ConsoleTests.InstalledServer server)
        {
            _server = server;
        }

        [Fact]
        public void ASizeCheckWithItsTypesDefaultsWarnsInTheConsoleAndMailsItsRecipients()
        {
            var console = _server.LoggedIn();
            // Port 0 lets the system pick a free port, which MailSink then reads back and saves
            // into the server's settings.
            var smtp = new TcpListener(IPAddress.Loopback, 0);
            // MailSink must run before the job is saved and run, so the job reads the new SMTP
            // settings when it sends.
            var received = MailSink(console, smtp);

            var job = NewJob(console, Guid.Parse("d9040c40-d095-4c28-b586-185724391dff"), j =>
            {
                // A warning percentage of zero makes the check warn whatever the database's size.
                // Single throws unless exactly one default property path ends with the given name.
                j.NativeProperties.Single(p => p.PropertyPath.EndsWith("/WarningPercent")).PropertyValue = "0";
                j.NativeProperties.Single(p => p.PropertyPath.EndsWith("/Recipients")).PropertyValue = "dba@example.test";
            });
            var session = Run(console, job.JobId);
            // Run returns only after the session has a result, so the mail has been sent by now;
            // the received task is then read through Result.
            smtp.Stop();

            Assert.Equal((int)TaskResultStatus.SUCCESS, session.JobResultStatusInt);
            Assert.Contains("RCPT TO:<dba@example.test>", received.Result);
            Assert.Contains("Subject: Database size", received.Result);
            // The console warning is a system message whose source is the size task.
            Assert.Contains(console.Server.GetUnreadSystemMessages(), m => m.Source == "DatabaseSizeTask");
        }

        [Fact]
        public void BackupLogCleanerAndReportJobsRunToSuccess()
        {
            var console = _server.LoggedIn();
            // Any file at the licence's place is backed up; the server does not accept it.
            File.WriteAllText(Path.Combine(_server.ProgramData, "license.avastlic"), "licence");
            var backup = NewJob(console, Guid.Parse("d0434d59-4cbd-4e7a-90ed-a4db6710d75b"));
            Assert.Equal((int)TaskResultStatus.SUCCESS, Run(console, backup.JobId).JobResultStatusInt);
            // Installed jobs are started by their own ids, with no NewJob step.
            Assert.Equal((int)TaskResultStatus.SUCCESS, Run(console, VelrarenJobGuids.RemoveUnusedLogs).JobResultStatusInt);
            var reports = NewJob(console, Guid.Parse("ee9d94ad-0576-4c0a-952a-166facae0094"));
            Assert.Equal((int)TaskResultStatus.SUCCESS, Run(console, reports.JobId).JobResultStatusInt);
        }

        [Fact]
        public void AReportJobMakesItsReportAndMailsItToItsRecipient()
        {
            var console = _server.LoggedIn();
            var smtp = new TcpListener(IPAddress.Loopback, 0);
            var received = MailSink(console, smtp);

            var job = NewJob(console, Guid.Parse("ee9d94ad-0576-4c0a-952a-166facae0094"), j =>
            {
                j.NativeProperties.Single(p => p.PropertyPath.EndsWith("/ReportName")).PropertyValue = "Summary";
                j.NativeProperties.Single(p => p.PropertyPath.EndsWith("/ReportFormat")).PropertyValue = ((int)ReportFormat.Html).ToString();
                j.NativeProperties.Single(p => p.PropertyPath.EndsWith("/EmailsExpression")).PropertyValue = "boss@example.test";
            });
            var session = Run(console, job.JobId);
            smtp.Stop();

            Assert.Equal((int)TaskResultStatus.SUCCESS, session.JobResultStatusInt);
            // Published in the reports archive, as the job's defaults ask.
            var file = console.Server.GetReportFiles().Single(f => f.Report.Name == "Summary");
            // The archived report must exist on disk at its path under the Reports folder of the
            // server's program data.
            Assert.True(File.Exists(Path.Combine(_server.ProgramData + @"Reports\", file.FilePath)));
            Assert.Contains("RCPT TO:<boss@example.test>", received.Result);
            // The mail carries the report as an attachment named after the archived file's path.
            Assert.Contains("filename=" + file.FilePath, received.Result);
        }

        [Fact]
        public void ABackupSavedFromTheTypeThatTheJobDialogListsRunsWithItsSettings()
        {
            var console = _server.LoggedIn();
            File.WriteAllText(Path.Combine(_server.ProgramData, "license.avastlic"), "licence");
            // The job dialog's types: those of each family, as SchedulerGetJobTypes answers them.
            var type = console.Server.SchedulerGetJobTypeFamilies().SelectMany(console.Server.SchedulerGetJobTypes)
                .Single(t => t.Id == Guid.Parse("d0434d59-4cbd-4e7a-90ed-a4db6710d75b"));
            // This overload takes the listed type as it is, instead of fetching it again by id.
            var backup = NewJob(console, type);
            Assert.Equal((int)TaskResultStatus.SUCCESS, Run(console, backup.JobId).JobResultStatusInt);
        }

        [Fact]
        public void DiscoveryUpdateAndDeploymentJobsEndWithTheirHostsErrorAndTheServerGoesOn()
        {
            var console = _server.LoggedIn();
            foreach (var job in new[] { VelrarenJobGuids.NetworkDiscovery, VelrarenJobGuids.MirrorDownload, VelrarenJobGuids.SystemVpsCheck, VelrarenJobGuids.UnattendedInstallAll })
            {
                // Each of these jobs must end in FAIL rather than hang, and afterwards the server
                // must still answer a console call.
                Assert.Equal((int)TaskResultStatus.FAIL, Run(console, job).JobResultStatusInt);
            }
            Assert.NotEmpty(console.Server.GetUsers());
        }

        [Fact]
        public void SystemJobsCheckTheLicenceAndTheLogins()
        {
            var console = _server.LoggedIn();
            foreach (var job in new[] { VelrarenJobGuids.LicenceCheck, VelrarenJobGuids.NodeLoginsCheck })
            {
                Assert.Equal((int)TaskResultStatus.SUCCESS, Run(console, job).JobResultStatusInt);
            }
        }

        [Fact]
        public void AScanWaitsForItsComputersUntilItIsStopped()
        {
            var console = _server.LoggedIn();
            // Ids of sessions that already exist, so that the new run's session can be told apart.
            var before = Sessions(console, VelrarenJobGuids.QuickScan).Select(s => s.JobSessionId).ToList();
            console.Server.RunJob(VelrarenJobGuids.QuickScan);
            JobSession running = null;
            // Polls up to 60 times, sleeping 500 ms after each miss, which gives about 30 seconds.
            for (var i = 0; i < 60 && running == null; i++, Thread.Sleep(500))
            {
                running = Sessions(console, VelrarenJobGuids.QuickScan).FirstOrDefault(s => !before.Contains(s.JobSessionId));
            }
            // A session with no end time is still running, waiting for its computers.
            Assert.Null(running.EndTime);
            console.Server.StopJob(VelrarenJobGuids.QuickScan);
            // After StopJob, the same session must reach the STOPPED result within Ended's polling
            // window.
            Assert.Equal((int)TaskResultStatus.STOPPED, Ended(console, VelrarenJobGuids.QuickScan, before).JobResultStatusInt);
        }

        [Fact]
        public void AnEngineLoginIsRefusedForTheLicenceAndAudited()
        {
            var console = _server.LoggedIn();
            using (var engine = new TcpClient())
            {
                engine.Connect(NetworkAdapterBinding.Common.GetPreferredAddress(), ServerCore.Instance.ConfigurationServerClient.PrimaryServerPort);
                var stream = engine.GetStream();
                // A 30-second read timeout makes a missing reply fail the test instead of blocking
                // it.
                stream.ReadTimeout = 30000;
                var sent = new MessagingTests.SendBuffer();
                var context = new ZalrivoOperationContext();
                // The login request is encoded into the send buffer, not onto the socket; its
                // single frame is then written to the stream by hand.
                new ClientForIZalrivoEngineConnectionPoint(sent, ChecksumProviderFactory.Create("CRC32")).LoginRequest(context, "pc-07", Guid.NewGuid(), 1, "EP");
                stream.Write(sent.Frames.Single(), 0, sent.Frames.Single().Length);

                // The reply frame is decoded and replayed onto a recorder, so its arguments can be
                // checked as a call on the engine interface.
                var response = (LoginResponseMessage)MessagingTests.NewFactory().BuildMessage(MessagingTests.ReadFrame(stream));
                var reply = new MessagingTests.Recorder<IContextZalrivoEngine>();
                response.Invoke(reply.Instance, context);
                // Arguments 1 and 2 are a refused login and an empty id; argument 4 carries the
                // error code.
                Assert.Equal(new object[] { false, Guid.Empty }, reply.Calls.Single().Args.Skip(1).Take(2));
                Assert.Equal((int)EngineLoginError.LicenceIsNotActive, reply.Calls.Single().Args[4]);
            }
            RemoteQueryResult result;
            // Newest attempts first; the refused login must appear with the matching reason.
            var audit = console.Server.GetComputerLogins(ConsoleTests.Query(new RemoteQueryable<ComputerAuditTrail>().OrderByDescending(a => a.AttemptDateTime)), out result);
            Assert.Contains(audit, a => a.FullName == "pc-07" && !a.Success && a.Reason == "LicenceIsNotActive");
        }

        private static Job NewJob(ConsoleTests.ConsoleChannel console, Guid taskTypeId, Action<Job> change = null)
        {
            // Looks the task type up on the server by id, then builds the job as the console
            // would.
            return NewJob(console, console.Server.GetJobTypeById(taskTypeId), change);
        }

        /// <summary>
        /// The server's e-mail settings name an SMTP sink of the test's own, which receives one message.
        /// </summary>
        private static Task<string> MailSink(ConsoleTests.ConsoleChannel console, TcpListener smtp)
        {
            // The listener must be started before its port can be read and before the background
            // receive can accept a connection.
            smtp.Start();
            // Receiving runs on a pool thread, so the test can go on to run the job while the sink
            // waits.
            var received = Task.Run(() => UtilityTests.ReceiveOneMessage(smtp));
            // The whole Emails class is read, three entries are changed, and the class is saved
            // back, which leaves its other settings as they were.
            var emails = console.Server.AdminConfigurationGetClassData("Emails");
            emails["SMTP host"] = "127.0.0.1";
            emails["SMTP port"] = ((IPEndPoint)smtp.LocalEndpoint).Port.ToString();
            emails["From email address"] = "server@example.test";
            console.Server.AdminSaveConfiguration("Emails", emails);
            return received;
        }

        /// <summary>
        /// A job saved as the console saves a new one: the task type with its default properties.
        /// </summary>
        private static Job NewJob(ConsoleTests.ConsoleChannel console, TaskType type, Action<Job> change = null)
        {
            // The name uses the first eight hex digits of the type id; for example, id
            // d0434d59-... gives "job d0434d59".
            var job = new Job { JobId = Guid.NewGuid(), Name = "job " + type.Id.ToString("N").Substring(0, 8), TaskTypeId = type.Id, TaskType = type, IconPath = type.IconPath };
            foreach (var property in type.NativeProperties)
            {
                // Each copy gets a new PropertyId, so the job does not reuse the ids of the type's
                // own properties.
                job.NativeProperties.Add(new NativeProperty { PropertyId = Guid.NewGuid(), PropertyPath = property.PropertyPath, PropertyValue = property.PropertyValue });
            }
            if (change != null)
            {
                change(job);
            }
            // The save must report success before the job can be run.
            Assert.True(console.Server.SchedulerSaveJob(job));
            return job;
        }

        private static JobSession Run(ConsoleTests.ConsoleChannel console, Guid jobId)
        {
            // Sessions taken before the start, so that Ended waits for a session that this run
            // created.
            var before = Sessions(console, jobId).Select(s => s.JobSessionId).ToList();
            console.Server.RunJob(jobId);
            return Ended(console, jobId, before);
        }

        private static JobSession Ended(ConsoleTests.ConsoleChannel console, Guid jobId, List<Guid> before)
        {
            JobSession session = null;
            // Up to 120 polls of 500 ms, so a job has about a minute to finish.
            for (var i = 0; i < 120 && session == null; i++, Thread.Sleep(500))
            {
                // A session counts as ended once it is new and its result status is set.
                session = Sessions(console, jobId).FirstOrDefault(s => !before.Contains(s.JobSessionId) && s.JobResultStatusInt != null);
            }
            Assert.NotNull(session);
            return session;
        }

        private static IEnumerable<JobSession> Sessions(ConsoleTests.ConsoleChannel console, Guid jobId)
        {
            // Fetches one page of sessions and keeps only those of the given job.
            return console.Server.GetJobSessions(new PagingInfo(1, 200), false).Where(s => s.JobId == jobId);
        }
    }
}
