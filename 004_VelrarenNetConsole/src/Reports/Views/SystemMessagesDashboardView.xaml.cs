/*
 * User control whose dashboard view model, built over the shared SystemMessageManager, lives only
 * while the control is in the visual tree: Unloaded disposes and drops it, and a later Loaded
 * builds a new one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Reports.ViewModels;

namespace Velraren.Net.Console.Reports.Views
{
    public partial class SystemMessagesDashboardView : UserControl
    {
        public SystemMessagesDashboardView()
        {
            InitializeComponent();
            base.Unloaded += OnUnloaded;
            base.Loaded += OnLoaded;
            DataContext = new SystemMessagesDashboardViewModel(ZalrivoApplication.Current.SystemMessageManager);
        }

        /// <summary>
        /// A view loaded again after Unloaded gets a new view model.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext == null)
            {
                DataContext = new SystemMessagesDashboardViewModel(ZalrivoApplication.Current.SystemMessageManager);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ((IDisposable)DataContext).Dispose();
            // A null DataContext is the signal OnLoaded checks, while the first Loaded keeps the
            // view model set in the constructor.
            DataContext = null;
        }
    }
}
