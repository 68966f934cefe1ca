// Installs the server with a new database, as the setup program does: writes the install
// parameters that ZalrivoServiceInstaller reads, builds the install context and calls Install.
// Run it from the program's folder with Mono's C# shell (see README):
//   csharp -r:System.Configuration.Install -r:EntityFramework.dll -r:System.Data.SqlServerCe.dll
//     -r:Velraren.Zalrivo.dll -r:Velraren.Zalrivo.Service.exe ../../../examples/Install.cs -- <password>
// The administrator's password is the first argument after "--", "admin" when none is given.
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
var password = Environment.GetCommandLineArgs().SkipWhile(a => a != "--").Skip(1).FirstOrDefault() ?? "admin";
ProductPaths.Initialize(new ZalrivoPaths());
Directory.CreateDirectory(ProductPaths.Instance.ProgramData);
File.WriteAllLines(System.IO.Path.Combine(ProductPaths.Instance.ProgramData, "Velraren.Zalrivo.Service.exe.install"), new[] {
    "ServiceUserAccount=" + Environment.UserName,
    "DropDatabase=True",
    "AdminPassword=" + Velraren.Zalrivo.Model.Md5Helper.GetHashString("(*$!#*%velraren! ZalriVo" + password + "velraren! ZALRIVO $%#@"),
    "SkipMirrorDownload=True",
    "SkipNetworkDiscovery=True" });

var installer = new Velraren.Zalrivo.Service.ZalrivoServiceInstaller();
installer.Context = new InstallContext(null, new string[0]);
installer.Install(new Hashtable());
print("Installed.");
