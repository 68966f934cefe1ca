/*
 * Creates a fresh JobHistoryViewModel as the page's DataContext when the page is constructed, and
 * disposes it once navigation away from the page begins.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Jobs.ViewModels;

namespace Velraren.Net.Console.Jobs.Views
{
    public partial class JobHistoryPage
    {
        #region Properties

        public JobHistoryViewModel ViewModel
        {
            // Yields null whenever DataContext holds anything other than a JobHistoryViewModel,
            // which is why OnNavigatingFrom checks it before disposing.
            get { return DataContext as JobHistoryViewModel; }
        }

        #endregion

        #region Constructor and Loading

        public JobHistoryPage()
        {
            InitializeComponent();
            DataContext = new JobHistoryViewModel();
        }

        #endregion

        #region Protected Methods

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);

            if (ViewModel != null)
                ViewModel.Dispose();
        }

        #endregion
    }
}
