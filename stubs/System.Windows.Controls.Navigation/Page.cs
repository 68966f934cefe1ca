// Stand-in for Silverlight's navigation Page (System.Windows.Controls.Page in
// System.Windows.Controls.Navigation.dll). Silverlight does not run here: the console compiles against
// WPF, which does not run under Mono. It derives from WPF's Page; it sits in the namespace
// System.Windows.Controls.Navigation because a second System.Windows.Controls.Page would clash with
// WPF's (CS0433). WPF's Page has no OnNavigatedTo, OnNavigatingFrom or OnNavigatedFrom, so this one
// calls them from the events of the NavigationService (Frame or NavigationWindow) that shows the page,
// passing on WPF's own event arguments (System.Windows.Navigation).
using System.Windows.Navigation;

namespace System.Windows.Controls.Navigation
{
    public class Page : System.Windows.Controls.Page
    {
        private NavigationService _navigationService;

        public Page()
        {
            ListenForArrival();
        }

        // Executes when the page becomes the content of a navigation service.
        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        // Executes when a navigation away from this page is asked for; e.Cancel stops it.
        protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }

        // Executes when another content has replaced this page.
        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        // The page learns which navigation service shows it from the application's Navigated event:
        // a service raises it for the page it has just navigated to, before the page is loaded.
        private void ListenForArrival()
        {
            if (Application.Current != null)
            {
                Application.Current.Navigated += OnApplicationNavigated;
            }
        }

        private void OnApplicationNavigated(object sender, NavigationEventArgs e)
        {
            if (e.Content != this)
            {
                return;
            }

            Application.Current.Navigated -= OnApplicationNavigated;

            var frame = e.Navigator as Frame;
            var window = e.Navigator as NavigationWindow;
            _navigationService = frame != null ? frame.NavigationService : window != null ? window.NavigationService : null;
            if (_navigationService != null)
            {
                _navigationService.Navigating += OnServiceNavigating;
                _navigationService.Navigated += OnServiceNavigated;
            }

            OnNavigatedTo(e);
        }

        private void OnServiceNavigating(object sender, NavigatingCancelEventArgs e)
        {
            if (_navigationService.Content == this)
            {
                OnNavigatingFrom(e);
            }
        }

        private void OnServiceNavigated(object sender, NavigationEventArgs e)
        {
            if (e.Content == this)
            {
                // A refresh or a fragment navigation within this page.
                OnNavigatedTo(e);
                return;
            }

            _navigationService.Navigating -= OnServiceNavigating;
            _navigationService.Navigated -= OnServiceNavigated;
            _navigationService = null;

            // A page kept alive in the journal can be navigated to again.
            if (KeepAlive)
            {
                ListenForArrival();
            }

            OnNavigatedFrom(e);
        }
    }
}
