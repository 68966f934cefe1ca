/*
 * Shows the reports archive and opens the login window whenever the page loads without a logged-in
 * user. It runs the same check after every successful login. Navigating away detaches both
 * handlers and disposes the view model.
 */
using System.Windows.Controls;
using System.Windows.Navigation;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Reports.ViewModels;

namespace Velraren.Net.Console.Reports.Views
{
    public partial class ReportsArchivePage
    {
        public ReportsArchiveViewModel ViewModel { get; set; }

        public ReportsArchivePage()
        {
            InitializeComponent();
            ViewModel = new ReportsArchiveViewModel();
            DataContext = ViewModel;
            Loaded += OnLoaded;
            ZalrivoApplication.Current.LoginSuccess += LoginSuccessHandler;
        }
        void LoginSuccessHandler()
        {
            // Runs the same login check as on load, passing this page and empty event args.
            OnLoaded(this, new System.Windows.RoutedEventArgs());
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);

            Loaded -= OnLoaded;
            // LoginSuccess belongs to the application-wide object. Without this line that object
            // would keep referencing the page and keep calling its handler after navigation.
            ZalrivoApplication.Current.LoginSuccess -= LoginSuccessHandler;

            // The view model is disposed on every navigation away. The page does not create a new
            // one, so it is not meant to be reused afterwards.
            ViewModel.Dispose();
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!ZalrivoApplication.Current.IsLogged)
            {
                LoginWindow.ShowWindow();
            }
        }
    }
}
