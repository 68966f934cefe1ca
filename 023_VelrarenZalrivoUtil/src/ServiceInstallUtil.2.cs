using System.ServiceProcess;

namespace Velraren.Zalrivo.Util
{
    public static class ServiceInstallUtil
    {
        public static void SetupAccount(ServiceProcessInstaller serviceProcessInstaller, string userAccount, string password)
        {
            serviceProcessInstaller.Username = userAccount;
            // ToUpper makes the match ignore case, so "nt authority\network service" also maps to
            // NetworkService.
            switch (userAccount.ToUpper())
            {
                case "NT AUTHORITY\\NETWORK SERVICE":
                    serviceProcessInstaller.Account = ServiceAccount.NetworkService;
                    break;
                case "NT AUTHORITY\\LOCAL SERVICE":
                    serviceProcessInstaller.Account = ServiceAccount.LocalService;
                    break;
                case "NT AUTHORITY\\LOCAL SYSTEM":
                    serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
                    break;
                // Any name not listed above is treated as a real user. Only this branch sets a
                // password.
                default:
                    serviceProcessInstaller.Account = ServiceAccount.User;
                    serviceProcessInstaller.Username = userAccount;
                    serviceProcessInstaller.Password = password;
                    break;
            }
        }
    }
}
