// Stand-in for the XAML namespace mapping of the Silverlight Toolkit, whose controls the console's XAML
// takes from the toolkit XAML namespace (toolkit:Accordion). Silverlight does not run here: the console
// compiles against WPF, which does not run under Mono.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/toolkit", "System.Windows.Controls")]
