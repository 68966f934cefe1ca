using System.ServiceProcess;

namespace Velraren.Zalrivo.Util.Service
{
    /// <summary>
    /// Describes which account a Windows service runs under; Username is read together with
    /// Account.
    /// </summary>
    public interface IServiceAccountInfo
    {
        /// <summary>
        /// Gets account information about the service
        /// </summary>
        ServiceAccount Account { get; }

        /// <summary>
        /// Gets user name of an account running the service
        /// </summary>
        string Username { get; }

        /// <summary>
        /// Sets service account information
        /// </summary>
        void SetInfo(ServiceAccount account, string username);

        /// <summary>
        /// Retrieves account information in SDDL format as defined in http://support.microsoft.com/kb/q254566
        /// </summary>
        /// <returns>Account information in SDDL format</returns>
        string GetStringSDDL();
    }
}
