/*
 * Code-behind for a XAML user control whose constructor only loads its markup through
 * InitializeComponent and adds no logic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Velraren.Net.Console.Controls
{
	public partial class BooleanFilterControl : UserControl
    {
		public BooleanFilterControl()
		{
			// Required to initialize variables
			this.InitializeComponent();
        }
    }
}
