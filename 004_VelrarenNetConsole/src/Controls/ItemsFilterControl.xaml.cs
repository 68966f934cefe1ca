/*
 * Code-behind for a XAML user control whose constructor only calls InitializeComponent to load its
 * markup-defined layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Iface;

namespace Velraren.Net.Console.Controls
{
	public partial class ItemsFilterControl : UserControl
	{
		public ItemsFilterControl()
		{
			// Required to initialize variables
			this.InitializeComponent();
		}
	}
}
