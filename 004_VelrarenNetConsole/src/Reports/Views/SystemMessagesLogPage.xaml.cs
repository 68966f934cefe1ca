/*
 * Navigation page whose log view model, built over the shared SystemMessageManager in the
 * constructor, is disposed and dropped when the user navigates away.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Velraren.Net.Console.Reports.ViewModels;

namespace Velraren.Net.Console.Reports.Views
{
    public partial class SystemMessagesLogPage
    {
        public SystemMessagesLogPage()
        {
            InitializeComponent();
            DataContext = new SystemMessagesLogViewModel(ZalrivoApplication.Current.SystemMessageManager);
        }

        // Executes when the user navigates to this page.
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            ((IDisposable)DataContext).Dispose();
            // Dropping the disposed view model stops the page's bindings from reading from it.
            DataContext = null;
            base.OnNavigatedFrom(e);
        }
    }
}
