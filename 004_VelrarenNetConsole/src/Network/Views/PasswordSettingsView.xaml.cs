using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.Network.ViewModels;

namespace Velraren.Net.Console.Network.Views
{
    public partial class PasswordSettingsView : UserControl
    {
        /// <summary>
        /// The constructor only loads the XAML.
        /// </summary>
        public PasswordSettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A password box's text cannot be bound, so each entry is handed to the settings view
        /// model (the DataContext), which compares the two and keeps the hash.
        /// </summary>
        private void OnEnteredPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((PasswordSettingsViewModel)DataContext).EnteredPassword = pwdEnteredPassword.Password;
        }

        private void OnReenteredPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((PasswordSettingsViewModel)DataContext).ReenteredPassword = pwdReenteredPassword.Password;
        }
    }
}
