/*
 * Holds the server messaging settings as public fields, each tagged with a configuration key
 * through ConfigurationItem. They cover SSL, messaging debug output, a primary endpoint with its
 * retry count, an optional secondary endpoint and the checksum algorithm name.
 */
using System;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Util;

namespace Velraren.Messaging
{
  [ConfigurationClass("Server messaging configuration")]
  public class ZalrivoServerMessagingConfiguration : AbstractConfiguration
  {
    [ConfigurationItem("require.ssl")]
    public bool RequireSsl;

    [ConfigurationItem("Debug messaging")]
    public bool DebugMessaging;

    [ConfigurationItem("primary.protocol.prefix")]
    public string PrimaryProtocolPrefix = "tcp://";

    [ConfigurationItem("primary.server.address")]
    public string PrimaryServerAddress = "localhost";

    [ConfigurationItem("primary.server.port")]
    public short PrimaryServerPort = 25322;

    [ConfigurationItem("primary.server.path", true)]
    public string PrimaryServerPath = String.Empty;

    [ConfigurationItem("primary.retry.count")]
    public int PrimaryRetryCount = 3;

    [ConfigurationItem("secondary.protocol.prefix", true)]
    public string SecondaryProtocolPrefix = String.Empty;

    [ConfigurationItem("secondary.server.address", true)]
    public string SecondaryServerAddress = String.Empty;

    /// <summary>
    /// Defaults to -1, which no real port uses, while the secondary prefix, address and path
    /// default to empty.
    /// </summary>
    [ConfigurationItem("secondary.server.port")]
    public short SecondaryServerPort = -1;

    [ConfigurationItem("secondary.server.path", true)]
    public string SecondaryServerPath = String.Empty;

    [ConfigurationItem("checksum.algorithm")]
    public string ChecksumAlgorithm = "CRC32";

    public ZalrivoServerMessagingConfiguration()
    {
      // Runs after the field initializers, so the default primary address ends up as whatever
      // Net.FullyQualifiedDomainName returns, not "localhost".
      PrimaryServerAddress = Velraren.Zalrivo.Util.Net.FullyQualifiedDomainName;
    }
  }
}
