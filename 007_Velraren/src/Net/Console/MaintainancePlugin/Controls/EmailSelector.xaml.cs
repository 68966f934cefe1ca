/*
 * Dialog for picking email addresses, driven by its view model; the caller reads the chosen
 * addresses and the result once the dialog closes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Infrastructure.Events;

namespace Velraren.Net.Console.MaintainancePlugin.Controls
{
    using Velraren.Net.Console.Infrastructure.Common;
    using Velraren.Zalrivo.Model;

    public partial class EmailSelector : ChildWindow
    {
        private readonly EmailSelectorViewModel _viewModel;

        public IEnumerable<string> Emails
        {
            get { return _viewModel == null ? null : _viewModel.SelectedEmails; }
        }

        public EmailSelector()
        {
            InitializeComponent();

            _viewModel = new EmailSelectorViewModel();
            _viewModel.CloseDialogRequested += OnCloseDialogRequested;
            DataContext = _viewModel;
        }

        /// <summary>
        /// The view model's close request becomes the window's DialogResult, which the caller
        /// checks in its Closed handler.
        /// </summary>
        private void OnCloseDialogRequested(object sender, CloseDialogRequestedEventArgs e)
        {
            DialogResult = e.DialogResult;
        }


    }
}
