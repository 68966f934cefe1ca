#region

using System.Windows.Controls;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.Views
{
    public partial class ReportsPluginView : UserControl
    {
        /// <summary>
        /// Binds to the ReportsPluginViewModel that the plug-in panel sets as data context.
        /// </summary>
        public ReportsPluginView()
        {
            InitializeComponent();
        }
    }
}
