/*
 * Code-behind for a WPF user control whose content is defined entirely in XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Velraren.Net.Console.Network.Views
{
    public partial class BasicSettingsView : UserControl
    {
        public BasicSettingsView()
        {
            // Loads the XAML markup; named child elements stay unset until this call returns.
            InitializeComponent();
        }
    }
}
