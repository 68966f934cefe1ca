using Velraren.Net.Console.Infrastructure.Events;
using Velraren.Net.Console.Jobs.ViewModels;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Jobs.Views
{
    /// <summary>
    /// The job dialog, which the jobs page opens: a new job when it is given none, else the given
    /// job as the server holds it.
    /// </summary>
    public partial class JobDetailView
    {
        public JobDetailViewModel ViewModel { get; private set; }

        public JobDetailView(Job job)
        {
            InitializeComponent();
            ViewModel = new JobDetailViewModel(job, true);
            ViewModel.CloseDialogRequested += ViewModel_CloseDialogRequested;
            DataContext = ViewModel;
        }

        private void ViewModel_CloseDialogRequested(object sender, CloseDialogRequestedEventArgs e)
        {
            // Detached before setting DialogResult, which closes the dialog, so the save's later
            // request has no effect.
            ViewModel.CloseDialogRequested -= ViewModel_CloseDialogRequested;
            DialogResult = e.DialogResult;
        }
    }
}
