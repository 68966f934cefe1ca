// Stand-in for the XAML namespace mapping of Silverlight's core assembly, where HyperlinkButton sits in
// the default XAML namespace: the console's XAML writes <HyperlinkButton> with no prefix. Silverlight
// does not run here: the console compiles against WPF, which does not run under Mono; this maps WPF's
// default XAML namespace to this assembly's System.Windows.Controls too, whose types WPF lacks.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls")]
