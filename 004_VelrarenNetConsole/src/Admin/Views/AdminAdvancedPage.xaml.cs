using System;
using System.Windows;
using System.Windows.Navigation;

namespace Velraren.Net.Console.Admin.Views
{
    /// <summary>
    /// The advanced admin page, which AdminPage navigates to after its warning: the licence, the
    /// update mirror, the product's information and the signed-in user's settings. Each view
    /// creates its view model.
    /// </summary>
    public partial class AdminAdvancedPage
    {
        public AdminAdvancedPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            // As on the admin page: the warning's confirmation lasts only between the two admin
            // pages.
            if (e.Uri.OriginalString != "/Admin/Views/AdminPage.xaml"
                && e.Uri.OriginalString != "/Admin/Views/AdminAdvancedPage.xaml")
            {
                ZalrivoApplication.Current.AdminAdvancedConfirmed = false;
            }

            // As the admin page does with its users' view model: the views never release their view
            // models, and the mirror's ends its subscription when disposed.
            foreach (FrameworkElement view in new FrameworkElement[] { viewSubscription, viewMirror, viewAbout, viewUserSettings })
            {
                if (view.DataContext != null)
                {
                    ((IDisposable)view.DataContext).Dispose();
                    view.DataContext = null;
                }
            }

            base.OnNavigatingFrom(e);
        }
    }
}
