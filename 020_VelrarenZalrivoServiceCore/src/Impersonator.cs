using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Runs the current thread under another Windows account from construction until Dispose,
    /// for example while connecting to the database with the credentials of
    /// DBImpersonationContext.
    /// </summary>
    public sealed class Impersonator : IDisposable
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        private WindowsIdentity _identity;
        private WindowsImpersonationContext _context;

        /// <summary>
        /// Logs the account on and impersonates it on the current thread.
        /// </summary>
        /// <param name="userName">Account name.</param>
        /// <param name="domain">Domain of the account, or null for a local account.</param>
        /// <param name="password">Password of the account.</param>
        /// <param name="newCredentials">True to use the account only for outgoing network
        /// connections, such as to a remote database server, while local access keeps the
        /// service's identity; false for a full interactive logon.</param>
        /// <exception cref="Win32Exception">The logon failed.</exception>
        public Impersonator(string userName, string domain, string password, bool newCredentials)
        {
            IntPtr token;
            if (!LogonUser(userName, domain, password,
                           newCredentials ? LOGON32_LOGON_NEW_CREDENTIALS : LOGON32_LOGON_INTERACTIVE,
                           newCredentials ? LOGON32_PROVIDER_WINNT50 : LOGON32_PROVIDER_DEFAULT,
                           out token))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            try
            {
                // WindowsIdentity duplicates the token, so the logon handle is closed below
                // whether or not impersonation succeeds.
                _identity = new WindowsIdentity(token);
                _context = _identity.Impersonate();
            }
            catch
            {
                if (_identity != null)
                    _identity.Dispose();
                throw;
            }
            finally
            {
                CloseHandle(token);
            }
        }

        /// <summary>
        /// Reverts the thread to the identity it had before; later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_context != null)
            {
                _context.Undo();
                _context.Dispose();
                _context = null;
            }
            if (_identity != null)
            {
                _identity.Dispose();
                _identity = null;
            }
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
                                             int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
