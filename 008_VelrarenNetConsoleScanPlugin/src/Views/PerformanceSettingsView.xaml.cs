/*
 * Code-behind that only initializes the performance view's XAML-declared components in its
 * constructor.
 */
namespace Velraren.Net.Console.ScanPlugin.Views {
    using System.Windows.Controls;

    public partial class PerformanceSettingsView : UserControl {

        public PerformanceSettingsView() {
            this.InitializeComponent();
        }
    }
}
