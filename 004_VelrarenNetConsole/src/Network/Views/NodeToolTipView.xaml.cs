/*
 * Code-behind for the node tooltip view; it only loads its XAML layout.
 */
using System.Windows.Controls;
using Velraren.Net.Console.Network.ViewModels;

namespace Velraren.Net.Console.Network.Views
{
    public partial class NodeToolTipView : UserControl
    {
        public NodeToolTipView()
        {
            InitializeComponent();
        }
    }
}
