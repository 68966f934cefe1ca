// Stand-in for the Silverlight Toolkit's PieSeries (System.Windows.Controls.DataVisualization.Charting,
// System.Windows.Controls.DataVisualization.Toolkit.dll). Silverlight does not run here: the console
// compiles against WPF, which does not run under Mono and has no charts. The console's XAML only names
// the series inside its chart, so it is a plain control.

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class PieSeries : Control
    {
    }
}
