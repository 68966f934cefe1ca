using System.Collections.ObjectModel;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{
    /// <summary>
    /// Lists the console's users for the admin page. The list is loaded once from the server;
    /// AdminPage disposes the view model when navigating away.
    /// </summary>
    public class AdminUsersViewModel : ViewModelBase
    {
        private ObservableCollection<User> _users;

        public ObservableCollection<User> Users
        {
            get { return _users ?? (_users = new ObservableCollection<User>()); }
            set
            {
                _users = value;
                RaisePropertyChanged("Users");
            }
        }

        public AdminUsersViewModel()
        {
            // Paired with NotifyWorkDone in the completion handler, so the busy state lasts until
            // the service replies.
            BusyIndicator.NotifyWorkStarted();
            ZalrivoApplication.ZalrivoConnectionPoint.GetUsersCompleted += OnGetUsersCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetUsersAsync();
        }

        private void OnGetUsersCompleted(object sender, GetUsersCompletedEventArgs e)
        {
            // The handler detaches itself first, so it runs once per request and the long-lived
            // connection point does not keep this view model alive.
            ZalrivoApplication.ZalrivoConnectionPoint.GetUsersCompleted -= OnGetUsersCompleted;

            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
            }
            else if (e.Result != null)
            {
                Users = e.Result;
            }

            BusyIndicator.NotifyWorkDone();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A reply that arrives after the page is left is no longer handled.
                ZalrivoApplication.ZalrivoConnectionPoint.GetUsersCompleted -= OnGetUsersCompleted;
            }
            base.Dispose(disposing);
        }
    }
}
