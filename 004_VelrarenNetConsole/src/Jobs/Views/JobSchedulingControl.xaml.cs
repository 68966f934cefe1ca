/*
 * Code-behind for a user control whose constructor only loads its XAML layout; it adds no state or
 * logic.
 */
namespace Velraren.Net.Console.Jobs.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class JobSchedulingControl : UserControl
    {
        #region Constructor and Loading
        public JobSchedulingControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
