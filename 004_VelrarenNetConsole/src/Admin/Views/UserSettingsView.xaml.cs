/*
 * Code-behind for a user control that, after loading its markup, makes a new UserSettingsViewModel
 * its binding source.
 */
using System.Windows.Controls;
using Velraren.Net.Console.Admin.ViewModels;
using Velraren.Net.Console.Strings;

namespace Velraren.Net.Console.Admin.Views
{
    public partial class UserSettingsView : UserControl
    {
        #region constructor
		public UserSettingsView()
        {
            InitializeComponent();
            DataContext = new UserSettingsViewModel();
        }
		#endregion
    }
}
