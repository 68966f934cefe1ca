// Installs the server with a new database, as the setup program does: writes the install
// parameters that ZalrivoServiceInstaller reads, builds the install context and calls Install.
// Run it from the program's folder with Mono's C# shell (see README):
//   csharp -r:System.Configuration.Install -r:EntityFramework.dll -r:System.Data.SqlServerCe.dll
//     -r:Velraren.Zalrivo.dll -r:Velraren.Zalrivo.Service.exe ../../../examples/Install.cs -- <password>
// The administrator's password is the first argument after "--", "admin" when none is given; an
// SMTP server's host and port may follow, and the installer then mails the administrator
// (admin@example.org) from zalrivo@<host>.
using System.Configuration.Install;
using System.IO;
using Velraren.Net.Util;
using Velraren.Zalrivo.Util;

// The Compact provider, which the program registers in its configuration file.
class CompactConfiguration : System.Data.Entity.DbConfiguration
{
    public CompactConfiguration()
    {
        SetProviderFactory("System.Data.SqlServerCe.4.0", System.Data.SqlServerCe.SqlCeProviderFactory.Instance);
        SetProviderServices("System.Data.SqlServerCe.4.0", System.Data.SqlServerCe.SqlCeProviderServices.Instance);
    }
}
System.Data.Entity.DbConfiguration.SetConfiguration(new CompactConfiguration());
var arguments = Environment.GetCommandLineArgs().SkipWhile(a => a != "--").Skip(1).ToList();
var password = arguments.FirstOrDefault() ?? "admin";
ProductPaths.Initialize(new ZalrivoPaths());
Directory.CreateDirectory(ProductPaths.Instance.ProgramData);
// The setup program also creates the reports folder, which the log cleaner task cleans.
Directory.CreateDirectory(ProductPaths.Instance.ProgramData + @"Reports\");
var smtp = arguments.Count > 2 ? new[] { "SmtpServerAddress=" + arguments[1], "SmtpServerPort=" + arguments[2],
    "SmtpAccount=zalrivo", "AdministratorEmail=admin@example.org" } : new string[0];
File.WriteAllLines(System.IO.Path.Combine(ProductPaths.Instance.ProgramData, "Velraren.Zalrivo.Service.exe.install"), smtp.Concat(new[] {
    "ServiceUserAccount=" + Environment.UserName,
    "DropDatabase=True",
    "AdminPassword=" + Velraren.Zalrivo.Model.Md5Helper.GetHashString("(*$!#*%velraren! ZalriVo" + password + "velraren! ZALRIVO $%#@"),
    "SkipMirrorDownload=True",
    "SkipNetworkDiscovery=True" }));

var installer = new Velraren.Zalrivo.Service.ZalrivoServiceInstaller();
installer.Context = new InstallContext(null, new string[0]);
installer.Install(new Hashtable());
print("Installed.");
