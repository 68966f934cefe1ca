/*
 * Code-behind for a WPF user control that only loads the layout declared in XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace Velraren.Net.Console.Network.Views
{
    public partial class MaintenanceSettingsView : UserControl
    {
        public MaintenanceSettingsView()
        {
            // Loads the XAML markup, creating the controls that the declared layout describes.
            InitializeComponent();
        }
    }
}
