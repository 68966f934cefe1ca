/*
 * These tests check the messaging layer end to end. Calls on a client are written as checksummed
 * frames into a send buffer; a MessageFactory rebuilds messages from raw bytes, and a server-side
 * dispatcher passes them on to an implementation together with a context that can answer back. A
 * message queue records which messages must survive a failed or missing connection. The last test
 * runs the same path over a loopback TCP socket through the heartbeat socket monitor. Interfaces
 * are stood in for by a RealProxy recorder that logs every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Velraren.Messaging;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Service.Iface;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    public class MessagingTests
    {
        /// <summary>
        /// One checksum provider, chosen by name, is shared by every sender and factory here, so
        /// frames built by one side are checked with the same algorithm on the other.
        /// </summary>
        private static readonly IChecksumProvider Crc = ChecksumProviderFactory.Create("CRC32");

        /// <summary>
        /// Engine-to-server calls go through the whole chain: encode, concatenate, decode,
        /// dispatch, and then answer through the reply client that the dispatcher puts into the
        /// context.
        /// </summary>
        [Fact]
        public void EngineCallsAreFramedDecodedAndDispatched()
        {
            var engineSent = new SendBuffer();
            var engineSide = new ClientForIZalrivoEngineConnectionPoint(engineSent, Crc);
            var context = new ZalrivoOperationContext();
            var computer = Guid.NewGuid();
            var task = Guid.NewGuid();
            var started = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            engineSide.LoginRequest(context, "Přijímací-PC", computer, 7, "EPS");
            engineSide.ReportSessionStatus(context, computer, Guid.Empty, 3, 1, task, 10, 2, 4096, 1, started, 60, 2, 0, 50, @"C:\Users\a.txt", started.AddMinutes(1));
            engineSide.TaskCreateConfirm(context, computer, task);
            engineSide.NotifyProviderStatusHistory2(context, 1, computer, "fs", "data");

            var queue = new Recorder<IMessageQueueBase>();
            var serverSent = new SendBuffer();
            // The reply client is what the dispatcher hands to the implementation as the context's
            // engine, and its queue records Confirmed, Insert and Update calls.
            var reply = new ClientForIZalrivoEngine(serverSent, Crc) { MessageQueue = queue.Instance };
            var implementation = new Recorder<IContextZalrivoEngineConnectionPoint>();
            var dispatcher = new ServerForIZalrivoEngineConnectionPoint(implementation.Instance, reply);
            // The frames arrive as one stream; each dispatch reports how much it consumed.
            var data = engineSent.Frames.SelectMany(f => f).ToArray();
            Message message;
            // BuildMessage returns null once no complete frame is left, so the loop stops when the
            // buffer is empty or only holds a partial frame.
            while ((message = NewFactory().BuildMessage(data)) != null)
                data = data.Skip(dispatcher.ProcessMessage(message)).ToArray();

            Assert.Empty(data);
            Assert.Equal(new[] { "LoginRequest", "ReportSessionStatus", "TaskCreateConfirm", "NotifyProviderStatusHistory2" }, implementation.Calls.Select(c => c.MethodName));
            // The first argument of every dispatched call is the operation context, so it is
            // skipped before comparing the payload.
            Assert.Equal(new object[] { 1, computer, "fs", "data" }, implementation.Calls[3].Args.Skip(1));
            var login = implementation.Calls[0];
            var received = (IOperationContext)login.Args[0];
            // The correlation id travels in the frame header and is restored into the new context
            // on the receiving side.
            Assert.Equal(context.CorrelationId, received.CorrelationId);
            Assert.Same(reply, received.ZalrivoEngine);
            Assert.Equal(new object[] { "Přijímací-PC", computer, 7, "EPS" }, login.Args.Skip(1));
            // The expected values are boxed, and a boxed int never equals a boxed long, so the
            // values sent as int literals are written with an L suffix wherever the received
            // parameter is a long.
            Assert.Equal(new object[] { computer, Guid.Empty, 3, 1, task, 10L, 2L, 4096L, 1L, started, 60L, 2, 0L, 50L, @"C:\Users\a.txt", started.AddMinutes(1) },
                implementation.Calls[1].Args.Skip(1));
            // Only the confirmation is marked as acknowledged in the engine's queue.
            Assert.Equal("Confirmed", queue.Calls.Single().MethodName);
            // The recorded argument is the decoded message itself, and its header names the
            // message type.
            Assert.Equal("TaskCreateConfirmMessage", ((Message)queue.Calls[0].Args[0]).Header.MessageName);

            // A message the engine must confirm is queued before it is sent, then marked as sent.
            var properties = new VelrarenProperties();
            // Strings and integers are kept in separate dictionaries, and each is compared on its
            // own after the round trip.
            properties.Strings.Add("avastcfg://velraren5/Common/MirrorURL", "http://server:5033");
            properties.Integers.Add("avastcfg://velraren5/Common/Interval", 60);
            reply.NotifyTaskDefinition(context, task, properties);
            Assert.Equal(new[] { "Confirmed", "Insert", "Update" }, queue.Calls.Select(c => c.MethodName));
            // Exactly one frame was sent, so Single also proves the queue calls did not cause
            // extra sends.
            var definition = (NotifyTaskDefinitionMessage)NewFactory().BuildMessage(serverSent.Frames.Single());
            Assert.Equal(context.CorrelationId, definition.Header.CorrelationId);
            var engine = new Recorder<IContextZalrivoEngine>();
            // Invoke calls the matching method on the target, so Args holds the context, the task
            // id and the properties, in that order.
            definition.Invoke(engine.Instance, context);
            var sentProperties = (VelrarenProperties)engine.Calls.Single().Args[2];
            Assert.Equal(task, engine.Calls[0].Args[1]);
            Assert.Equal(properties.Strings, sentProperties.Strings);
            Assert.Equal(properties.Integers, sentProperties.Integers);
        }

        /// <summary>
        /// Malformed input is rejected with a specific error code, and send failures are sorted by
        /// whether a message has to arrive.
        /// </summary>
        [Fact]
        public void BrokenFramesAreRefusedAndFailedSendsKeepRequiredMessages()
        {
            var sent = new SendBuffer();
            new ClientForIZalrivoEngineConnectionPoint(sent, Crc).QueryProviderProperties(new ZalrivoOperationContext(), Guid.NewGuid(), "FileSystemShield");
            var frame = sent.Frames.Single();
            var factory = NewFactory();

            // A frame not yet whole waits for more data.
            Assert.Null(factory.BuildMessage(frame.Take(frame.Length - 1).ToArray()));
            // Five bytes are fewer than the 8-byte header that ReadFrame reads, so even the length
            // is not known yet.
            Assert.Null(factory.BuildMessage(frame.Take(5).ToArray()));
            // Changing a byte near the end leaves the header intact but breaks the checksum.
            Assert.Equal(MessagingCorruptException.ChecksumIncorrect, Refused(factory, frame, frame.Length - 2, 0x55));
            // Zeroing the first byte breaks the magic value at the start of the frame.
            Assert.Equal(MessagingCorruptException.MagicIncorrect, Refused(factory, frame, 0, 0));
            // Byte 4 is where ReadFrame reads the length field, so writing 12 there gives a
            // declared length that does not fit the frame.
            Assert.Equal(MessagingCorruptException.CorruptError, Refused(factory, frame, 4, 12));
            Assert.Throws<ArgumentException>(() => ChecksumProviderFactory.Create("MD4"));

            // A failed send keeps a required message for later delivery, drops the others, and
            // reports the disconnection; a disconnected engine queues only what must arrive.
            var queue = new Recorder<IMessageQueueBase>();
            // Every Enqueue on this buffer throws a transport exception that wraps a connection
            // reset, so each send fails.
            var engine = new ClientForIZalrivoEngine(new SendBuffer { Fails = true }, Crc) { MessageQueue = queue.Instance };
            var disconnections = 0;
            engine.Disconnected += (s, e) => disconnections++;
            // A login response is not required, so the failed send only raises Disconnected and
            // inserts nothing.
            engine.LoginResponse(new ZalrivoOperationContext(), false, Guid.Empty, DateTime.UtcNow, 1);
            engine.ForceUninstall(new ZalrivoOperationContext());
            // The disconnected client has no transport, so it sends nothing and only queues what
            // must arrive.
            var disconnected = new DisconnectedClientForIZalrivoEngine(Crc) { MessageQueue = queue.Instance };
            disconnected.LoginResponse(new ZalrivoOperationContext(), false, Guid.Empty, DateTime.UtcNow, 1);
            disconnected.NotifyTaskDelete(new ZalrivoOperationContext(), Guid.NewGuid());
            // Both failed sends on the connected client raised the event; the disconnected client
            // raised none.
            Assert.Equal(2, disconnections);
            Assert.Equal(new[] { "ForceUninstallMessage", "NotifyTaskDeleteMessage" },
                queue.Calls.Where(c => c.MethodName == "Insert").Select(c => ((Message)c.Args[0]).Header.MessageName));
        }

        [Fact]
        public void MonitorCarriesMessagesOverLoopbackAndClosesCorruptConnections()
        {
            // The configured port is a short, so a free one is looked for below 32768.
            var port = Enumerable.Range(new Random().Next(20000, 30000), 2000).First(IsFree);

            var computer = Guid.NewGuid();
            IOperationContext serverContext = null;
            var implementation = new Recorder<IContextZalrivoEngineConnectionPoint>();
            // The implementation answers every call by sending a login response back through the
            // engine in the context; Args[2] is the computer id from the login request.
            implementation.OnCall = call =>
            {
                serverContext = (IOperationContext)call.Args[0];
                serverContext.ZalrivoEngine.LoginResponse(serverContext, true, (Guid)call.Args[2], DateTime.UtcNow, 0);
            };
            var failedKeys = new List<object>();
            var failed = new ManualResetEvent(false);
            // ChannelError reports the key of the connection that failed, which is checked against
            // the server-side engine.
            var monitor = new ClientHeartbeatSocketMonitor(new ZalrivoServerMessagingConfiguration(), TimeSpan.Zero);
            monitor.ChannelError += (s, e) => { failedKeys.Add(e.Key); failed.Set(); };
            try
            {
                monitor.Initialize("127.0.0.1", (short)port, string.Empty, implementation.Instance);
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    var stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    var sent = new SendBuffer();
                    var context = new ZalrivoOperationContext();
                    new ClientForIZalrivoEngineConnectionPoint(sent, Crc).LoginRequest(context, "PC-02", computer, 1, "EP");
                    var frame = sent.Frames.Single();
                    // The frame arrives in two reads; the channel keeps the first part.
                    stream.Write(frame, 0, 10);
                    // The pause lets the first ten bytes arrive as a separate read before the rest
                    // is written.
                    Thread.Sleep(500);
                    stream.Write(frame, 10, frame.Length - 10);

                    var response = ReadFrame(stream);
                    var engine = new Recorder<IContextZalrivoEngine>();
                    var message = (LoginResponseMessage)NewFactory().BuildMessage(response);
                    message.Invoke(engine.Instance, context);
                    Assert.Equal(context.CorrelationId, message.Header.CorrelationId);
                    Assert.Equal(new object[] { true, computer }, engine.Calls.Single().Args.Skip(1).Take(2));
                    // The server-side channel's remote endpoint is the test client's own local
                    // endpoint, so the reply came back on the same connection.
                    Assert.Equal(client.Client.LocalEndPoint, ((IConnectedClientEngine)serverContext.ZalrivoEngine).Channel.RemoteEndpoint);

                    var corrupt = (byte[])frame.Clone();
                    // Flipping every bit of the final byte corrupts the frame, and the monitor
                    // reacts by raising ChannelError.
                    corrupt[frame.Length - 1] ^= 0xFF;
                    stream.Write(corrupt, 0, corrupt.Length);
                    Assert.True(failed.WaitOne(10000));
                    Assert.Same(serverContext.ZalrivoEngine, failedKeys.Single());
                    // The corrupt frame never reached the implementation; only the login did.
                    Assert.Single(implementation.Calls);
                }

                // Clients that hang up at once leave the monitor accepting the next one.
                for (var i = 0; i < 20; i++)
                {
                    // A zero linger time makes Close reset the connection instead of closing it in
                    // order, so the monitor sees abrupt disconnects.
                    new TcpClient("127.0.0.1", port) { LingerState = new LingerOption(true, 0) }.Close();
                }
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    var stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    var sent = new SendBuffer();
                    new ClientForIZalrivoEngineConnectionPoint(sent, Crc).LoginRequest(new ZalrivoOperationContext(), "PC-03", Guid.NewGuid(), 1, "EP");
                    stream.Write(sent.Frames.Single(), 0, sent.Frames.Single().Length);
                    Assert.IsType<LoginResponseMessage>(NewFactory().BuildMessage(ReadFrame(stream)));
                }
            }
            finally
            {
                // Stopping in finally releases the listening port even when an assertion fails.
                monitor.Stop();
            }
        }

        /// <summary>
        /// A port counts as free when a loopback listener can bind to it; the listener is stopped
        /// again either way.
        /// </summary>
        private static bool IsFree(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Message helpers for both directions are registered, so one factory can decode frames
        /// sent to the server and frames sent to the engine.
        /// </summary>
        internal static MessageFactory NewFactory()
        {
            var factory = new MessageFactory(Crc);
            factory.RegisterMessages(new IZalrivoEngineConnectionPointMessageFactoryHelper());
            factory.RegisterMessages(new IZalrivoEngineMessageFactoryHelper());
            return factory;
        }

        /// <summary>
        /// The frame is cloned so each case corrupts only one byte of an untouched copy; the result
        /// is the error code of the thrown exception.
        /// </summary>
        private static int Refused(MessageFactory factory, byte[] frame, int index, byte value)
        {
            var broken = (byte[])frame.Clone();
            broken[index] = value;
            return Assert.Throws<MessagingCorruptException>(() => factory.BuildMessage(broken)).ErrorCode;
        }

        /// <summary>
        /// The header is 8 bytes, and the Int32 at offset 4 is the whole frame length including the
        /// header; a length of 120, for example, reads 112 more bytes.
        /// </summary>
        internal static byte[] ReadFrame(Stream stream)
        {
            var start = ReadExactly(stream, 8);
            return start.Concat(ReadExactly(stream, BitConverter.ToInt32(start, 4) - 8)).ToArray();
        }

        /// <summary>
        /// Read may return fewer bytes than asked for, so it is repeated until the count is met; a
        /// return of 0 means the peer closed, which becomes EndOfStreamException.
        /// </summary>
        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count;)
            {
                var n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// The buffer keeps each frame as one byte array in send order, or with Fails set throws
        /// what a reset connection would.
        /// </summary>
        internal class SendBuffer : ISendBuffer
        {
            public readonly List<byte[]> Frames = new List<byte[]>();
            public bool Fails;

            public void Enqueue(byte[] buffer)
            {
                if (Fails)
                    throw new MessagingTransportException(new SocketException((int)SocketError.ConnectionReset));
                Frames.Add(buffer);
            }
        }

        /// <summary>
        /// Records each call made on an interface and answers with default values.
        /// </summary>
        internal class Recorder<T> : RealProxy
        {
            public readonly List<IMethodCallMessage> Calls = new List<IMethodCallMessage>();
            /// <summary>
            /// The callback runs after the call is recorded and before a value is returned, so it
            /// can send a reply while the call is still in progress.
            /// </summary>
            public Action<IMethodCallMessage> OnCall;

            /// <summary>
            /// RealProxy builds its transparent proxy for the type passed here, so T is expected to
            /// be an interface.
            /// </summary>
            public Recorder() : base(typeof(T))
            {
            }

            public T Instance
            {
                get { return (T)GetTransparentProxy(); }
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call);
                if (OnCall != null)
                    OnCall(call);
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                // Value types get their default, so a bool method returns false and an int method
                // returns 0; reference types and void get null.
                var result = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
