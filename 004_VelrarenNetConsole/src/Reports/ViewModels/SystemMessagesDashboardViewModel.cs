using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Services;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

namespace Velraren.Net.Console.Reports.ViewModels
{
    /// <summary>
    /// Live list of unread system messages; it loads once after login, then follows the manager's
    /// received and read events.
    /// </summary>
    public class SystemMessagesDashboardViewModel : ViewModelBase
    {
        private readonly ISystemMessageManager _systemMessageManager;

        private ObservableCollection<SystemMessageViewModel> _unreadSystemMessages;
        public ObservableCollection<SystemMessageViewModel> UnreadSystemMessages
        {
            get
            {
                if (_unreadSystemMessages == null)
                {
                    _unreadSystemMessages = new ObservableCollection<SystemMessageViewModel>();
                }

                return _unreadSystemMessages;
            }
            set
            {
                _unreadSystemMessages = value;
                RaisePropertyChanged("UnreadSystemMessages");
            }
        }

        private DelegateCommand<SystemMessageViewModel> _markAsReadCommand;
        public ICommand MarkAsReadCommand
        {
            get
            {
                if (_markAsReadCommand == null)
                {
                    _markAsReadCommand = new DelegateCommand<SystemMessageViewModel>(MarkAsRead);
                }

                return _markAsReadCommand;
            }
        }

        private ICommand _showDetailCommand;
        public ICommand ShowDetailCommand
        {
            get
            {
                if (_showDetailCommand == null)
                {
                    _showDetailCommand = new DelegateCommand<SystemMessageViewModel>(ShowDetail);
                }

                return _showDetailCommand;
            }
        }

        public SystemMessagesDashboardViewModel(ISystemMessageManager systemMessageManager)
        {
            _systemMessageManager = systemMessageManager;
            // These handlers are removed in Dispose; without that the manager would keep this view
            // model alive.
            _systemMessageManager.SystemMessageRecieved += OnSystemMessageRecieved;
            _systemMessageManager.SystemMessageRead += OnSystemMessageRead;

            // Before login the server call would be made too early, so loading waits for the first
            // successful login.
            if (!ZalrivoApplication.Current.IsLogged)
            {
                ZalrivoApplication.Current.LoginSuccess += OnLoginSuccess;
            }
            else
            {
                RegisterServices();
            }
        }

        private void OnLoginSuccess()
        {
            // Unhooked so a later login does not load the list again or add a second completion
            // handler.
            ZalrivoApplication.Current.LoginSuccess -= OnLoginSuccess;

            RegisterServices();
        }

        private void RegisterServices()
        {
            BusyIndicator.NotifyWorkStarted();
            ZalrivoApplication.ZalrivoConnectionPoint.GetUnreadSystemMessagesCompleted += OnGetUnreadSystemMessagesCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetUnreadSystemMessagesAsync();
        }

        private void OnGetUnreadSystemMessagesCompleted(object sender, ZalrivoServiceConnectionPoint.GetUnreadSystemMessagesCompletedEventArgs e)
        {
            // Unhooked so the handler runs once per request.
            ZalrivoApplication.ZalrivoConnectionPoint.GetUnreadSystemMessagesCompleted -= OnGetUnreadSystemMessagesCompleted;
            if (e.Error != null)
            {
                BusyIndicator.NotifyWorkDone();
                return;
            }

            // Replaces the whole collection rather than merging, so messages received before this
            // reply are dropped.
            UnreadSystemMessages = e.Result.Select(message => new SystemMessageViewModel(message))
                .ToObservableCollection();

            BusyIndicator.NotifyWorkDone();
        }

        private void OnSystemMessageRecieved(object sender, SystemMessageRecievedEventArgs e)
        {
            if (e.SystemMessage != null)
            {
                // A message already in the list is replaced in place, so a repeat event never adds
                // a duplicate.
                int index = UnreadSystemMessages.IndexOf(x => x.SystemMessage.MessageId == e.SystemMessage.MessageId);
                if (index != -1)
                {
                    UnreadSystemMessages[index] = new SystemMessageViewModel(e.SystemMessage);
                }
                else
                {
                    UnreadSystemMessages.Add(new SystemMessageViewModel(e.SystemMessage));
                }
            }
        }

        private void OnSystemMessageRead(object sender, SystemMessageRecievedEventArgs e)
        {
            // SingleOrDefault throws if two items share a MessageId; OnSystemMessageRecieved keeps
            // ids unique.
            var itemToRemove = UnreadSystemMessages.SingleOrDefault(x => x.SystemMessage.MessageId == e.SystemMessage.MessageId);
            if (itemToRemove != null)
            {
                UnreadSystemMessages.Remove(itemToRemove);
            }
        }

        private void MarkAsRead(SystemMessageViewModel viewModel)
        {
            _systemMessageManager.MarkMessageAsRead(viewModel.SystemMessage);
        }

        private void ShowDetail(SystemMessageViewModel viewModel)
        {
            _systemMessageManager.ShowMessageDetail(viewModel.SystemMessage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _systemMessageManager.SystemMessageRecieved -= OnSystemMessageRecieved;
                _systemMessageManager.SystemMessageRead -= OnSystemMessageRead;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Wraps a SystemMessage for display; subject and text are formatted once here, the other
    /// properties pass through to the message.
    /// </summary>
    public class SystemMessageViewModel : ObservableObject
    {
        private SystemMessage _systemMessage;
        public SystemMessage SystemMessage
        {
            get { return _systemMessage; }
            set
            {
                _systemMessage = value;
                RaisePropertyChanged("SystemMessage");
            }
        }


        public System.DateTime EndDateTime
        {
            get { return SystemMessage.EndDateTime; }
            set
            {
                SystemMessage.EndDateTime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }

        public bool IsRead
        {
            get { return SystemMessage.IsRead; }
            set
            {
                SystemMessage.IsRead = value;
                RaisePropertyChanged("IsRead");
            }
        }

        public int MessageLevel
        {
            get { return SystemMessage.MessageLevel; }
            set
            {
                SystemMessage.MessageLevel = value;
                RaisePropertyChanged("MessageLevel");
            }
        }


        public SystemMessageLevel MessageLevelEnum
        {
            get { return SystemMessage.MessageLevelEnum; }
            set
            {
                SystemMessage.MessageLevelEnum = value;
                RaisePropertyChanged("MessageLevelEnum");
            }
        }

        private string _messageSubject;
        public string MessageSubject
        {
            get { return _messageSubject; }
            set
            {
                _messageSubject = value;
                RaisePropertyChanged("MessageSubject");
            }
        }

        private string _messageText;
        public string MessageText
        {
            get { return _messageText; }
            set
            {
                _messageText = value;
                RaisePropertyChanged("MessageText");
            }
        }

        public string Source
        {
            get { return SystemMessage.Source; }
            set
            {
                SystemMessage.Source = value;
                RaisePropertyChanged("Source");
            }
        }

        public System.DateTime StartDateTime
        {
            get { return SystemMessage.StartDateTime; }
            set
            {
                SystemMessage.StartDateTime = value;
                RaisePropertyChanged("StartDateTime");
            }
        }

        public SystemMessageViewModel(SystemMessage message)
        {
            // Subject and text are formatted together with the same arguments in the current UI
            // culture.
            var formattedMessages = ZalrivoApplication.Current.MultiTemplateFormatter.Format(
                new[] { message.MessageSubject, message.MessageText },
                System.Threading.Thread.CurrentThread.CurrentUICulture,
                message.SystemMessageArguments.Select(x => x.ArgumentValue).ToArray());

            // The formatter must return exactly one string per input template, subject then text.
            if (formattedMessages.Length != 2)
            {
                throw new System.InvalidOperationException("Invalid result count. Should be 2, actual=" + formattedMessages.Length);
            }

            MessageSubject = formattedMessages[0];
            MessageText = formattedMessages[1];
            SystemMessage = message;
        }
    }
}
