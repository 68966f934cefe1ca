// Stand-in for Silverlight's HyperlinkButton (System.Windows). Silverlight does not run here: the
// console compiles against WPF, which does not run under Mono and has no HyperlinkButton. The console
// only sets Content and handles Click, so it is a WPF Button.
namespace System.Windows.Controls
{
    public class HyperlinkButton : Button
    {
    }
}
