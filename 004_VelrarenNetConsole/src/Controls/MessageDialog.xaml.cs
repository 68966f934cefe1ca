/*
 * Child window that shows a message under a title with either an OK/Cancel or a Yes/No button
 * pair, chosen through Buttons. OK and Cancel close it by setting DialogResult to true or false,
 * and ShowDialog builds and shows one in a single call.
 */
using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.Common;

namespace Velraren.Net.Console.Controls
{
	public partial class MessageDialog : ChildWindow
	{
		private MessageDialogButtons _buttons;

		public string Message
		{
			get { return ContentTextBlock.Text; }
			set { ContentTextBlock.Text = value; }
		}

		public MessageDialogButtons Buttons
		{
			get { return _buttons; }
			set
			{
				// Only OkCancel shows OK and Cancel; every other value shows Yes and No, so
				// exactly one pair is visible.
				if (value == MessageDialogButtons.OkCancel)
				{
					OKButton.Visibility = Visibility.Visible;
					CancelButton.Visibility = Visibility.Visible;
					YesButton.Visibility = Visibility.Collapsed;
					NoButton.Visibility = Visibility.Collapsed;
				}
				else
				{
					OKButton.Visibility = Visibility.Collapsed;
					CancelButton.Visibility = Visibility.Collapsed;
					YesButton.Visibility = Visibility.Visible;
					NoButton.Visibility = Visibility.Visible;
				}
				_buttons = value;
			}
		}

		public MessageDialog()
		{
			InitializeComponent();
		}

		public static void ShowDialog(string title, string message)
		{
			new MessageDialog { Title = title, Message = message }.Show();
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the child window.
			DialogResult = true;
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

	}
}
