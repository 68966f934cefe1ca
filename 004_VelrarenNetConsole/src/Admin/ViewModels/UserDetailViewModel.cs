using Velraren.Net.Console.Common;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{
    /// <summary>
    /// Dialog view model for creating or editing a console user. A null user starts a new one.
    /// </summary>
    public class UserDetailViewModel : DialogViewModelBase
    {
        private User _user;

        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged("User");
            }
        }

        public UserDetailViewModel(User user)
        {
            IsNew = user == null;
            User = user ?? new User();
        }

        /// <summary>
        /// The user is sent to the server; the dialog closes only when the server reports the
        /// save as done.
        /// </summary>
        protected override void Save()
        {
            ZalrivoApplication.ZalrivoConnectionPoint.SaveUserCompleted += OnSaveUserCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.SaveUserAsync(User);
        }

        private void OnSaveUserCompleted(object sender, SaveUserCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.SaveUserCompleted -= OnSaveUserCompleted;

            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
            }
            else if (e.Result)
            {
                RaiseCloseDialogRequested(true);
            }
        }
    }
}
