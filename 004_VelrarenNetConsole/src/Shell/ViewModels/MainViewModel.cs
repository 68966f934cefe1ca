/*
 * Shell view model that mirrors the application's current product edition and exposes help and
 * logout commands to the view. The constructor subscribes to the application object's
 * EditionChanged event, and each change is stored in CurrentEdition with a property-change
 * notification before the value is checked against the known editions. Both commands are built
 * lazily and forward their work to the same application object.
 */
using System;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using System.Windows.Input;

namespace Velraren.Net.Console.Shell.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Both command fields stay null until their property is first read.
        /// </summary>
        ICommand _showHelpCommand;
        string _currentEdition;
        ICommand _logoutCommand;

        /// <summary>
        /// Current product edition ("BP" or "BPP", or the server's "EP", "EPP", "EPS" or "EPSP")
        /// </summary>
        public string CurrentEdition
        {
            get { return _currentEdition; }
            set
            {
                _currentEdition = value;
                RaisePropertyChanged("CurrentEdition");
            }
        }

        public ICommand ShowHelpCommand
        {
            get
            {
                // The command is created on the first read and reused afterwards, so every binding
                // gets the same instance; its parameter is ignored.
                if (null == _showHelpCommand)
                {
                    _showHelpCommand = new DelegateCommand<object>(execute => ShowHelp());
                }
                return _showHelpCommand;
            }
        }

        public ICommand LogoutCommand
        {
            get
            {
                if (null == _logoutCommand)
                {
                    _logoutCommand = new DelegateCommand<object>(x => Logout());
                }
                return _logoutCommand;
            }
        }

        public MainViewModel()
        {
            // Once subscribed, the application object's event holds a reference to this instance
            // for as long as the handler stays attached.
            ZalrivoApplication.Current.EditionChanged += new EventHandler<EditionChangedEventArgs>(OnEditionChanged);
        }

        void OnEditionChanged(object sender, EditionChangedEventArgs e)
        {
            // The value is stored and the change is raised before the check below, so an
            // unrecognised edition is still published before the exception reaches whoever raised
            // the event.
            CurrentEdition = e.Edition;
            // The editions of both versions of the model are accepted; any other edition string throws.
            switch (e.Edition)
            {
                case "BP":
                case "BPP":
                case "EP":
                case "EPP":
                case "EPS":
                case "EPSP":
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Uknown Product edition: " + e.Edition);
            }
        }

        private void ShowHelp()
        {
            ZalrivoApplication.Current.HelpManager.ShowHelp();
        }

        private void Logout()
        {
            // Logout runs first and Reconnect second, both on the current application object.
            ZalrivoApplication.Current.Logout();
            ZalrivoApplication.Current.Reconnect();
        }
    }
}
