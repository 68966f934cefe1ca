/*
 * An ASP.NET page for showing and editing the settings file name stored in a custom configuration
 * section. On first load it fills the text box from that section. On save it reads the section
 * again, or creates one if none exists, then copies the text box value into it and passes it to
 * the section's Save.
 */
using System;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Velraren.Net.Console.Web
{
    public class WebConfig : Page
    {
        /// <summary>
        /// Opened once per page instance; it is used only to register a newly created section.
        /// </summary>
        private readonly Configuration _configuration;

        protected HtmlForm form1;
        protected TextBox textWebServerIdFile;
        protected Button buttonWebConfigSave;

        public WebConfig()
        {
            _configuration = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(System.Web.HttpRuntime.AppDomainAppVirtualPath);
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            var config = ZalrivoWebserviceConfigurationSection.Create(Request.ApplicationPath);
            if (config == null)
                return;
            // Skipped on postback so the user's typed value is still there when saveWebConfig
            // reads the text box.
            if (!Page.IsPostBack)
            {
                textWebServerIdFile.Text = config.SettingsFileName;
            }
        }

        protected void saveWebConfig(object sender, EventArgs e)
        {
            ZalrivoWebserviceConfigurationSection config = ZalrivoWebserviceConfigurationSection.Create(Request.ApplicationPath);
            if (config == null)
            {
                config = new ZalrivoWebserviceConfigurationSection();
                // The new section is added only if the configuration opened, but Save runs in both
                // cases.
                if (_configuration != null)
                    _configuration.Sections.Add("ZalrivoWebserviceConfigurationSection", config);
            }
            
            config.SettingsFileName = textWebServerIdFile.Text;
            ZalrivoWebserviceConfigurationSection.Save(config, Request.ApplicationPath);
        }
    }
}
