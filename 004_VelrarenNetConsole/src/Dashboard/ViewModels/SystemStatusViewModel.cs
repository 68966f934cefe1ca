using System.Collections.ObjectModel;
using System.Linq;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Net.Console.Dashboard.ViewModels
{
	public class SystemStatusViewModel : ViewModelBase
	{
		private ObservableCollection<SystemStatusDataItem> _systemStatuses;

		public ObservableCollection<SystemStatusDataItem> SystemStatuses
		{
			get { return _systemStatuses ?? (_systemStatuses = new ObservableCollection<SystemStatusDataItem>()); }
			set
			{
				_systemStatuses = value; 
				RaisePropertyChanged("SystemStatuses");
			}
		}

		/// <summary>
		/// Subscribes to status pushes at once when logged in, otherwise after the first successful
		/// login. The handler unhooks itself so a later login does not subscribe twice.
		/// </summary>
		public SystemStatusViewModel()
		{
			// register to Login in case user is not already logged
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
			ZalrivoApplication.Current.LoginSuccess -= OnLoginSuccess;
			RegisterServices();
		}

		private void RegisterServices()
		{
			ZalrivoApplication.ZalrivoConnectionPoint.DashboardSystemStatusChangedReceived += OnSystemStatusUpdateReceived;
			ZalrivoApplication.ZalrivoConnectionPoint.DashboardSubscribeSystemStatusChangedAsync(true);
		}

		/// <summary>
		/// An error is shown but does not stop processing of any statuses in the same message.
		/// </summary>
		private void OnSystemStatusUpdateReceived(object sender, DashboardSystemStatusChangedReceivedEventArgs e)
		{
			if (e.Error != null)
			{
				new ErrorWindow(e.Error).Show();
			}
			if (e.updatedStatus != null)
			{
				foreach (SystemStatusDataItem statusUpdated in e.updatedStatus)
				{
					// Updates merge by NodeStatusGroup: a known group's item is replaced (the
					// library's item tells no one of a changed count), a new group is added.
					// SingleOrDefault throws if the collection ever holds two items with the same group.
					SystemStatusDataItem status = SystemStatuses.SingleOrDefault(x => x.NodeStatusGroup == statusUpdated.NodeStatusGroup);
					if (status != null)
					{
						SystemStatuses[SystemStatuses.IndexOf(status)] = statusUpdated;
					}
					else
					{
						SystemStatuses.Add(statusUpdated);
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unhooking and unsubscribing keeps the server from pushing to, and the connection
				// point from keeping alive, a disposed model.
				ZalrivoApplication.ZalrivoConnectionPoint.DashboardSystemStatusChangedReceived -= OnSystemStatusUpdateReceived;
				ZalrivoApplication.ZalrivoConnectionPoint.DashboardSubscribeSystemStatusChangedAsync(false); 
			}
			base.Dispose(disposing);
		}
	}
}
