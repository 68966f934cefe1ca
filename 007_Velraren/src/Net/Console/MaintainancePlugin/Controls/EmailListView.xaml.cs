/*
 * Code-behind for the email list control; it only loads its markup.
 */
namespace Velraren.Net.Console.MaintainancePlugin.Controls
{
    using System.Windows.Controls;

    public partial class EmailListView : UserControl
    {
        public EmailListView()
        {
            InitializeComponent();
        }
    }
}
