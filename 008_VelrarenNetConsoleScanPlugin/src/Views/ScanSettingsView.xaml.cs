/*
 * Code-behind whose constructor only loads the scan settings view's XAML through
 * InitializeComponent.
 */
namespace Velraren.Net.Console.ScanPlugin.Views {
    using System.Windows.Controls;

    public partial class ScanSettingsView : UserControl {

        public ScanSettingsView() {
            this.InitializeComponent();
        }
    }
}
