/*
 * Code-behind that loads the configuration view's XAML; its DataContext is set by the containing
 * control.
 */
namespace Velraren.Net.Console.ScanPlugin.Views {
    using System.Windows.Controls;

    public partial class ScanPluginConfigView : UserControl {

        public ScanPluginConfigView() {
            this.InitializeComponent();
        }
    }
}
