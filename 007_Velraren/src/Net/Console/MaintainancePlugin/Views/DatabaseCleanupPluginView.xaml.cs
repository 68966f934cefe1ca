#region

using System.Windows.Controls;
using Velraren.Net.Console.MaintainancePlugin.ViewModels;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.Views
{
    public partial class DatabaseCleanupPluginView : UserControl
    {
        /// <summary>
        /// The view model is this view's data context.
        /// </summary>
        public DatabaseCleanupPluginViewModel ViewModel
        {
            // Null when the data context is unset or holds another type, since as does not throw.
            get { return DataContext as DatabaseCleanupPluginViewModel; }
            set { DataContext = value; }
        }

        public DatabaseCleanupPluginView()
        {
            InitializeComponent();
        }
    }
}
