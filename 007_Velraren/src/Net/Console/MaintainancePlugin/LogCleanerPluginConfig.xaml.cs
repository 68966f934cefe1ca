/*
 * Configuration view for the log cleaner job. Once a job is assigned, it builds a
 * LogCleanupPluginViewModel from the job's native properties and sets it on View.ViewModel.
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
    public partial class LogCleanerPluginConfig : PluginConfig
    {
        public LogCleanerPluginConfig()
        {
            InitializeComponent();

        }

        public override void OnJobAssigned()
        {
            // With no job, the previous view model stays in place.
            if (Job != null)
                View.ViewModel = new LogCleanupPluginViewModel(Job.NativeProperties);
        }
    }
}
