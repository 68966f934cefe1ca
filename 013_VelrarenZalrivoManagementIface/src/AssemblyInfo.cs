using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Velraren.Zalrivo.Management.Iface")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyProduct("Velraren.Zalrivo.Management.Iface")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: ComVisible(false)]

[assembly: Guid("81e45b96-bc5a-44c7-a569-d6969fd3174c")]

[assembly: AssemblyVersion("1.0.620.15")]
[assembly: AssemblyFileVersion("1.0.620.15")]
