using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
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
			ViewModel.PropertyChanged += OnViewModelPropertyChanged;
			DataContext = ViewModel;
		}

		// set while the shields list takes the group's shields, whose selection is not written back
		private bool _selectingShields;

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

		/// <summary>
		/// The group, its copied shields and the shield list arrive in any order: once an answer
		/// has been handled, the shields list selects the shields of the group (SelectedShields).
		/// </summary>
		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Dispatcher.BeginInvoke(new Action(SelectShields));
		}

		private void SelectShields()
		{
			if (ViewModel.SelectedShields == null) return;

			_selectingShields = true;
			lstShields.SelectedItems.Clear();
			foreach (var shield in ViewModel.Shields.Where(item => ViewModel.SelectedShields.Any(selected => selected.ShieldID == item.ShieldID)))
			{
				lstShields.SelectedItems.Add(shield);
			}
			_selectingShields = false;
		}

		/// <summary>
		/// The user's choice changes the group's own shields in place, matched by id, so that they
		/// are saved with the group.
		/// </summary>
		private void OnShieldsSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_selectingShields || ViewModel.SelectedShields == null) return;

			foreach (Shield shield in e.RemovedItems)
			{
				ViewModel.SelectedShields.Remove(ViewModel.SelectedShields.Single(selected => selected.ShieldID == shield.ShieldID));
			}
			foreach (Shield shield in e.AddedItems)
			{
				ViewModel.SelectedShields.Add(shield);
			}
		}
	}
}
