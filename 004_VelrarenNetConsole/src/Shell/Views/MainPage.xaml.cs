/*
 * Main page that creates its own MainViewModel as binding source when constructed.
 */
using System.Windows.Controls;
using Velraren.Net.Console.Shell.ViewModels;

namespace Velraren.Net.Console.Shell.Views
{
    public partial class MainPage
    {
        public MainPage()
        {
            InitializeComponent();
            DataContext = new MainViewModel();
        }
    }
}
