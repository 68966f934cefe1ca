/*
 * Backs a dialog for picking email addresses from two user lists loaded from the server: one from
 * the directory and one of the application's own users. The constructor starts both requests. Each
 * completion handler detaches itself, keeps the old (initially empty) list on error or
 * cancellation, and otherwise replaces its list with only the entries that have an email. The
 * chosen addresses live in SelectedEmails, which the add and remove commands change one string at
 * a time.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.MaintainancePlugin.Controls
{
    public class EmailSelectorViewModel : DialogViewModelBase
    {
        private ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo> _activeDirectoryUsers;
        private ObservableCollection<User> _zalrivoUsers;
        private ICommand _addEmailCommand;
        private ICommand _removeEmailCommand;
        private ObservableCollection<string> _selectedEmails;

        public EmailSelectorViewModel()
        {
            // Each handler is attached before its request starts, so the completion event always
            // finds it.
            ZalrivoApplication.ZalrivoConnectionPoint.ActiveDirectoryGetUsersCompleted += OnActiveDirectoryGetUsersCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.ActiveDirectoryGetUsersAsync();
            ZalrivoApplication.ZalrivoConnectionPoint.GetUsersCompleted += OnGetUsersCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetUsersAsync();
        }

        private void OnGetUsersCompleted(object sender, Velraren.Net.Console.ZalrivoServiceConnectionPoint.GetUsersCompletedEventArgs e)
        {
            // The handler detaches before looking at the result, so it runs at most once per
            // subscription, even when the request failed.
            ZalrivoApplication.ZalrivoConnectionPoint.GetUsersCompleted -= OnGetUsersCompleted;
            if (e.Error != null || e.Cancelled)
                return;
            // Users with a null or empty Email are dropped; from three users where one has no
            // email, two remain.
            ZalrivoUsers = e.Result.Where(x => !string.IsNullOrEmpty(x.Email)).ToObservableCollection();
        }

        private void OnActiveDirectoryGetUsersCompleted(object sender, Velraren.Net.Console.ZalrivoServiceConnectionPoint.ActiveDirectoryGetUsersCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.ActiveDirectoryGetUsersCompleted -= OnActiveDirectoryGetUsersCompleted;
            if (e.Error != null || e.Cancelled)
                return;
            ActiveDirectoryUsers = e.Result.Where(x => !string.IsNullOrEmpty(x.EmailAddress)).ToObservableCollection();
        }

        public ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo> ActiveDirectoryUsers
        {
            // The collection is created on first read, so bindings never see null before the
            // request returns.
            get { return _activeDirectoryUsers ?? (_activeDirectoryUsers = new ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo>()); }
            set
            {
                _activeDirectoryUsers = value;
                RaisePropertyChanged("ActiveDirectoryUsers");
            }
        }

        public ObservableCollection<User> ZalrivoUsers
        {
            get { return _zalrivoUsers ?? (_zalrivoUsers = new ObservableCollection<User>()); }
            set
            {
                _zalrivoUsers = value;
                RaisePropertyChanged("ZalrivoUsers");
            }
        }

        public ICommand AddEmailCommand
        {
            // The command is built once and reused; its parameter is the address to add.
            get { return _addEmailCommand ?? (_addEmailCommand = new DelegateCommand<string>(AddEmail)); }
        }

        public ICommand RemoveEmailCommand
        {
            get { return _removeEmailCommand ?? (_removeEmailCommand = new DelegateCommand<string>(RemoveEmail)); }
        }

        public ObservableCollection<string> SelectedEmails
        {
            get { return _selectedEmails ?? (_selectedEmails = new ObservableCollection<string>()); }
            set
            {
                _selectedEmails = value;
                RaisePropertyChanged("SelectedEmails");
            }
        }

        private void AddEmail(string email)
        {
            // The Contains check keeps the list free of duplicates: adding the same address twice
            // leaves one entry.
            if (!SelectedEmails.Contains(email))
                SelectedEmails.Add(email);
        }

        private void RemoveEmail(string email)
        {
            // Removing an address that is not selected changes nothing.
            if (SelectedEmails.Contains(email))
                SelectedEmails.Remove(email);
        }
    }
}
