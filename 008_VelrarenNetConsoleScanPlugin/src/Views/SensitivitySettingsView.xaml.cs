/*
 * Code-behind for a WPF user control whose markup is loaded when it is constructed.
 */
using Velraren.Net.Console.ScanPlugin.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Velraren.Net.Console.ScanPlugin.Views
{
	public partial class SensitivitySettingsView : UserControl
	{
		public SensitivitySettingsView()
		{
			// Builds the child controls declared in the paired XAML; without this call the control
			// stays empty.
			InitializeComponent();
		}
	}
}
