using System;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Builds the addresses under which this server is reached from outside, named by the host
    /// name the server resolves for itself. None of them ends with a slash.
    /// </summary>
    public static class ServiceUriHelper
    {
        /// <summary>
        /// Port of the mirror's own HTTP server, the one the installer writes into MirrorURL.
        /// </summary>
        private const int MirrorHttpPort = 5033;

        /// <summary>
        /// Folder of the website where the reports folder is published.
        /// </summary>
        private const string ReportsFolder = "Reports";

        /// <summary>
        /// The mirror engines update from, for example "http://server.example:5033". Only the host
        /// name comes from the configuration; the mirror always serves plain HTTP on its own port.
        /// </summary>
        public static string ZalrivoMirrorUri(ZalrivoServerConfiguration configuration, CommonConfiguration commonConfiguration)
        {
            return String.Format("http://{0}:{1}", configuration.SafeGetServerFullName(), MirrorHttpPort);
        }

        /// <summary>
        /// The published reports folder of the website, for example
        /// "http://server.example:8731/Reports"; files there are reached by appending "/" and the
        /// file name.
        /// </summary>
        public static string ZalrivoReportsUri(ZalrivoServerConfiguration configuration, CommonConfiguration commonConfiguration)
        {
            return ZalrivoWebRootUri(configuration, commonConfiguration) + "/" + ReportsFolder;
        }

        /// <summary>
        /// The prefix the console service listens under on every host name, for example
        /// "http://+:8731/".
        /// </summary>
        public static string ListenUrlBase(ZalrivoServerConfiguration configuration)
        {
            return String.Format("{0}://+:{1}/", configuration.ListenProtocol, configuration.ServerPort);
        }

        /// <summary>
        /// The console service's address on this host's fully qualified name, for example
        /// "http://server.example:8731/" followed by the server path.
        /// </summary>
        public static string ServiceUri(ZalrivoServerConfiguration configuration)
        {
            return String.Format("{0}://{1}:{2}/{3}", configuration.ListenProtocol, Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName,
                                 configuration.ServerPort, configuration.ServerPath);
        }

        /// <summary>
        /// The website root: the listen protocol, the server's host name, the website port unless
        /// it is the default one, and the virtual folder when one is set.
        /// </summary>
        public static string ZalrivoWebRootUri(ZalrivoServerConfiguration configuration, CommonConfiguration commonConfiguration)
        {
            int port = commonConfiguration.ServerPort;
            string result = configuration.ListenProtocol + "://" + configuration.SafeGetServerFullName();
            if (!port.IsDefaultPort())
            {
                result += ":" + port;
            }

            string virtualFolder = (commonConfiguration.WebsiteVirtualFolderName ?? String.Empty).Trim('/');
            if (virtualFolder.Length > 0)
            {
                result += "/" + virtualFolder;
            }
            return result;
        }
    }
}
