/*
 * Backs an editable list of email addresses and keeps it in sync with one semicolon-separated
 * expression. The constructor splits the expression into entries. Any change to the collection
 * rebuilds the expression from the non-empty entries through UpdateChanges, which also keeps a
 * blank entry at the end for typing. Addresses picked in the EmailSelector dialog are added as a
 * batch while the selectingEmails flag holds UpdateChanges off, and then the expression is rebuilt
 * once.
 */
using System;
using Velraren.Net.Console.MaintainancePlugin.ViewModels;
using System.Windows.Input;
using Velraren.Net.Console.Infrastructure.Commands;
using System.Collections.Specialized;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Infrastructure.Events;
using System.Collections.Generic;
using System.Linq;
using Velraren.Net.Console.MaintainancePlugin.Controls;

namespace Velraren.Net.Console.MaintainancePlugin.Controls
{
    using System.Collections.ObjectModel;
    using Velraren.Net.Console.Infrastructure.Common;

    public class EmailListViewModel : ViewModelBase
    {
        #region fields
        private ObservableCollection<EmailAddressViewModel> _emailAdresses;
        private string _emailsExpression;
        private ICommand _addEmailAddressCommand;
        private ICommand _removeEmailAddressCommand;
        private ICommand _updateChangesCommand;
        private ICommand _selectEmailsFromNetworkCommand;
        #endregion
        #region properties
        /// <summary>
        /// The getter creates an empty collection through the setter, so even a lazily made
        /// collection gets the CollectionChanged handler, and every add or remove triggers
        /// UpdateChanges.
        /// </summary>
        public ObservableCollection<EmailAddressViewModel> EmailAddresses
        {
            get
            {
                if (_emailAdresses == null)
                {
                    EmailAddresses = new ObservableCollection<EmailAddressViewModel>();
                }
                return _emailAdresses;
            }
            set
            {
                _emailAdresses = value;
                _emailAdresses.CollectionChanged += OnEmailAdressesCollectionChanged;
                RaisePropertyChanged("EmailAdresses");
            }
        }

        public string EmailsExpression
        {
            get { return _emailsExpression; }
            set
            {
                _emailsExpression = value;
                RaisePropertyChanged("EmailsExpression");
            }
        }

        /// <summary>
        /// Returns false for an empty list, so AddEmailAddress appends an entry when there are none
        /// yet.
        /// </summary>
        public bool IsLastItemEmpty
        {
            get
            {
                var itemViewModel = EmailAddresses.LastOrDefault();

                if (itemViewModel == null)
                {
                    return false;
                }

                return itemViewModel.IsEmpty;
            }
        }

        public ICommand AddEmailAddressCommand
        {
            get
            {
                if (_addEmailAddressCommand == null)
                {
                    _addEmailAddressCommand = new DelegateCommand<object>(exe => AddEmailAddress());
                }
                return _addEmailAddressCommand;
            }
        }

        public ICommand RemoveEmailAddressCommand
        {
            get
            {
                if (_removeEmailAddressCommand == null)
                {
                    // The command parameter is the EmailAddressViewModel to drop; removing it
                    // raises CollectionChanged, which rebuilds the expression.
                    _removeEmailAddressCommand = new DelegateCommand<EmailAddressViewModel>(RemoveEmailAddress);
                }

                return _removeEmailAddressCommand;
            }
        }

        public ICommand UpdateChangesCommand
        {
            get
            {
                if (_updateChangesCommand == null)
                {
                    // Lets the view push edits made inside an entry, since changing an entry's
                    // text does not change the collection and so raises no CollectionChanged.
                    _updateChangesCommand = new DelegateCommand<object>(exe => UpdateChanges());
                }

                return _updateChangesCommand;
            }
        }

        public ICommand SelectEmailsFromNetworkCommand
        {
            get
            {
                if (_selectEmailsFromNetworkCommand == null)
                {
                    _selectEmailsFromNetworkCommand = new DelegateCommand<object>(exe => SelectEmailsFromNetwork());
                }

                return _selectEmailsFromNetworkCommand;
            }
        }

        public override bool IsValid
        {
            get
            {
                // All returns true on an empty list, so in that case validity rests on the base
                // class alone.
                return EmailAddresses.All(x => x.IsValid) && base.IsValid;
            }
        }

        #endregion //properties
        #region constructors
        public EmailListViewModel(string emailsExpression)
        {
            EmailsExpression = emailsExpression;

            // Example: "a@x;b@x" yields two entries, while a null or empty expression leaves the
            // list empty until the blank entry below is added.
            if (!string.IsNullOrEmpty(EmailsExpression))
            {
                var emails = EmailsExpression.Split(';');
                EmailAddresses = emails.Select(email => new EmailAddressViewModel(email)).ToObservableCollection();
            }

            // Appends the trailing blank entry; the Add raises CollectionChanged, so UpdateChanges
            // already runs during construction.
            AddEmailAddress();
        }
        #endregion

        #region methods
        private void AddEmailAddress(string email)
        {
            // A trailing empty slot is filled in place instead of appending. Setting Address
            // raises no CollectionChanged, so callers must run UpdateChanges themselves, as
            // SelectEmailsFromNetwork does.
            if (IsLastItemEmpty)
            {
                var item = EmailAddresses.LastOrDefault();
                if (item != null)
                {
                    item.Address = email;
                }
            }
            else
            {
                EmailAddresses.Add(new EmailAddressViewModel(email));
            }
        }

        private void AddEmailAddress()
        {
            if (!IsLastItemEmpty)
            {
                AddEmailAddress(string.Empty);
            }
        }

        private void RemoveEmailAddress(EmailAddressViewModel emailAddress)
        {
            EmailAddresses.Remove(emailAddress);
        }

        /// <summary>
        /// Set while the selector's addresses are added, so each Add does not rebuild the
        /// expression and append another blank entry partway through the batch.
        /// </summary>
        private bool selectingEmails = false;

        private void UpdateChanges()
        {
            if (selectingEmails) return;

            // Example: entries "a", "b" and a trailing one whose IsEmpty is true give "a;b".
            EmailsExpression = string.Join(";", EmailAddresses.Where(x => !x.IsEmpty).Select(x => x.Address));

            // Keeps a blank entry at the end as a slot for the next address.
            if (!IsLastItemEmpty)
            {
                AddEmailAddress();
            }
        }


        private void SelectEmailsFromNetwork()
        {
            var selector = new EmailSelector();
            // Show does not block, so the result is handled in the Closed handler; it counts only
            // when DialogResult is true and Emails is not null.
            selector.Show();
            selector.Closed += (sender, e) =>
            {
                if (selector.DialogResult.HasValue && selector.DialogResult.Value && selector.Emails != null)
                {
                    selectingEmails = true;
                    foreach (var email in selector.Emails)
                    {
                        AddEmailAddress(email);
                    }
                    selectingEmails = false;
                    // One rebuild after the batch, which also picks up an address written into a
                    // reused blank slot.
                    UpdateChanges();
                }
            };
        }

        private void OnEmailAdressesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateChanges();
        }
        #endregion
    }
}
