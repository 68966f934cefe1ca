/*
 * Code-behind for the admin page. On load, and again whenever the application reports a successful
 * login, it opens the login window if nobody is logged in and requests the "admin" help steps.
 * When that request succeeds, the steps go to the help manager. The link to the advanced page goes
 * through a warning dialog until the user confirms once. That confirmation is kept on the
 * application and cleared when navigating anywhere other than the two admin pages. Leaving the
 * page unhooks its handlers and disposes the users view's data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Admin.ViewModels;

namespace Velraren.Net.Console.Admin.Views
{
    public partial class AdminPage
    {
        #region Private Fields

        /// <summary>
        /// Kept in a field so the Closed handler can read the dialog's result and unhook itself.
        /// </summary>
        AdminWarningDialog _warningDialog;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AdminPage"/> class.
        /// </summary>
        public AdminPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(AdminPage_Loaded);
            // This is an application-level event, so it is removed in OnNavigatingFrom to stop a
            // page that has been left from reacting to later logins.
            ZalrivoApplication.Current.LoginSuccess += LoginSuccessHandler;
        }
        #endregion

        #region Methods

        private void LoginSuccessHandler()
        {
            // Reuses the load logic; that method does not read the sender or the arguments.
            AdminPage_Loaded(this, new RoutedEventArgs());
        }

        private void AdminPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!ZalrivoApplication.Current.IsLogged)
            {
                Controls.LoginWindow.ShowWindow();
            }

            // Subscribed before each request and removed again when the response arrives.
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted += OnGetHelpStepsCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsAsync("admin");
        }

        private void OnGetHelpStepsCompleted(object sender, Velraren.Net.Console.ZalrivoServiceConnectionPoint.GetHelpStepsCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.GetHelpStepsCompleted -= OnGetHelpStepsCompleted;
            // Help is shown only for a call that succeeded and was not cancelled; failed responses
            // are dropped without notice.
            if (e.Error == null && !e.Cancelled)
            {
                ZalrivoApplication.Current.HelpManager.TryShowHelp(e.Result);
            }
        }

        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            // Moving between the admin and advanced admin pages keeps the confirmation. Any other
            // target clears it, so the warning appears again next time.
            if (e.Uri.OriginalString != "/Admin/Views/AdminPage.xaml"
                && e.Uri.OriginalString != "/Admin/Views/AdminAdvancedPage.xaml")
            {
                ZalrivoApplication.Current.AdminAdvancedConfirmed = false;
            }

            this.Loaded -= new RoutedEventHandler(AdminPage_Loaded);
            ZalrivoApplication.Current.LoginSuccess -= LoginSuccessHandler;

            // The users view creates its own view model, which is disposed here and detached
            // before leaving.
            if (viewUsers.DataContext != null)
            {
                ((IDisposable)viewUsers.DataContext).Dispose();
                viewUsers.DataContext = null;
            }

            base.OnNavigatingFrom(e);
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ZalrivoApplication.Current.AdminAdvancedConfirmed)
            {
                _warningDialog = new AdminWarningDialog();
                _warningDialog.Closed += WarningDialog_Closed;
                _warningDialog.Show();
            }
            else
            {
                ZalrivoApplication.Current.MainFrame.Navigate(new Uri("/Admin/Views/AdminAdvancedPage.xaml", UriKind.Relative));
            }
        }


        void WarningDialog_Closed(object sender, EventArgs e)
        {
            _warningDialog.Closed -= WarningDialog_Closed;
            // DialogResult is a nullable bool, and only an explicit true confirms. A result of
            // false or null leaves the flag unchanged and stays on this page.
            if (_warningDialog.DialogResult == true)
            {
                ZalrivoApplication.Current.AdminAdvancedConfirmed = true;
                ZalrivoApplication.Current.MainFrame.Navigate(new Uri("/Admin/Views/AdminAdvancedPage.xaml", UriKind.Relative));
            }
        }
        #endregion
    }
}
