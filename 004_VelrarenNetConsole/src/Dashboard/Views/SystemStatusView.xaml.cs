/*
 * Builds the system status view and gives it its own SystemStatusViewModel, which DashboardPage
 * disposes when navigating away.
 */
#region

using System.Windows.Controls;
using Velraren.Net.Console.Dashboard.ViewModels;

#endregion

namespace Velraren.Net.Console.Dashboard.Views
{
    #region

    #endregion

    public partial class SystemStatusView
    {
        public SystemStatusView()
        {
            InitializeComponent();
            DataContext = new SystemStatusViewModel();
        }
    }
}
