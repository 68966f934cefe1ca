using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Admin.ViewModels;

namespace Velraren.Net.Console.Admin.Views
{
    public partial class AdminUsersView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AdminUsersView"/> class.
        /// </summary>
        public AdminUsersView()
        {
            InitializeComponent();

            // Each view instance owns a new view model; AdminPage disposes it and clears it when
            // navigating away.
            this.DataContext = new AdminUsersViewModel(); ;
        }
        #endregion
    }
}
