/*
 * Sets process-wide System.Net defaults for web requests: the default proxy with its credentials,
 * and a cache policy that bypasses caching.
 */
using System;
using System.Net;
using System.Net.Cache;
using System.Reflection;

using log4net;

namespace Velraren.Zalrivo.Service.Core
{
    public static class WebRequestConfiguration
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void ConfigureProxy(string proxyAddress, string proxyPort, string proxyUseNtlm, string proxyUsername, string proxyPassword)
        {
            _log.Info("Configuring proxy...");

            // A null, empty or whitespace address clears DefaultWebProxy, so requests go direct
            // instead of through any system proxy.
            if (string.IsNullOrWhiteSpace(proxyAddress))
            {
                _log.Info("No proxy server specified. Direct connection will be used for web requests.");
                WebRequest.DefaultWebProxy = null;
                return;
            }

            var proxyUri = new UriBuilder(proxyAddress);
            int port;
            // The port is applied only when proxyPort parses as an integer. For example, "8080"
            // sets port 8080, while "abc" or null leaves the port that UriBuilder chose.
            if (int.TryParse(proxyPort, out port))
            {
                proxyUri.Port = port;
            }

            _log.InfoFormat("Web proxy specified: {0}", proxyUri.Uri);
            // Passing true bypasses the proxy for local addresses.
            var defaultProxy = new WebProxy(proxyUri.Uri, true);
            // Only the exact string "1" selects default credentials. Anything else, null included,
            // uses explicit credentials, and a null user name or password becomes an empty string.
            if (proxyUseNtlm == "1")
            {
                defaultProxy.UseDefaultCredentials = true;
                _log.Info("Default credentials will be used for proxy authentication.");
            }
            else
            {
                var customCredentials = new NetworkCredential(proxyUsername ?? string.Empty, proxyPassword ?? string.Empty);
                defaultProxy.UseDefaultCredentials = false;
                defaultProxy.Credentials = customCredentials;
                _log.Info("Custom credentials will be used for proxy authentication.");
            }

            WebRequest.DefaultWebProxy = defaultProxy;
        }

        public static void ConfigureCachePolicy()
        {
            // NoCacheNoStore sends every request to the server and keeps responses out of the
            // cache.
            WebRequest.DefaultCachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
        }
    }
}
