using System;
using Velraren.Net.Console.Iface;
using System.Windows.Controls;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// Event args for PlugConfigLoaded event
    /// </summary>
    public class PluginConfigLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets Plugin config control
        /// </summary>
        public PluginConfig Control { get; set; }

        /// <summary>
        /// Creates a new instance of PluginConfigLoadedEventArgs
        /// </summary>
        public PluginConfigLoadedEventArgs(PluginConfig control)
        {
            //We know we are going to receive a PluginConfig control
            this.Control = control;
        }
    }
}
