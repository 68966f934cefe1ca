/*
 * Shows the dashboard and its VPS version grid, and hands over to the login window when no user is
 * logged in. On load with a logged-in user, the grid gets an empty observable collection, the page
 * subscribes to version updates, and it requests the dashboard help steps, which are shown through
 * the help manager. A later login success replays the same load path. Each complete version update
 * replaces the grid's rows in place. Unloading detaches the load, login and version-update
 * handlers, and navigating away disposes the status view's data context.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Navigation;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.Management.Iface;

#endregion

namespace Velraren.Net.Console.Dashboard.Views
{
    #region

    #endregion

    public partial class DashboardPage
    {
        public DashboardPage()
        {
            InitializeComponent();
            Loaded += DashboardPage_Loaded;
            Unloaded += OnUnloaded;
            // Subscribed in the constructor rather than on load, so a login that completes while
            // the page is already shown still runs the load path; OnUnloaded detaches it.
            ZalrivoApplication.Current.LoginSuccess += LoginSuccessHandler;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= DashboardPage_Loaded;
            ZalrivoApplication.Current.LoginSuccess -= LoginSuccessHandler;
            ZalrivoApplication.ZalrivoConnectionPoint.VpsVersionsUpdateReceived -= ZalrivoConnectionPoint_VpsVersionsUpdateReceived;
        }

        private void DashboardPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (ZalrivoApplication.Current.IsLogged)
            {
                // The update handler only refills whatever collection sits here, so creating a new
                // one on each load starts the grid empty.
                VpsVersionGrid.DataContext = new ObservableCollection<VpsVersionDataItem>();
                ZalrivoApplication.ZalrivoConnectionPoint.VpsVersionsUpdateReceived += ZalrivoConnectionPoint_VpsVersionsUpdateReceived;

                // One-shot subscription: OnGetHelpStepsCompleted detaches itself when the reply
                // arrives.
                ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += OnGetHelpStepsCompleted;
                ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("dashboard");
            }
            else
            {
                LoginWindow.ShowWindow();
            }
        }

        private void OnGetHelpStepsCompleted(object sender, GetHelpStepsCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= OnGetHelpStepsCompleted;
            if (e.Error == null)
            {
                // A failed request shows no help and reports nothing.
                ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
            }
        }

        private void LoginSuccessHandler()
        {
            // Replays the load logic with a placeholder event argument, so after login the grid
            // and help steps are set up just as on a normal load.
            DashboardPage_Loaded(this, new RoutedEventArgs());
        }

        private void ZalrivoConnectionPoint_VpsVersionsUpdateReceived(object sender,
                                                                  VpsVersionsUpdateReceivedEventArgs e)
        {
            // Cancelled or failed updates, an unbound grid and a null version list all leave the
            // current rows untouched; only a complete result replaces them.
            if (e.Cancelled) return;
            if (e.Error != null) return;

            var coll = VpsVersionGrid.DataContext as ObservableCollection<VpsVersionDataItem>;
            if (coll == null) return;

            if (e.updatedVersions == null) return;

            // Clearing and refilling keeps the same collection bound to the grid, so the view
            // updates through collection change notifications instead of a new DataContext.
            coll.Clear();
            foreach (var item in e.updatedVersions)
            {
                coll.Add(item);
            }
        }

        /// <summary>
        /// Disposes the view model that SystemStatusView creates for itself before navigation
        /// continues, which requires that DataContext to implement IDisposable.
        /// </summary>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            ((IDisposable)SystemStatusView.DataContext).Dispose();
            base.OnNavigatingFrom(e);
        }
    }
}
