/*
 * Builds the configuration control and, once a job is assigned, binds its embedded view to a view
 * model wrapping that job.
 */
namespace Velraren.Net.Console.ScanPlugin {
    using System.Windows.Controls;

    public partial class ScanPluginConfig : Iface.PluginConfig {

        public ScanPluginConfig() {
            this.InitializeComponent();
        }

        public override void OnJobAssigned() {
            // With no job, the view keeps its existing DataContext.
            if (this.Job != null) {
                this.ScanPluginConfigView.DataContext = new ViewModels.ScanPluginConfigViewModel(this.Job);
            }
        }
    }
}
