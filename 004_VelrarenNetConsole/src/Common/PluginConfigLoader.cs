using System;
using System.Windows.Threading;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Iface;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// Loads the plug-in panel that a job type names. The type's front end is given as an
    /// assembly name and a class name, e.g. "Velraren.Net.Console.ScanPlugin" and
    /// "ScanPluginConfig"; the plug-in panels are built into the console itself, in the namespace
    /// that the assembly name gives, so the class is looked up there. The panel is created later
    /// on the caller's dispatcher and handed over by PluginConfigLoaded; a panel that cannot be
    /// found or created is shown as an error instead.
    /// </summary>
    public class PluginConfigLoader
    {
        private readonly string _assemblyName;
        private readonly string _typeName;

        public event EventHandler<PluginConfigLoadedEventArgs> PluginConfigLoaded;

        public PluginConfigLoader(string assemblyName, string typeName)
        {
            _assemblyName = assemblyName;
            _typeName = typeName;
        }

        public void LoadPluginAsync()
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(LoadPlugin));
        }

        private void LoadPlugin()
        {
            PluginConfig control;
            try
            {
                control = (PluginConfig)Activator.CreateInstance(FindPluginType());
            }
            catch (Exception ex)
            {
                new ErrorWindow(ex).Show();
                return;
            }

            var handler = PluginConfigLoaded;
            if (handler != null)
            {
                handler(this, new PluginConfigLoadedEventArgs(control));
            }
        }

        private Type FindPluginType()
        {
            string fullName = _assemblyName + "." + _typeName;
            Type type = typeof(PluginConfigLoader).Assembly.GetType(fullName);

            if (type == null || !typeof(PluginConfig).IsAssignableFrom(type))
            {
                throw new TypeLoadException("No plug-in panel " + fullName + " found");
            }
            return type;
        }
    }
}
