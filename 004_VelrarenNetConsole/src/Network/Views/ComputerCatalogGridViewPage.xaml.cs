/*
 * Code-behind for a page that shows nodes in a grid bound to a ComputerCatalogViewModel. It opens
 * the login window whenever the page loads, or a login succeeds, without a logged-in session.
 */
using System.Linq;
using System.Windows.Controls;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Network.ViewModels;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;
namespace Velraren.Net.Console.Network.Views
{
	public partial class ComputerCatalogGridViewPage
	{
		public ComputerCatalogViewModel ViewModel { get; set;}

		public ComputerCatalogGridViewPage()
		{
			InitializeComponent();
			ViewModel = new ComputerCatalogViewModel();
			DataContext = ViewModel;
			Loaded += ComputerCatalogPage_Loaded;
			// This application-wide subscription ties the page to the application until
			// OnNavigatingFrom removes the handler.
			ZalrivoApplication.Current.LoginSuccess += LoginSuccessHandler;
		}

		private void LoginSuccessHandler()
		{
			ComputerCatalogPage_Loaded(this, new System.Windows.RoutedEventArgs());
		}

		protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
		{
			// Unsubscribing before disposal means a later login no longer runs this page's check.
			ZalrivoApplication.Current.LoginSuccess -= LoginSuccessHandler;
			ViewModel.Dispose();
			ViewModel = null;
			base.OnNavigatingFrom(e);
		}

		private void ComputerCatalogPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (!ZalrivoApplication.Current.IsLogged)
			{
				LoginWindow.ShowWindow();
			}
		}

		/// <summary>
		/// Cast throws if any selected item is not a Node. SelectedNodes is replaced on every
		/// selection change rather than edited in place.
		/// </summary>
		private void OnDataGridNodesSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Create a list
			ViewModel.SelectedNodes = grdNodes.SelectedItems.Cast<Node>().ToObservableCollection();
		}

	}
}
