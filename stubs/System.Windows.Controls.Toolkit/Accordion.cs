// Stand-in for the Silverlight Toolkit's Accordion and AccordionItem (System.Windows.Controls,
// System.Windows.Controls.Toolkit.dll). Silverlight does not run here: the console compiles against
// WPF, which does not run under Mono and has no accordion. The console's XAML only names them and puts
// a list into each item, so the accordion is a WPF ItemsControl of items that are
// HeaderedContentControls.
namespace System.Windows.Controls
{
    public class Accordion : ItemsControl
    {
    }

    public class AccordionItem : HeaderedContentControl
    {
    }
}
