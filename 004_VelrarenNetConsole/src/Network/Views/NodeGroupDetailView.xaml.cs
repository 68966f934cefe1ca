using System;
using Velraren.Net.Console.Infrastructure.Events;
using Velraren.Net.Console.Network.ViewModels;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.Views
{
	public partial class NodeGroupDetailView
	{
		/// <summary>
		/// The view model is created in the constructor and never replaced, so the getter never
		/// returns null.
		/// </summary>
		public NodeGroupDetailViewModel ViewModel { get; private set; }
		/// <summary>
		/// Guid.Empty when the view was created without a group.
		/// </summary>
		public Guid NodeGroupId { get { return ViewModel != null && ViewModel.NodeGroup != null ? ViewModel.NodeGroup.NodeGroupId : Guid.Empty; } }

		public NodeGroupDetailView(NodeGroup nodeGroup)
		{
			InitializeComponent();
			ViewModel = new NodeGroupDetailViewModel(nodeGroup);
			ViewModel.CloseDialogRequested += ViewModel_CloseDialogRequested;
			DataContext = ViewModel;
		}

		/// <summary>
		/// Parameterless form for XAML use; the view model then receives a null group.
		/// </summary>
		public NodeGroupDetailView() : this(null) { }

		private void ViewModel_CloseDialogRequested(object sender, CloseDialogRequestedEventArgs e)
		{
			// Detached before setting DialogResult, which closes the dialog, so a repeated request
			// has no effect.
			ViewModel.CloseDialogRequested -= ViewModel_CloseDialogRequested;
			DialogResult = e.DialogResult;
		}
	}
}
