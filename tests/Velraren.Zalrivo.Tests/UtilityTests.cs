/*
 * Runs each utility as a child mono process with a command line, then reads the UTF-16 key=value
 * file it wrote to a temporary path that each test instance gets fresh and Dispose deletes. The
 * success-path e-mail test answers the SMTP conversation itself on a loopback listener, running it
 * on a background task while the program runs. The failure-path test releases a free port before
 * the run so that nothing answers there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>
    /// The database connection test (025) and the e-mail test (027), each run as its own program
    /// with a command line as the setup program gives it; both write a key=value result file.
    /// </summary>
    public class UtilityTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the empty file at once, so the path exists before the program
        /// writes to it.
        /// </summary>
        private readonly string _resultFile = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_resultFile);
        }

        [Fact]
        public void ConnectionTestWritesTheFailedConnectionOneEntryALineWhenTheServerDoesNotAnswer()
        {
            // Nothing answers on port 1 of loopback, and the one-second timeout keeps the failure
            // quick; the exit code stays 0 because the failure is reported in the file.
            Assert.Equal(0, Run("Velraren.Zalrivo.Conntest.exe", "-c --auth-mode SQLAUTH --db-name zalrivo --server 127.0.0.1,1 --auth-username sa --auth-password secret --conn-timeout 1 -o " + _resultFile));

            var lines = File.ReadAllLines(_resultFile, Encoding.Unicode);
            // Only the text before the first '=' is compared, so this pins the nine keys and their
            // order whatever the values hold.
            Assert.Equal(new[] { "ConnectionSuccess", "ConnectionErrorCode", "ConnectionErrorMessage", "DatabaseExists", "AccessSuccess",
                "AccessErrorCode", "AccessErrorMessage", "MissingPermissions", "GeneralErrorMessage" }, lines.Select(l => l.Split('=')[0]));
            Assert.Equal("ConnectionSuccess=0", lines[0]);
            Assert.NotEqual("ConnectionErrorMessage=", lines[2]);
        }

        [Fact]
        public void EmailTestSendsTheTestMessageThroughTheGivenServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Accepting on a pool thread keeps the listener serving while Run blocks until the
            // program exits.
            var received = Task.Run(() => ReceiveOneMessage(listener));

            Run("Velraren.Zalrivo.EmailTest.exe", "-h 127.0.0.1 -p " + ((IPEndPoint)listener.LocalEndpoint).Port + " -a admin@example.org -r user@example.org -f " + _resultFile);
            // If the program never connected, Stop makes AcceptTcpClient throw, and
            // received.Result then rethrows that failure.
            listener.Stop();

            Assert.Equal(new[] { "SendSuccess=1", "FailureMessage=" }, File.ReadAllLines(_resultFile, Encoding.Unicode));
            Assert.Contains("RCPT TO:<user@example.org>", received.Result);
            Assert.Contains("Subject: L1419", received.Result);
        }

        [Fact]
        public void EmailTestWritesTheFailureWhenNoServerAnswers()
        {
            // Port 0 lets the system choose a free port; it is read back and the listener stopped,
            // so the connection is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Run("Velraren.Zalrivo.EmailTest.exe", "-h 127.0.0.1 -p " + port + " -a admin@example.org -f " + _resultFile);

            var lines = File.ReadAllLines(_resultFile, Encoding.Unicode);
            Assert.Equal("SendSuccess=0", lines[0]);
            Assert.StartsWith("FailureMessage=", lines[1]);
            Assert.NotEqual("FailureMessage=", lines[1]);
        }

        private static int Run(string program, string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(start))
            {
                // Closing standard input makes any console read get end-of-input instead of
                // blocking the test.
                process.StandardInput.Close();
                // Draining output before WaitForExit keeps the child from stalling on a full pipe.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>The SMTP conversation of one client, as the server side receives it.</summary>
        internal static string ReceiveOneMessage(TcpListener listener)
        {
            using (var client = listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                var received = new StringBuilder();
                // True only between an accepted DATA command and the lone "." that ends the
                // message, during which body lines get no reply.
                var data = false;
                writer.WriteLine("220 ready");
                // ReadLine returns null once the client closes the stream; a QUIT line ends the
                // loop without being recorded.
                for (var line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                {
                    received.AppendLine(line);
                    if (!data || line == ".")
                    {
                        // Trace: "DATA" turns data on and answers 354; body lines are skipped; "."
                        // gives !true, so data turns off and 250 is sent.
                        data = !data && line.StartsWith("DATA");
                        writer.WriteLine(data ? "354 go on" : "250 ok");
                    }
                }
                writer.WriteLine("221 bye");
                return received.ToString();
            }
        }
    }
}
