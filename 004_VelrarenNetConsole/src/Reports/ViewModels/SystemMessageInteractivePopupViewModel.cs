/*
 * Keeps a short-lived popup list of incoming system messages, driven by events from the message
 * manager. A received message replaces the entry with the same MessageId in place, or is appended,
 * and each arrival shows the popup and starts the 20-second timer. A read message is removed from
 * the list. When the timer ticks, the popup hides and the whole list is cleared, whether or not
 * the messages were read. The commands only forward to the manager, so the list changes only when
 * the manager raises its events.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.Services;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

namespace Velraren.Net.Console.Reports.ViewModels
{
	public class SystemMessageInteractivePopupViewModel : ViewModelBase
	{
		private readonly ISystemMessageManager _systemMessageManager;
		private readonly DispatcherTimer _timer;
		private ObservableCollection<SystemMessageViewModel> _systemMessages;
		private bool _isShown;
		private ICommand _showDetailCommand;
		private ICommand _closeMessageCommand;

		public ObservableCollection<SystemMessageViewModel> SystemMessages
		{
			// Created lazily; if the setter is given null, the next get creates a new empty
			// collection.
			get { return _systemMessages ?? (_systemMessages = new ObservableCollection<SystemMessageViewModel>()); }
			set
			{
				_systemMessages = value;
				RaisePropertyChanged("SystemMessages");
			}
		}

		public bool IsShown
		{
			get { return _isShown; }
			set
			{
				_isShown = value;
				RaisePropertyChanged("IsShown");
			}
		}

		public ICommand ShowDetailCommand
		{
			get { return _showDetailCommand ?? (_showDetailCommand = new DelegateCommand<SystemMessageViewModel>(ShowDetail)); }
		}

		public ICommand CloseMessageCommand
		{
			get { return _closeMessageCommand ?? (_closeMessageCommand = new DelegateCommand<SystemMessageViewModel>(CloseSystemMessage)); }
		}

		public SystemMessageInteractivePopupViewModel(ISystemMessageManager systemMessageManager)
		{
			_systemMessageManager = systemMessageManager;
			_systemMessageManager.SystemMessageRecieved += OnSystemMessageRecieved;
			_systemMessageManager.SystemMessageRead += OnSystemMessageRead;

			_timer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(20)};
			_timer.Tick += OnTick;
		}

		private void OnSystemMessageRecieved(object sender, SystemMessageRecievedEventArgs e)
		{
			if(e.SystemMessage == null)
				return;

			// Matching on MessageId keeps at most one entry per message, which the SingleOrDefault
			// in RemoveMessage relies on; a repeat arrival replaces the old entry at the same
			// position.
			var index = SystemMessages.IndexOf(x => x.SystemMessage.MessageId == e.SystemMessage.MessageId);
			if(index != -1)
			{
				SystemMessages[index] = new SystemMessageViewModel(e.SystemMessage);
			}
			else
			{
				SystemMessages.Add(new SystemMessageViewModel(e.SystemMessage));
			}
			Show();
		}

		private void OnTick(object sender, EventArgs e)
		{
			// Tick ends the display period, so the timer stops and every shown message is dropped
			// together.
			Hide();
		}

		private void Hide()
		{
			_timer.Stop();
			IsShown = false;
			SystemMessages.Clear();
		}

		private void Show()
		{
			IsShown = true;
			_timer.Start();
		}

		private void ShowDetail(SystemMessageViewModel viewModel)
		{
			_systemMessageManager.ShowMessageDetail(viewModel.SystemMessage);
		}

		private void CloseSystemMessage(SystemMessageViewModel viewModel)
		{
			// Nothing is removed here; the entry disappears only when the manager raises
			// SystemMessageRead and OnSystemMessageRead runs.
			_systemMessageManager.MarkMessageAsRead(viewModel.SystemMessage);
		}

		private void OnSystemMessageRead(object sender, SystemMessageRecievedEventArgs e)
		{
			if(e.SystemMessage == null)
				return;

			RemoveMessage(e.SystemMessage);
		}

		void RemoveMessage(SystemMessage systemMessage)
		{
			// SingleOrDefault returns null when the message is not shown, for example after the
			// timer cleared the list, and in that case nothing is removed.
			var messageViewModel = SystemMessages.SingleOrDefault(x => x.SystemMessage.MessageId == systemMessage.MessageId);
			if(messageViewModel != null)
			{
				SystemMessages.Remove(messageViewModel);
			}
		}
	}
}
