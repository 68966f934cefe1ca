using System.Collections.ObjectModel;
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
        private string _password = string.Empty;
        private string _passwordRetype = string.Empty;
        private readonly ObservableCollection<Language> _languages = Language.GetLanguages();

        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged("User");
            }
        }

        /// <summary>
        /// The password as entered, and its repeat below. While the two match, the user's password
        /// hash is the salted hash of it, as the login window sends it; left empty, the user keeps
        /// the password it has.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
                UpdatePassword();
            }
        }

        public string PasswordRetype
        {
            get { return _passwordRetype; }
            set
            {
                _passwordRetype = value;
                RaisePropertyChanged("PasswordRetype");
                UpdatePassword();
            }
        }

        /// <summary>
        /// The languages that the user's language code is chosen from.
        /// </summary>
        public ObservableCollection<Language> Languages
        {
            get { return _languages; }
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
            // A password and a repeat that differ are not saved.
            if (Password != PasswordRetype)
            {
                new ErrorWindow(Strings.Strings.L0511).Show();
                return;
            }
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

        private void UpdatePassword()
        {
            if (Password != string.Empty && Password == PasswordRetype)
            {
                User.PasswordHash = Md5Helper.GetHashString("(*$!#*%velraren! ZalriVo" + Password + "velraren! ZALRIVO $%#@");
            }
        }
    }
}
