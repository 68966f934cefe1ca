#region

using System.Windows.Controls;
using Velraren.Net.Console.MaintainancePlugin.ViewModels;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.Views
{
    public partial class LogCleanupPluginView : UserControl
    {
        /// <summary>
        /// The view model is this view's data context.
        /// </summary>
        public LogCleanupPluginViewModel ViewModel
        {
            // The as cast gives null rather than throwing when the data context is another type.
            get { return DataContext as LogCleanupPluginViewModel; }
            set { DataContext = value; }
        }

        public LogCleanupPluginView()
        {
            InitializeComponent();
        }
    }
}
