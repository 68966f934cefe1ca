// Stand-in for the Silverlight Toolkit's Chart (System.Windows.Controls.DataVisualization.Charting,
// System.Windows.Controls.DataVisualization.Toolkit.dll). Silverlight does not run here: the console
// compiles against WPF, which does not run under Mono and has no charts. The console's XAML only names
// the chart and puts a series into it, so it is an items control that shows its series, which take the
// chart's data context.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class Chart : ItemsControl
    {
    }
}
