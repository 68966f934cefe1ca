/*
 * Active Directory job configuration page; its bindings come from a view model built over the
 * assigned job's native properties.
 */
using Velraren.Net.Console.Iface;
using Velraren.Net.Console.MaintainancePlugin.ViewModels;

namespace Velraren.Net.Console.MaintainancePlugin
{
    public partial class ActiveDirectoryPluginConfig : PluginConfig
    {
        public ActiveDirectoryPluginConfig()
        {
            InitializeComponent();
        }

        public override void OnJobAssigned()
        {
            // With no job assigned, DataContext keeps whatever it held before.
            if (Job != null)
            {
                DataContext = new ActiveDirectoryPluginViewModel(Job.NativeProperties);
            }
        }
    }
}
