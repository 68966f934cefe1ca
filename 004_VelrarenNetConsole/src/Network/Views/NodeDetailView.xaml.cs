/*
 * Dialog window that builds its own NodeDetailViewModel from an optional node and an optional
 * default group, binds to it, and closes when that view model raises CloseDialogRequested. The
 * public constructors choose which argument is null: neither given, a node to edit, or a default
 * group.
 */
using System;
using System.Windows.Controls;
using Velraren.Net.Console.Infrastructure.Events;
using Velraren.Net.Console.Network.ViewModels;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.Views
{
    public partial class NodeDetailView : ChildWindow
    {
        protected NodeDetailView(
            Node node,
            NodeGroup selectedDefaultGroup
        )
        {
            InitializeComponent();
            ViewModel = new NodeDetailViewModel(node, selectedDefaultGroup);
            ViewModel.CloseDialogRequested += OnCloseDialogRequested;
            DataContext = ViewModel;
        }

        private NodeDetailViewModel ViewModel { get; set; }

        public NodeDetailView()
            : this(null, null)
        {
        }

        public NodeDetailView(Node editedNode)
            : this(editedNode, null)
        {
        }

        public NodeDetailView(NodeGroup selectedDefaultGroup)
            : this(null, selectedDefaultGroup)
        {
        }

        private void OnCloseDialogRequested(
            object sender,
            CloseDialogRequestedEventArgs e
        )
        {
            // Unsubscribes and clears the view model before setting DialogResult, so any later
            // request from the same view model is not handled again.
            ViewModel.CloseDialogRequested -= OnCloseDialogRequested;
            ViewModel = null;
            DialogResult = e.DialogResult;
        }

        /// <summary>
        /// If the bound image fails to load, it falls back to a generic shield image from a
        /// relative resource path.
        /// </summary>
        private void Image_ImageFailed(object sender, System.Windows.ExceptionRoutedEventArgs e)
        {
            ((Image)sender).Source = new global::System.Windows.Media.Imaging.BitmapImage(new Uri("/Resources/Images/Shields/Generic.png", UriKind.Relative));
        }
    }
}
