/*
 * Code-behind whose constructor loads the packers view's XAML; it has no other behavior.
 */
namespace Velraren.Net.Console.ScanPlugin.Views {
    using System.Windows.Controls;

    public partial class PackersSettingsView : UserControl {

        public PackersSettingsView() {
            this.InitializeComponent();
        }
    }
}
