/*
 * Code-behind for a WPF user control whose layout and bindings all live in XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace Velraren.Net.Console.Network.Views
{
    public partial class ExclusionsSettingsView : UserControl
    {
        public ExclusionsSettingsView()
        {
            // Parses the associated XAML; touching named elements before this line would find them
            // unset.
            InitializeComponent();
        }
    }
}
