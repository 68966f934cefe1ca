/*
 * Code-behind that only loads the actions view's XAML through InitializeComponent, adding no
 * logic.
 */
namespace Velraren.Net.Console.ScanPlugin.Views {
    using System.Windows.Controls;

    public partial class ActionsSettingsView : UserControl {

        public ActionsSettingsView() {
            InitializeComponent();
        }
    }
}
