// Stand-in for the Silverlight Toolkit's PieSeries (System.Windows.Controls.DataVisualization.Charting,
// System.Windows.Controls.DataVisualization.Toolkit.dll). Silverlight does not run here: the console
// compiles against WPF, which does not run under Mono and has no charts. The console's XAML gives the
// series its items (ItemsSource) and names each item's label (IndependentValuePath) and value
// (DependentValuePath), so it is an items control that lists each item as its label and its value
// where the toolkit draws a slice.
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public class PieSeries : ItemsControl
    {
        public string IndependentValuePath { get; set; }

        public string DependentValuePath { get; set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new MultiBinding
            {
                StringFormat = "{0}: {1}",
                Bindings = { new Binding(IndependentValuePath), new Binding(DependentValuePath) }
            });
            ItemTemplate = new DataTemplate { VisualTree = text };
        }
    }
}
