/*
 * Registers the connection test executable as a Windows service when it is run through the
 * installer framework. The constructor builds a process installer and a service installer and adds
 * both to Installers. Before installation, the username and password values from the install
 * context are passed with the process installer to ServiceInstallUtil.SetupAccount, so the account
 * is settled before the child installers run.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Conntest
{
    /// <summary>
    /// Service installer
    /// </summary>
    [RunInstaller(true)]
    public class ConnectionTestServiceInstaller : Installer
    {
        private IContainer components;

        private ServiceProcessInstaller _serviceProcessInstaller;
        private ServiceInstaller _serviceInstaller;

        /// <summary>
        /// Connection test service initializer
        /// </summary>
        public ConnectionTestServiceInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the named install-context parameter. It returns an empty string when the key is
        /// absent, because the lookup gives null and ToString throws, or when no context is set.
        /// </summary>
        public String GetContextParameter(String key)
        {
            string sValue = "";
            try
            {
                sValue = Context.Parameters[key].ToString();
            }
            catch
            {
                sValue = "";
            }

            return sValue;
        }

        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);

            // Both values are trimmed, so surrounding spaces never reach the account setup; absent
            // keys arrive here as empty strings.
            String sUserName = GetContextParameter("username").Trim();
            String sPassword = GetContextParameter("password").Trim();

            ServiceInstallUtil.SetupAccount(_serviceProcessInstaller, sUserName, sPassword);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ConnectionTestServiceInstaller));
            _serviceProcessInstaller = new ServiceProcessInstaller();
            _serviceInstaller = new ServiceInstaller();
            // 
            // _serviceProcessInstaller
            // 
            this._serviceProcessInstaller.Password = null;
            this._serviceProcessInstaller.Username = null;
            // 
            // _serviceInstaller
            // 
            this._serviceInstaller.Description = resources.GetString("_serviceInstaller.Description");
            this._serviceInstaller.ServiceName = "velraren! Administration Console Connection Tester";
            // 
            // ConnectionTestServiceInstaller
            // 
            this.Installers.AddRange(new Installer[] {
            this._serviceProcessInstaller,
            this._serviceInstaller});

        }
        #endregion
    }
}
