// Stand-in for the XAML namespace mapping of Silverlight's System.Windows.Controls.Navigation, which
// puts Page in the SDK XAML namespace (the console's XAML writes sdk:Page). Silverlight does not run
// here: the console compiles against WPF, which does not run under Mono.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk", "System.Windows.Controls.Navigation")]
