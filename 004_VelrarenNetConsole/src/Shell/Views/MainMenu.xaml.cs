/*
 * Turns a menu selection into navigation: the selected element's Tag holds a relative URI that the
 * application's main frame navigates to, and a separate handler forces a full garbage collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Velraren.Net.Console.Shell.Views
{
    public partial class MainMenu : UserControl
    {

        public MainMenu()
        {
            InitializeComponent();
        }

        private void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var currentSelector = sender as Selector;
            if (currentSelector == null) return;

            var selectedFrameworkElement = currentSelector.SelectedItem as FrameworkElement;
            if (selectedFrameworkElement == null) return;

            // Each selectable item is expected to carry its relative target path in Tag.
            string location = selectedFrameworkElement.Tag.ToString();

            if (ZalrivoApplication.Current.MainFrame != null)
            {
                ZalrivoApplication.Current.MainFrame.Navigate(new Uri(location, UriKind.Relative));
            }
        }


        private void RunGarbageCollector(object sender, RoutedEventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The second pass reclaims objects whose finalizers just ran.
            GC.Collect();
        }

    }
}
