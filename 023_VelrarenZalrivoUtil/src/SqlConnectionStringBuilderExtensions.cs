/*
 * Decides whether a connection string's data source is this machine. The server name is cut down
 * to a bare host and uppercased. It is then compared with fixed local aliases and the machine
 * name. Otherwise it is parsed as an IP address or resolved through DNS. It counts as local if any
 * result is among the addresses NetworkAdapterBinding.GetAvailableIPAddresses returns. A name that
 * cannot be resolved gives false.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;

namespace Velraren.Zalrivo.Util
{
    public static class SqlConnectionStringBuilderExtensions
    {
        private static readonly IList<string> _localNames;

        static SqlConnectionStringBuilderExtensions()
        {
            // Uppercased so it matches the uppercased data source.
            _localNames = new List<string>
            {
                ".", "(LOCAL)", "127.0.0.1", Environment.MachineName.ToUpper()
            };
        }

        public static bool IsLocalConnection(this SqlConnectionStringBuilder csf)
        {
            string dataSource = parseSource(csf.DataSource.ToUpper());
            if (_localNames.Contains(dataSource))
            {
                return true;
            }

            // Fetched before the host is parsed or resolved, so it runs even when those later
            // fail.
            var queryableLocalAddresses = NetworkAdapterBinding.GetAvailableIPAddresses().AsQueryable();
            IList<IPAddress> addressesToCheck;
            try
            {
                // A literal address is tried first; IPAddress.Parse throws FormatException for a
                // host name, which sends it to DNS.
                addressesToCheck =
                        new List<IPAddress>
                        {
                            IPAddress.Parse(dataSource),
                        };
            }
            catch (Exception)
            {
                try
                {
                    addressesToCheck = Dns.GetHostAddresses(dataSource);
                }
                catch (Exception)
                {
                    // An unresolvable name means not local rather than an error.
                    return false;
                }
            }

            // IPAddress compares by value, so a matching local address is found even as a
            // different instance.
            if (addressesToCheck.Any(address => queryableLocalAddresses.Contains(address)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Examples: "SERVER,1433" gives "SERVER", ".\SQLEXPRESS" gives "."; "\\HOST\PIPE\QUERY"
        /// starts with a backslash, so index 2 is used and the next backslash at 6 gives length 4
        /// and "HOST".
        /// </summary>
        private static string parseSource(string dataSource)
        {
            // The port after a comma is cut off first.
            int comma = dataSource.IndexOf(",");
            if (comma >= 0)
            {
                dataSource = dataSource.Substring(0, comma);
            }

            if (!dataSource.Contains("\\"))
            {
                return dataSource;
            }

            int index = 0;
            int length = dataSource.IndexOf("\\");
            if (length == 0)
            {
                index = 2;
                length = dataSource.IndexOf("\\", index);
            }

            // No further backslash: the host runs to the end, for example "\\HOST" gives length 4.
            if (length == -1)
            {
                length = dataSource.Length - index;
            }
            else
            {
                length -= index;
            }

            return dataSource.Substring(index, length);
        }
    }
}
