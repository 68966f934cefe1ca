/*
 * Warning dialog where OK sets DialogResult true and Cancel sets it false, which also closes the
 * ChildWindow; the admin page reads that result afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Velraren.Net.Console.Admin.Views
{
    public partial class AdminWarningDialog : ChildWindow
    {
        public AdminWarningDialog()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
