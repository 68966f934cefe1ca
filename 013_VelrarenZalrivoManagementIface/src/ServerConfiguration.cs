using System.Collections.Generic;

namespace Velraren.Zalrivo.Management.Iface
{
    /// <summary>
    /// Names of the configuration items that hold secrets and are never written to debug output.
    /// </summary>
    public static class ServerConfiguration
    {
        public static readonly ICollection<string> SecureItems = new HashSet<string>
        {
            "SMTP credentials password",
            "Proxy password"
        };
    }
}
