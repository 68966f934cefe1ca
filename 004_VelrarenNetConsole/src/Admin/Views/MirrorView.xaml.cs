using System.Windows.Controls;
using Velraren.Net.Console.Admin.ViewModels;

namespace Velraren.Net.Console.Admin.Views
{
    /// <summary>
    /// The update mirror's state on the advanced admin page, as the server sends it while the view
    /// model is subscribed. AdminAdvancedPage disposes the view model, which ends the subscription.
    /// </summary>
    public partial class MirrorView : UserControl
    {
        public MirrorView()
        {
            InitializeComponent();
            DataContext = new MirrorViewModel();
        }
    }
}
