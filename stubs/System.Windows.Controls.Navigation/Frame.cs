// Stand-in for Silverlight's navigation Frame (System.Windows.Controls.Frame in
// System.Windows.Controls.Navigation.dll). Silverlight does not run here: the console compiles against
// WPF, which does not run under Mono. WPF's own Frame does the navigating (Navigate(Uri)); this one
// only puts it beside Page in the namespace System.Windows.Controls.Navigation, which the console's
// XAML names for both.
namespace System.Windows.Controls.Navigation
{
    public class Frame : System.Windows.Controls.Frame
    {
    }
}
