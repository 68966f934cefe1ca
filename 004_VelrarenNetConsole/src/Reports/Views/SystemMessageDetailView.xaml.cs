/*
 * Child window that shows one SystemMessage through a view model built around it, and is closed by
 * the OK button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Reports.ViewModels;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Reports.Views
{
    public partial class SystemMessageDetailView : ChildWindow
    {
        public SystemMessageDetailView(SystemMessage systemMessage)
        {
            InitializeComponent();
            DataContext = new SystemMessageViewModel(systemMessage);
        }

        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow and reports true to the code that opened
            // it.
            DialogResult = true;
        }
    }
}
