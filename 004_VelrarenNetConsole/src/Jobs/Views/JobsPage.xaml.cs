using System;
using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.Jobs.ViewModels;
using Velraren.Zalrivo.Model;
using Velraren.Net.Console.Strings;
using Velraren.Net.Console.Controls;
using System.Windows.Data;
using System.Globalization;

namespace Velraren.Net.Console.Jobs.Views
{
    /// <summary>
    /// Jobs page
    /// </summary>
    public partial class JobsPage
    {
        /// <summary>
        /// This is used as a data context in xaml.
        /// </summary>
        public JobsViewModel ViewModel
        {
            get
            {
                return this.DataContext as JobsViewModel;
            }
        }

        /// <summary>
        /// Creates a new <see cref="JobsPage"/> instance.
        /// </summary>
        public JobsPage()
        {            
            InitializeComponent();

            var viewModel = new JobsViewModel();
            this.DataContext = viewModel;

            Loaded += JobsPage_Loaded;
            // The page subscribes to an application-wide event, so it stays referenced by the
            // application until the handler is removed in OnNavigatingFrom.
            ZalrivoApplication.Current.LoginSuccess += LoginSuccessHandler;
        }

        private void JobsPage_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on first load and again after every successful login, so the login window
            // appears only while the user is not logged in.
            if (!ZalrivoApplication.Current.IsLogged)
            {
                LoginWindow.ShowWindow();
            }
        }

        /// <summary>
        /// Unhooks both handlers and disposes the view model when the user leaves the page, so a
        /// page left behind does not react to later logins.
        /// </summary>
        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
            Loaded -= JobsPage_Loaded;
            ZalrivoApplication.Current.LoginSuccess -= LoginSuccessHandler;
            ViewModel.Dispose();
        }

        private void LoginSuccessHandler()
        {
            // Repeats the load-time login check, using a fresh event argument because the handler
            // ignores it.
            JobsPage_Loaded(this, new RoutedEventArgs());
        }
    }

    /// <summary>
    /// Shows a job session's run time as its end time minus its start time; a job history row
    /// (JobSessionDataItem) is read as the session of its times.
    /// </summary>
    public class JobSessionToRunTimeConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            JobSession js = value as JobSession;
            JobSessionDataItem item = value as JobSessionDataItem;
            if (item != null)
                js = new JobSession { StartTime = item.StartTime, EndTime = item.EndTime };
            if (js != null)
            {
                // A session missing either time, such as one still running, shows nothing.
                if (js.StartTime.HasValue && js.EndTime.HasValue)
                {
                    TimeSpan? spn = js.EndTime - js.StartTime;
                    // For example, a start of 10:00:00 and an end of 11:30:05 give "01:30:05";
                    // whole days are not shown.
                    return spn.Value.ToString(@"hh\:mm\:ss");
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Nothing else but one way binding
            throw new NotSupportedException("TwoWay binding is not supported with JobSessionToRunTimeConverter");
        }
    }
}
