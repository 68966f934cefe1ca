/*
 * Decides whether the console page can show its plugin host, and reads the web.config section that
 * names the settings file. On each load the page fetches that section for its application path. It
 * builds a service configuration from the named file, or a default one if that throws. It then
 * checks in turn that a service URL exists, that the service reports running, and that the URL
 * answers an HTTP request. The first failed check hides the host and shows the error panel with a
 * message. The section class keeps its property list and read-only flag in static fields shared by
 * all instances.
 */
using System;
using System.Configuration;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Velraren.Net.Console.Web
{
    public class ConsoleMain : Page
    {
        protected HtmlHead Head1;
        protected HtmlForm mainForm;
        protected HtmlGenericControl silverlightControlHost;
        protected Panel ErrorPanel;
        protected Button RefreshButton;
        protected Label ExceptionLabel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Create returns null when opening the configuration throws, or when the section is
            // absent at both the application and root level.
            var config = ZalrivoWebserviceConfigurationSection.Create(Request.ApplicationPath);
            Zalrivo.Util.IZalrivoWebserviceConfiguration configMarker;
            // Any exception while building the marker-file configuration switches to the default
            // configuration, so the checks below still run.
            try
            {
                configMarker = new Zalrivo.Util.ServiceConfigurationMarkerFile(config.SettingsFileName);
            }
            catch (Exception)
            {
                configMarker = new Zalrivo.Util.DefaultServiceConfiguration();
            }
            ServerUrl = configMarker.ServiceUrl;
            // Each failed check returns right after DisablePage, so only the first failure's
            // message is shown.
            if (String.IsNullOrEmpty(ServerUrl))
            {
                DisablePage("Server url is empty");
                return;
            }
            
            if (!configMarker.ServiceRunning)
            {
                DisablePage("Service not running.");
                return;
            }
            var webClient = new WebClient();
            try
            {
                // The downloaded bytes are discarded; only success matters. Only WebException is
                // caught here, so other exceptions from the request propagate out of Page_Load.
                webClient.DownloadData(ServerUrl);
            }
            catch (WebException)
            {
                DisablePage("Can't connect to server");
            }
        }

        protected string ServerUrl { get; set; }

        /// <summary>
        /// Besides swapping the visible controls, it adds a Refresh header so the browser reloads
        /// the page after 60 seconds and reruns every check.
        /// </summary>
        private void DisablePage(string error)
        {
            silverlightControlHost.Visible = false;
            ErrorPanel.Visible = true;
            ExceptionLabel.Text = error;
            //refresh after 60s
            Response.AddHeader("Refresh", "60");
        }

        protected void RefreshButtonClick(object sender, EventArgs e)
        {
            // Redirecting to the page's own URL makes the browser send a fresh GET, so Page_Load
            // runs all checks again. Passing true ends the current response at once.
            Page.Response.Redirect(Page.Request.Url.ToString(), true);
        }
    }

    public sealed class ZalrivoWebserviceConfigurationSection : ConfigurationSection
    {
        private const string SettingsFileLocation = "SettingsFileLocation";
        private const string SectionName = "ZalrivoWebserviceConfigurationSection";

        private static ConfigurationProperty _SettingsFileLocation = new ConfigurationProperty(SettingsFileLocation, typeof(string));

        private static ConfigurationPropertyCollection _Properties;
        private static bool _ReadOnly;

        readonly static string DefaultWebserviceConfigurationLocation = String.Empty;

        /// <summary>
        /// Every construction replaces the shared static collection with a new one holding the
        /// single SettingsFileLocation property.
        /// </summary>
        public ZalrivoWebserviceConfigurationSection()
        {
            var configurationPropertyCollection = new ConfigurationPropertyCollection();
            configurationPropertyCollection.Add(_SettingsFileLocation);

            _Properties = configurationPropertyCollection;
        }

        private void ThrowIfReadOnly(string propertyName)
        {
            if (IsReadOnly)
                throw new ConfigurationErrorsException("The property " + propertyName + " is read only.");
        }

        /// <summary>
        /// Looks in the configuration for applicationPath first. Passing null to
        /// OpenWebConfiguration then falls back to the root web configuration.
        /// </summary>
        public static ZalrivoWebserviceConfigurationSection Create(string applicationPath)
        {
            try
            {
                Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(applicationPath);
                ZalrivoWebserviceConfigurationSection section = config.Sections.Get(SectionName) as ZalrivoWebserviceConfigurationSection;
                if (section == null)
                {
                    config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(null);
                    section = config.Sections.Get(SectionName) as ZalrivoWebserviceConfigurationSection;
                }
                return section;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies only SettingsFileName into an existing section, or adds the given section when
        /// none exists, then writes the file. Any exception, including the setter's read-only
        /// error, is rethrown wrapped in ConfigurationErrorsException.
        /// </summary>
        public static void Save(ZalrivoWebserviceConfigurationSection section, string applicationPath)
        {
            try
            {
                Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(applicationPath);
                var currentSection = (ZalrivoWebserviceConfigurationSection) config.Sections.Get(SectionName);
                if (currentSection != null)
                {
                    currentSection.SettingsFileName = section.SettingsFileName;
                }
                else
                {
                    config.Sections.Add(SectionName, section);
                }
                config.Save();
            }
            catch (Exception e)
            {
                // A failed save reaches the page instead of being dropped.
                throw new ConfigurationErrorsException("The settings could not be saved.", e);
            }
        }

        /// <summary>
        /// The flag is static, so once any instance reaches this point, the SettingsFileName setter
        /// throws on every instance.
        /// </summary>
        protected override object GetRuntimeObject()
        {
            _ReadOnly = true;
            return base.GetRuntimeObject();
        }

        /// <summary>
        /// Assigned values must be 1 to 60 characters long.
        /// </summary>
        [StringValidator(MinLength = 1, MaxLength = 60)]
        public string SettingsFileName
        {
            get
            {
                object value = base[SettingsFileLocation];
                // An unset value falls back to DefaultWebserviceConfigurationLocation instead of
                // returning null.
                if (value == null)
                {
                    return DefaultWebserviceConfigurationLocation;
                }
                else
                {
                    return (string)value;
                }
            }
            set
            {
                ThrowIfReadOnly(SettingsFileLocation);
                base[SettingsFileLocation] = value;
            }
        }

        /// <summary>
        /// Returns the collection built by the most recently constructed instance.
        /// </summary>
        protected override ConfigurationPropertyCollection Properties
        {
            get
            {
                return _Properties;
            }
        }

        private bool IsReadOnly
        {
            get
            {
                return _ReadOnly;
            }
        }
    }
}
