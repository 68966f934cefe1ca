using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Velraren.Net.Console.Services;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Controls
{
    /// <summary>
    /// The shell's help panel: it shows the help steps of the page last navigated to, in their
    /// order.
    /// </summary>
    public partial class HelpControl : UserControl, IHelpManager
    {
        public HelpControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A page without help steps leaves the panel as it is.
        /// </summary>
        public void TryShowHelp(IEnumerable<HelpStep> helpSteps)
        {
            if (helpSteps == null || !helpSteps.Any())
                return;

            lstSteps.ItemsSource = helpSteps.OrderBy(step => step.Order).ToList();
            ShowHelp();
        }

        public void ShowHelp()
        {
            Visibility = Visibility.Visible;
        }

        public void HideHelp()
        {
            Visibility = Visibility.Collapsed;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            HideHelp();
        }
    }
}
