using System;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Iface;
using Velraren.Net.Console.Services;
using Velraren.Net.Console.Shell.Views;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console
{
    /// <summary>
    /// The console's application, which its host starts. The start parameters name the server's
    /// console address (ServerUrl=, as the web host's page passes it) and the web root of the
    /// reports (WebRootPath=). The generated client is created for that address, the shell is
    /// shown and the login window asks for the user; the screens read the session from here.
    /// </summary>
    public class ZalrivoApplication : Application
    {
        private Uri _serverUrl;

        public static ZalrivoConnectionPointServerClient ZalrivoConnectionPoint { get; private set; }

        public static new ZalrivoApplication Current
        {
            get { return (ZalrivoApplication)Application.Current; }
        }

        public event Action LoginSuccess;
        public event EventHandler<EditionChangedEventArgs> EditionChanged;

        public bool IsLogged { get; private set; }
        public User CurrentUser { get; private set; }
        public bool AdminAdvancedConfirmed { get; set; }
        public string WebRootPath { get; private set; }
        public Frame MainFrame { get; private set; }
        public IHelpManager HelpManager { get; private set; }
        public ISystemMessageManager SystemMessageManager { get; private set; }

        public MultiTemplateFormatter MultiTemplateFormatter { get; private set; }

        /// <summary>
        /// The console's start: the command line holds the start parameters.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new ZalrivoApplication().Run();
        }

        public ZalrivoApplication()
        {
            MultiTemplateFormatter = new MultiTemplateFormatter(typeof(Strings.Strings));
            Startup += OnStartup;
        }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            _serverUrl = new Uri(StartParameter(e.Args, "ServerUrl"));
            WebRootPath = StartParameter(e.Args, "WebRootPath") ?? AppDomain.CurrentDomain.BaseDirectory;
            Connect();

            // The shell's system message popup listens to the manager from its start.
            SystemMessageManager = new SystemMessageManager();
            var shell = new MainPage();
            MainFrame = shell.MainFrame;
            HelpManager = shell.helpControl;
            MainWindow = new Window { Content = shell };
            MainWindow.Show();

            LoginWindow.ShowWindow();
        }

        private static string StartParameter(string[] args, string name)
        {
            return args.Where(arg => arg.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase))
                       .Select(arg => arg.Substring(name.Length + 1)).FirstOrDefault();
        }

        /// <summary>
        /// The server's console endpoint is WCF over net.tcp without security.
        /// </summary>
        private void Connect()
        {
            ZalrivoConnectionPoint = new ZalrivoConnectionPointServerClient(new NetTcpBinding(SecurityMode.None),
                                                                            new EndpointAddress(_serverUrl));
        }

        /// <summary>
        /// The login window hands the server's answer on: the session is logged in and the
        /// screens that wait for it start.
        /// </summary>
        public void OnLoggedIn(LoginInfo loginInfo)
        {
            IsLogged = true;
            CurrentUser = loginInfo.LoggedUser;
            if (CurrentUser != null && CurrentUser.LanguageCode != null)
                ChangeLanguage(CurrentUser.LanguageCode);

            if (LoginSuccess != null)
                LoginSuccess();
            if (EditionChanged != null)
                EditionChanged(this, new EditionChangedEventArgs(loginInfo.Edition));
            // The frame opens the menu's first page for the new session.
            MainFrame.Navigate(new Uri("/Dashboard/Views/DashboardPage.xaml", UriKind.Relative));
        }

        public void Logout()
        {
            IsLogged = false;
            CurrentUser = null;
            AdminAdvancedConfirmed = false;
        }

        /// <summary>
        /// A new connection replaces the old one, and the login window asks again.
        /// </summary>
        public void Reconnect()
        {
            ZalrivoConnectionPoint.Abort();
            Connect();
            LoginWindow.ShowWindow();
        }

        public void ChangeLanguage(string languageCode)
        {
            var culture = new CultureInfo(languageCode);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            Strings.Strings.Culture = culture;
        }
    }
}
