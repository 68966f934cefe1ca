/*
 * Base for dialog view models that supplies Save and Cancel commands. Their default actions ask
 * the hosting view, through CloseDialogRequested, to close the dialog with a true or false result.
 * Subclasses override Save to do their work and may call the base to close. They override CanSave
 * to enable or disable the Save command, and Cancel to change cancel behavior. IsNew and
 * DisplayTitle are bindable values that raise change notification.
 */
using System;
using System.Windows.Input;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Events;

namespace Velraren.Net.Console.Common
{
    public abstract class DialogViewModelBase : ViewModelBase
    {
        #region Properties

        private bool _isNew;
        public bool IsNew
        {
            get { return _isNew; }
            set { _isNew = value; RaisePropertyChanged("IsNew"); }
        }

        private string _displayTitle;
        public string DisplayTitle
        {
            get { return _displayTitle; }
            set { _displayTitle = value; RaisePropertyChanged("DisplayTitle"); }
        }

        #endregion

        // Define the delegate collection
        public event EventHandler<CloseDialogRequestedEventArgs> CloseDialogRequested = delegate { };

        // A helper method to raise the event
        protected void RaiseCloseDialogRequested(bool? dialogResult)
        {
            // Cache a temporary copy for thread-safety
            var temp = CloseDialogRequested;

            // Is there any delegate attached?
            if (temp != null)
                // Notify any attached delegate by raising the event
                temp(this, new CloseDialogRequestedEventArgs(dialogResult));
        }

        #region Commands

        private ICommand _saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                // canExecute forwards to CanSave, so a subclass override decides whether Save is
                // enabled. The command is built once and then reused.
                if (_saveCommand == null)
                    _saveCommand = new DelegateCommand<object>(
                        execute => Save(),
                        canExecute => CanSave());

                return _saveCommand;
            }
        }

        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new DelegateCommand<object>(execute => Cancel());

                return _cancelCommand;
            }
        }

        protected virtual void Save()
        {
            // A true result tells the view that the dialog was accepted.
            RaiseCloseDialogRequested(true);
        }

        protected virtual bool CanSave()
        {
            return true;
        }

        protected virtual void Cancel()
        {
            // A false result lets the view handling the close request tell cancellation apart from
            // a save.
            RaiseCloseDialogRequested(false);
        }

        #endregion
    }
}
