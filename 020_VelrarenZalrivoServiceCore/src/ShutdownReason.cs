using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Why the server tells its consoles it is going away.
    /// </summary>
    [DataContract]
    public enum ShutdownReason
    {
        /// <summary>
        /// The service is stopping.
        /// </summary>
        [EnumMember] ServerShutdown,

        /// <summary>
        /// A new licence was applied; consoles must log in again.
        /// </summary>
        [EnumMember] LicenceChanged
    }
}
