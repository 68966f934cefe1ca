// Stand-in for the Silverlight GroupBox control (namespace Groupbox, assembly Groupbox). Silverlight does
// not run here: the console compiles against WPF, which does not run under Mono. WPF has its own
// GroupBox, and the console's XAML only names each box and gives it content, so this is WPF's.
namespace Groupbox
{
    public class GroupBox : System.Windows.Controls.GroupBox
    {
    }
}
