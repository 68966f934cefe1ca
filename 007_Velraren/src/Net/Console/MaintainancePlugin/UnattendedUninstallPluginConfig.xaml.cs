/*
 * Code-behind for the unattended uninstall configuration view. It only loads its markup and does
 * not override OnJobAssigned, so no view model is attached here.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.MaintainancePlugin.Iface;

#endregion

namespace Velraren.Net.Console.MaintainancePlugin
{
    public partial class UnattendedUninstallPluginConfig : PluginConfig
    {
        public UnattendedUninstallPluginConfig()
        {
            InitializeComponent();
        }
    }
} 
