using System.Windows.Controls;
using Velraren.Net.Console.Jobs.ViewModels;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Jobs.Views
{
    /// <summary>
    /// Shows one job run's per-computer results.
    /// </summary>
    public partial class JobSessionDetailView : ChildWindow
    {
        public JobSessionDetailView(JobSessionDataItem jobSession)
        {
            InitializeComponent();
            // The view model loads the run's results for the session it is given.
            DataContext = new JobSessionDetailViewModel(jobSession);
        }
    }
}
