/*
 * Code-behind for the network list control. When either Ctrl key is released, it turns off
 * multi-selection on the list view model reached through the catalog view model in its
 * DataContext.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Velraren.Net.Console.Network.ViewModels;

namespace Velraren.Net.Console.Network.Views
{
    public partial class NetworkListView : UserControl
    {
        public NetworkListView()
        {
            InitializeComponent();
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                ComputerCatalogViewModel catalogViewModel = DataContext as ComputerCatalogViewModel;
                // If the DataContext is unset or of another type, the as-cast gives null and the
                // key release is ignored.
                if(catalogViewModel != null)
                {
                    catalogViewModel.NetworkListViewModel.MultiSelectionAllowed = false;
                }
            }
        }
    }
}
