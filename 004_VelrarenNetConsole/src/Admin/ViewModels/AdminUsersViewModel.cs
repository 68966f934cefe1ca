using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Velraren.Net.Console.Admin.Views;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{
    /// <summary>
    /// Lists the console's users for the admin page, edits one in the user dialog and deletes one.
    /// The list is loaded from the server, and again after each edit or deletion; AdminPage
    /// disposes the view model when navigating away.
    /// </summary>
    public class AdminUsersViewModel : ViewModelBase
    {
        private ObservableCollection<User> _users;
        private ICommand _editUserCommand;
        private ICommand _deleteUserCommand;

        public ObservableCollection<User> Users
        {
            get { return _users ?? (_users = new ObservableCollection<User>()); }
            set
            {
                _users = value;
                RaisePropertyChanged("Users");
            }
        }

        public ICommand EditUserCommand
        {
            get { return _editUserCommand ?? (_editUserCommand = new DelegateCommand<User>(EditUser)); }
        }

        public ICommand DeleteUserCommand
        {
            get { return _deleteUserCommand ?? (_deleteUserCommand = new DelegateCommand<User>(DeleteUser)); }
        }

        public AdminUsersViewModel()
        {
            LoadUsers();
        }

        private void LoadUsers()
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

        /// <summary>
        /// The dialog edits the listed user itself; the list is read again when it closes, so it
        /// shows what the server holds, also after a cancelled edit.
        /// </summary>
        private void EditUser(User user)
        {
            var dialog = new UserDetailView(user);
            dialog.Closed += (sender, e) => LoadUsers();
            dialog.Show();
        }

        private void DeleteUser(User user)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.DeleteUserCompleted += OnDeleteUserCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.DeleteUserAsync(user);
        }

        private void OnDeleteUserCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.DeleteUserCompleted -= OnDeleteUserCompleted;

            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
            }
            LoadUsers();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A reply that arrives after the page is left is no longer handled.
                ZalrivoApplication.ZalrivoConnectionPoint.GetUsersCompleted -= OnGetUsersCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.DeleteUserCompleted -= OnDeleteUserCompleted;
            }
            base.Dispose(disposing);
        }
    }
}
