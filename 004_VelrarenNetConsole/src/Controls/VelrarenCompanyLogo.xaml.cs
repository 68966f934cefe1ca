/*
 * Code-behind for a logo user control whose constructor loads its XAML through InitializeComponent
 * and adds no further logic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace Velraren.Net.Console.Controls
{
    public partial class VelrarenCompanyLogo : UserControl
    {
        public VelrarenCompanyLogo()
        {
            InitializeComponent();

        }
    }
}
