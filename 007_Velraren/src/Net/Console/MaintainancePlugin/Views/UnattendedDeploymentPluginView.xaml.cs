#region

using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.MaintainancePlugin.ViewModels;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin.Views
{
    public partial class UnattendedDeploymentPluginView : UserControl
    {
        /// <summary>
        /// Binds to the UnattendedDeploymentPluginViewModel that the plug-in panel sets as data
        /// context.
        /// </summary>
        public UnattendedDeploymentPluginView()
        {
            InitializeComponent();
        }

        private UnattendedDeploymentPluginViewModel ViewModel
        {
            get { return DataContext as UnattendedDeploymentPluginViewModel; }
        }

        /// <summary>
        /// A password box's text cannot be bound, so the stored password is copied in when the view
        /// model arrives.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
                pwdPassword.Password = ViewModel.Password ?? string.Empty;
        }

        /// <summary>
        /// Each edit of the password box is written back to the view model.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
                ViewModel.Password = pwdPassword.Password;
        }
    }
}
