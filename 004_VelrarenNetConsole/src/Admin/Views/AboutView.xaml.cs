using System.Windows.Controls;
using Velraren.Net.Console.Admin.ViewModels;

namespace Velraren.Net.Console.Admin.Views
{
    /// <summary>
    /// The product's information on the advanced admin page. AdminAdvancedPage disposes the view
    /// model when navigating away.
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();
            DataContext = new AboutViewModel();
        }
    }
}
