#region

using System.Windows.Controls;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.Views
{
    public partial class EmailBasedDeploymentPluginView : UserControl
    {
        /// <summary>
        /// Binds to the EmailBasedDeploymentPluginViewModel that the plug-in panel sets as data
        /// context.
        /// </summary>
        public EmailBasedDeploymentPluginView()
        {
            InitializeComponent();
        }
    }
}
