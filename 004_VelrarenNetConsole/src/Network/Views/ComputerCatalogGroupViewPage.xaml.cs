/*
 * Shows a computer catalog page bound to its own view model, and opens the login window when the
 * page loads while no user is logged in; a successful login reruns that same check. Leaving the
 * page detaches the login handler, disposes the view model and sets ViewModel to null.
 */
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Network.ViewModels;

namespace Velraren.Net.Console.Network.Views
{
	public partial class ComputerCatalogGroupViewPage
	{
		public ComputerCatalogViewModel ViewModel { get; set; }
		
		public ComputerCatalogGroupViewPage()
		{
			InitializeComponent();

			ViewModel = new ComputerCatalogViewModel();
			DataContext = ViewModel;

			Loaded += ComputerCatalogPage_Loaded;
			ZalrivoApplication.Current.LoginSuccess += LoginSuccessHandler;
		}

		protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
		{
			// Detaching here stops the application-wide event from keeping a reference to this
			// page after it is left.
			ZalrivoApplication.Current.LoginSuccess -= LoginSuccessHandler;
			ViewModel.Dispose();
			ViewModel = null;
			base.OnNavigatingFrom(e);
		}
		private void LoginSuccessHandler()
		{
			ComputerCatalogPage_Loaded(this, new System.Windows.RoutedEventArgs());
		}

		private void ComputerCatalogPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (!ZalrivoApplication.Current.IsLogged)
				LoginWindow.ShowWindow();
		}
	}
}
