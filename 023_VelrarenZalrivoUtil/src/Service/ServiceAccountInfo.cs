/*
 * Records which account a Windows service runs under and builds an SDDL string that grants that
 * account generic execute access. An instance is filled exactly once through SetInfo. That happens
 * either through the installer constructor or through GetServiceAccountInfo, which reads the
 * installed service's start name, resolves it to a SID and maps that SID to a ServiceAccount
 * value. The Account and Username getters throw until SetInfo has run, and GetStringSDDL keeps its
 * first result for later calls.
 */
using System;
using System.ServiceProcess;
using System.Security.Principal;

namespace Velraren.Zalrivo.Util.Service
{
    public class ServiceAccountInfo : IServiceAccountInfo
    {
        private ServiceAccount _account;
        private string _username;
        /// <summary>
        /// Enforces the write-once rule: SetInfo sets it, and both getters check it before
        /// returning anything.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Holds the result of GetStringSDDL; while it is null or empty, the string is built again.
        /// </summary>
        private string _sddl;

        public static IServiceAccountInfo GetServiceAccountInfo(string service)
        {
            // Asks the service control manager for the configured logon name, then turns that name
            // into a SID.
            var startName = ServiceQueryHelper.GetServiceInfo(service).startName;
            var logonSid = ServiceQueryHelper.GetServiceLogonSID(startName);
            var info = new ServiceAccountInfo();
            // Comparing SIDs rather than names lets any spelling of a built-in account match, and
            // any SID that matches none of the three checks is classed as User.
            if (logonSid == WindowsUserHelper.NetworkServiceSI)
            {
                info.SetInfo(ServiceAccount.NetworkService, startName);
            }
            else if (logonSid == new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null))
            {
                info.SetInfo(ServiceAccount.LocalService, startName);
            }
            else if (logonSid == new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null))
            {
                info.SetInfo(ServiceAccount.LocalSystem, startName);
            }
            else
            {
                info.SetInfo(ServiceAccount.User, startName);
            }
            return info;
        }

        public ServiceAccountInfo()
        {
            // This default is never observable, because Account throws until SetInfo runs.
            _account = ServiceAccount.NetworkService;
            _isInitialized = false;
        }

        /// <summary>
        /// The chained default constructor leaves the instance uninitialized, and SetInfo then
        /// copies the installer's account and user name.
        /// </summary>
        public ServiceAccountInfo(ServiceProcessInstaller spi) : this()
        {
            SetInfo(spi.Account, spi.Username);
        }

        public ServiceAccount Account
        {
            get
            {
                if (!_isInitialized)
                {
                    throw new InvalidOperationException("Service account info not initialized.");
                }
                return _account;
            }
        }

        public string Username
        {
            get
            {
                if (!_isInitialized)
                {
                    throw new InvalidOperationException("Service account info not initialized.");
                }
                return _username;
            }
        }

        /// <summary>
        /// A second call throws, so an instance built from an installer or by GetServiceAccountInfo
        /// cannot be changed afterwards.
        /// </summary>
        public void SetInfo(ServiceAccount account, string username)
        {
            if (_isInitialized)
            {
                throw new InvalidOperationException("Service account info already initialized.");
            }
            _account = account;
            _username = username;
            _isInitialized = true;
        }

        /// <summary>
        /// Gets a string representation of the credentials in SDDL.
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa379567(v=vs.85).aspx
        /// </summary>
        /// <returns>
        /// access conditions of a file descriptor in the Security Descriptor Definition Language (SDDL)
        /// </returns>
        public string GetStringSDDL()
        {
            if (!string.IsNullOrEmpty(_sddl))
            {
                return _sddl;
            }
            // Reading Account throws if uninitialized. Only LocalSystem, LocalService, NetworkService
            // and User are handled, and other values throw NotImplementedException.
            switch (Account)
            {
                case ServiceAccount.LocalSystem:
                    var systemSecIdent = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                    _sddl = CreateSddl(systemSecIdent);
                    return _sddl;
                case ServiceAccount.NetworkService:
                    var networkSecIdent = new SecurityIdentifier(WellKnownSidType.NetworkServiceSid, null);
                    _sddl = CreateSddl(networkSecIdent);
                    return _sddl;
                case ServiceAccount.LocalService:
                    var localServiceSecIdent = new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null);
                    _sddl = CreateSddl(localServiceSecIdent);
                    return _sddl;
                case ServiceAccount.User:
                    // User accounts are resolved by name through NTAccount, so a name that cannot
                    // be mapped throws during translation.
                    _sddl = CreateSddl(Username);
                    return _sddl;
                default:
                    throw new NotImplementedException("Unknown user type.");
            }
        }

        /// <summary>
        /// Produces a DACL with one allow ACE granting generic execute (GX) to the SID in its
        /// S-1-... string form; translating a SID to SecurityIdentifier yields the same SID.
        /// </summary>
        internal static string CreateSddl(SecurityIdentifier sid)
        {
            var account = sid.Translate(typeof(SecurityIdentifier));
            var sddl = account.ToString();
            return string.Format("D:(A;;GX;;;{0})", sddl);
        }

        /// <summary>
        /// Same SDDL shape as the SID overload, after the account name is resolved to its SID.
        /// </summary>
        internal static string CreateSddl(string account)
        {
            var sid = new NTAccount(account).Translate(typeof(SecurityIdentifier));
            var sddl = sid.ToString();
            return string.Format("D:(A;;GX;;;{0})", sddl);
        }
    }
}
