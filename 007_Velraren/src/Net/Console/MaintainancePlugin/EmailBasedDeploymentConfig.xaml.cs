/*
 * Configuration view for the email-based deployment job. Once a job is assigned, it binds a new
 * view model built from the job's native properties as the DataContext.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Iface;
using Velraren.Net.Console.MaintainancePlugin.ViewModels;
using Velraren.Zalrivo.MaintainancePlugin.Iface;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin
{
    public partial class EmailBasedDeploymentConfig : PluginConfig
    {
        public EmailBasedDeploymentConfig()
        {
            InitializeComponent();
        }

        public override void OnJobAssigned()
        {
            // With no job, the previous DataContext is left unchanged.
            if (Job != null)
                DataContext = new EmailBasedDeploymentPluginViewModel(Job.NativeProperties);
        }
    }
} 
