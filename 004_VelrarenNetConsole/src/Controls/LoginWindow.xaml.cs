using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Controls
{
	/// <summary>
	/// Asks for the user name and password and logs in through the console's connection; on
	/// success the application's session is logged in and the window closes.
	/// </summary>
	public partial class LoginWindow : ChildWindow
	{
		public LoginWindow()
		{
			InitializeComponent();
			ZalrivoApplication.ZalrivoConnectionPoint.LoginCompleted += OnLoginCompleted;
			Closed += (sender, e) => ZalrivoApplication.ZalrivoConnectionPoint.LoginCompleted -= OnLoginCompleted;
		}

		public static void ShowWindow()
		{
			new LoginWindow().Show();
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			OKButton.IsEnabled = false;
			// The server compares the password's salted hash, as the password settings store it.
			ZalrivoApplication.ZalrivoConnectionPoint.LoginAsync(txtUserName.Text,
				Md5Helper.GetHashString("(*$!#*%velraren! ZalriVo" + txtPassword.Password + "velraren! ZALRIVO $%#@"));
		}

		private void OnLoginCompleted(object sender, LoginCompletedEventArgs e)
		{
			OKButton.IsEnabled = true;
			if (e.Error != null)
			{
				lblError.Text = e.Error.Message;
				return;
			}
			if (!e.Result.Success)
			{
				lblError.Text = "Login failed.";
				return;
			}

			ZalrivoApplication.Current.OnLoggedIn(e.Result);
			DialogResult = true;
		}
	}
}
