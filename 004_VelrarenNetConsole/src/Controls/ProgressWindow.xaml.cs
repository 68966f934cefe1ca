/*
 * Child window that only displays text, set through Text on its XAML text block.
 */
using System.Windows.Controls;

namespace Velraren.Net.Console.Controls
{
	public partial class ProgressWindow : ChildWindow
	{
		public string Text
		{
			get { return textBlock.Text; }
			set { textBlock.Text = value; }
		}

		public ProgressWindow()
		{
			InitializeComponent();
		}
	}
}
