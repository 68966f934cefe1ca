/*
 * Configures a ServiceProcessInstaller from an account name. Three NT AUTHORITY names, matched
 * case-insensitively through ToUpper, map to their built-in ServiceAccount values and get no
 * password. Any other name becomes a User account with the given password.
 */
using System.ServiceProcess;

namespace Velraren.Zalrivo.Util
{
	public static class ServiceInstallUtil
	{
		public static void SetupAccount(ServiceProcessInstaller serviceProcessInstaller, string userAccount, string password)
		{
			// Set before the switch, so the built-in accounts keep the name as well.
			serviceProcessInstaller.Username = userAccount;
			string upperAccount = userAccount.ToUpper();
			switch (upperAccount)
			{
			case "NT AUTHORITY\\NETWORK SERVICE":
				serviceProcessInstaller.Account = ServiceAccount.NetworkService;
				return;
			case "NT AUTHORITY\\LOCAL SERVICE":
				serviceProcessInstaller.Account = ServiceAccount.LocalService;
				return;
			case "NT AUTHORITY\\LOCAL SYSTEM":
				serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
				return;
			}
			serviceProcessInstaller.Account = ServiceAccount.User;
			serviceProcessInstaller.Username = userAccount;
			serviceProcessInstaller.Password = password;
		}
	}
}
