using System;
using System.Windows;
using System.Windows.Controls;

namespace Velraren.Net.Console.Controls
{
	/// <summary>
	/// Shows an error: a message, or an exception's message.
	/// </summary>
	public partial class ErrorWindow : ChildWindow
	{
		public ErrorWindow(string message)
		{
			InitializeComponent();
			lblMessage.Text = message;
		}

		public ErrorWindow(Exception exception)
			: this(exception == null ? string.Empty : exception.Message)
		{
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
