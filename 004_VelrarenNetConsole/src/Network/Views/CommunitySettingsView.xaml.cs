/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace Velraren.Net.Console.Network.Views
{
    public partial class CommunitySettingsView : UserControl
    {
        public CommunitySettingsView()
        {
            // Builds the visual tree from XAML, so any added constructor code belongs after this
            // call.
            InitializeComponent();
        }
    }
}
