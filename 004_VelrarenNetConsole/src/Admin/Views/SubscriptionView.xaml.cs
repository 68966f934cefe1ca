using System.Windows.Controls;
using Velraren.Net.Console.Admin.ViewModels;

namespace Velraren.Net.Console.Admin.Views
{
    /// <summary>
    /// The licence on the advanced admin page: its information, inserting a licence file and
    /// requesting a trial. AdminAdvancedPage disposes the view model when navigating away.
    /// </summary>
    public partial class SubscriptionView : UserControl
    {
        public SubscriptionView()
        {
            InitializeComponent();
            DataContext = new SubscriptionViewModel();
        }
    }
}
