using System.Net.NetworkInformation;

namespace Velraren.Zalrivo.Util
{
    /// <summary>
    /// Names of this machine on the network.
    /// </summary>
    public static class Net
    {
        /// <summary>
        /// The host name with the domain the machine belongs to, or the host name alone when it
        /// has no domain.
        /// </summary>
        public static string FullyQualifiedDomainName
        {
            get
            {
                var hostName = IPGlobalProperties.GetIPGlobalProperties().HostName;
                var domainName = CurrentDomain;
                if (string.IsNullOrEmpty(domainName) || hostName.EndsWith("." + domainName))
                    return hostName;
                return hostName + "." + domainName;
            }
        }

        /// <summary>
        /// The domain the machine belongs to, or an empty string when it has none (Mono on Linux
        /// reports "(none)" then).
        /// </summary>
        public static string CurrentDomain
        {
            get
            {
                var domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                return domainName == "(none)" ? string.Empty : domainName;
            }
        }
    }
}
