/*
 * Serves a fresh copy of the site per test through WebHost, which rewrites web.config to read a
 * marker file inside that copy, starts lighttpd, and polls port 8080 until it accepts. The tests
 * write marker contents and fetch pages with WebClient, reading either the error label or the
 * console's initParams. AnsweringServer gives a URL that answers HTTP, while ServiceTests.FreePort
 * gives one where nothing listens.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Velraren.Zalrivo.Tests
{
    /// <summary>
    /// The web part (024) as the README serves it: a copy of its folder, with the marker file
    /// named in its web.config, under lighttpd and Mono's ASP.NET FastCGI server on port 8080.
    /// </summary>
    public class WebTests : IDisposable
    {
        private readonly WebHost _host = new WebHost();

        public void Dispose()
        {
            _host.Dispose();
        }

        [Fact]
        public void ConsoleMainHostsTheConsoleOnlyWhenTheMarkerSaysTheServiceRunsAtAnAddressThatAnswers()
        {
            using (var server = new AnsweringServer())
            {
                // With no marker file the page has no server URL to report.
                File.Delete(_host.Marker);
                Assert.Contains("Server url is empty", ErrorOf(_host.Get("ConsoleMain.aspx")));

                // A reachable URL still fails when the marker says the service is not running.
                File.WriteAllLines(_host.Marker, new[] { "ServiceUrl=" + server.Url, "ServiceRunning=False" });
                Assert.Contains("Service not running.", ErrorOf(_host.Get("ConsoleMain.aspx")));

                // Running is claimed, but nothing listens on the free port, so the connection
                // check fails.
                File.WriteAllLines(_host.Marker, new[] { "ServiceUrl=http://127.0.0.1:" + ServiceTests.FreePort() + "/", "ServiceRunning=True" });
                Assert.Contains("Can't connect to server", ErrorOf(_host.Get("ConsoleMain.aspx")));

                // Only with both a running flag and an answering URL is the console embedded, with
                // the URL passed in initParams.
                File.WriteAllLines(_host.Marker, new[] { "ServiceUrl=" + server.Url, "ServiceRunning=True" });
                var page = _host.Get("ConsoleMain.aspx");
                Assert.DoesNotContain("id=\"ErrorPanel\"", page);
                Assert.Contains("<param name=\"initParams\" value=\"ServerUrl=" + server.Url + "\" />", page);
            }
        }

        [Fact]
        public void WebConfigShowsTheMarkerLocationAndSavesANewOneThatConsoleMainReads()
        {
            using (var server = new AnsweringServer())
            {
                // Kept inside Root so the host's recursive delete removes it.
                var marker = Path.Combine(_host.Root, "other.marker");
                File.WriteAllLines(marker, new[] { "ServiceUrl=" + server.Url, "ServiceRunning=True" });
                var page = _host.Get("WebConfig.aspx");
                Assert.Contains("value=\"" + _host.Marker + "\"", page);

                var form = new NameValueCollection { { "textWebServerIdFile", marker }, { "buttonWebConfigSave", "Save" } };
                // A Web Forms postback is rejected without the view state and event validation
                // values from the rendered form; they are HTML-decoded here because UploadValues
                // encodes them again.
                foreach (var field in new[] { "__VIEWSTATE", "__EVENTVALIDATION" })
                {
                    form[field] = WebUtility.HtmlDecode(Regex.Match(page, "id=\"" + field + "\" value=\"([^\"]*)\"").Groups[1].Value);
                }
                using (var client = new WebClient())
                {
                    client.UploadValues(WebHost.Address + "WebConfig.aspx", form);
                }

                // Saving rewrites the copied web.config with the new location.
                Assert.Contains("SettingsFileLocation=\"" + marker + "\"", File.ReadAllText(Path.Combine(_host.Root, "web.config")));
                // Succeeds only through the saved setting, since the default marker was never
                // written in this test.
                Assert.Contains("value=\"ServerUrl=" + server.Url + "\"", _host.Get("ConsoleMain.aspx"));
            }
        }

        /// <summary>The error panel's text, which is shown instead of the console.</summary>
        private static string ErrorOf(string page)
        {
            Assert.DoesNotContain("initParams", page);
            // With no match Groups[1].Value is empty, so the caller's Assert.Contains fails.
            return Regex.Match(page, "<span id=\"ExceptionLabel\">([^<]*)</span>").Groups[1].Value;
        }

        /// <summary>An HTTP server that answers every request with an empty page.</summary>
        private sealed class AnsweringServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public AnsweringServer()
            {
                // HttpListener prefixes must end with '/'.
                Url = "http://127.0.0.1:" + ServiceTests.FreePort() + "/";
                _listener.Prefixes.Add(Url);
                _listener.Start();
                // A background thread does not keep the test process alive; Close makes GetContext
                // throw, and the empty catch ends the loop.
                new Thread(() =>
                {
                    try
                    {
                        for (;;)
                        {
                            // Closing the response with no body answers the request with an empty
                            // page.
                            _listener.GetContext().Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();
            }

            public string Url { get; private set; }

            public void Dispose()
            {
                _listener.Close();
            }
        }

        public sealed class WebHost : IDisposable
        {
            public const string Address = "http://127.0.0.1:8080/";
            /// <summary>
            /// The "N" format gives 32 hex digits without hyphens, so each host gets its own
            /// folder.
            /// </summary>
            public readonly string Root = Path.Combine(Path.GetTempPath(), "zalrivo-web-" + Guid.NewGuid().ToString("N"));
            private readonly Process _server;

            public WebHost()
            {
                // Five levels up from the test output folder to the site folder, so this depends
                // on the build layout.
                var site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "024_VelrarenNetConsoleWeb");
                Directory.CreateDirectory(Path.Combine(Root, "bin"));
                foreach (var file in new[] { "ConsoleMain.aspx", "WebConfig.aspx", "web.config", "lighttpd.conf" })
                {
                    File.Copy(Path.Combine(site, file), Path.Combine(Root, file));
                }
                foreach (var file in Directory.GetFiles(Path.Combine(site, "bin")))
                {
                    File.Copy(file, Path.Combine(Root, "bin", Path.GetFileName(file)));
                }
                Marker = Path.Combine(Root, "service.marker");
                var webConfig = Path.Combine(Root, "web.config");
                // Only an empty SettingsFileLocation attribute is replaced; any other value is
                // left as it is.
                File.WriteAllText(webConfig, File.ReadAllText(webConfig).Replace("SettingsFileLocation=\"\"", "SettingsFileLocation=\"" + Marker + "\""));

                // -D keeps lighttpd in the foreground, so this Process is the server itself and
                // its Id can be signalled later; the working directory lets the relative config
                // path resolve.
                _server = Process.Start(new ProcessStartInfo("lighttpd", "-D -f lighttpd.conf") { WorkingDirectory = Root, UseShellExecute = false });
                // Exceptions on tries 0 to 99 are caught, giving 100 sleeps of 100 ms (about ten
                // seconds), and the next failure escapes the constructor.
                for (var tries = 0; ; tries++)
                {
                    try
                    {
                        // A connection that opens and closes at once only proves the port accepts.
                        using (new TcpClient("127.0.0.1", 8080))
                        {
                            break;
                        }
                    }
                    catch (SocketException) when (tries < 100)
                    {
                        Thread.Sleep(100);
                    }
                }
            }

            public string Marker { get; private set; }

            public string Get(string page)
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    return client.DownloadString(Address + page);
                }
            }

            public void Dispose()
            {
                // lighttpd stops the FastCGI server that it started when it is asked to stop.
                kill(_server.Id, 15);
                // Waiting for exit lets the server release the port and its files before the
                // folder is removed.
                _server.WaitForExit();
                Directory.Delete(Root, true);
            }

            /// <summary>
            /// Signal 15 is SIGTERM, sent through the C library's kill.
            /// </summary>
            [DllImport("libc")]
            private static extern int kill(int pid, int signal);
        }
    }
}
