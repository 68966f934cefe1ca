/*
 * Code-behind for a WPF user control whose only logic loads its XAML-declared content when
 * constructed.
 */
using System;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Velraren.Net.Console.Dashboard.Views
{
    public partial class StatisticsView : UserControl
    {
        /// <summary>
        /// Elements named in the XAML stay null until InitializeComponent runs.
        /// </summary>
        public StatisticsView()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
