/*
 * Code-behind for the updates settings view; it only loads its XAML layout.
 */
using System.Windows.Controls;
using Velraren.Net.Console.Network.ViewModels;

namespace Velraren.Net.Console.Network.Views
{
    public partial class UpdatesSettingsView : UserControl
    {
        public UpdatesSettingsView()
        {
            InitializeComponent();
        }
    }
}
