using Velraren.Net.Console.Iface;
using Velraren.Net.Console.MaintainancePlugin.ViewModels;

namespace Velraren.Net.Console.MaintainancePlugin
{
    /// <summary>
    /// The panel of the database size check job (the server's DatabaseSizeCheckPlugin names it):
    /// the warning percent, the console warning and the e-mail recipients.
    /// </summary>
    public partial class DatabaseSizePluginConfig : PluginConfig
    {
        public DatabaseSizePluginConfig()
        {
            InitializeComponent();
        }

        public override void OnJobAssigned()
        {
            if (Job != null)
                DataContext = new DatabaseSizeCheckPluginViewModel(Job.NativeProperties);
        }
    }
}
