/*
 * Asks for a new node group through a NodeGroupDetailView dialog. Only if the dialog closes with a
 * true result does it move every node returned by the selection delegate into the dialog's
 * NodeGroupId and send them in one asynchronous update. The delegate is called when the dialog
 * closes, not when the command runs, so the selection at closing time is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Network.Views;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Commands
{
	public class MoveNodesToNewGroupCommand : Command<object>
	{
		private readonly Func<IEnumerable<Node>> _selectedNodesDelegate;

		public MoveNodesToNewGroupCommand(Func<IEnumerable<Node>> selectedNodesDelegate)
		{
			if (selectedNodesDelegate == null)
			{
				throw new ArgumentNullException("selectedNodesDelegate");
			}

			_selectedNodesDelegate = selectedNodesDelegate;
		}
		public override bool CanExecute(object nothing)
		{
			return true;
		}

		public override void Execute(object nothing)
		{
			var dialog = new NodeGroupDetailView();
			dialog.Show();
			dialog.Closed += (sender, e) =>
			{
				// A null or false result leaves every node as it was and sends nothing.
				if (dialog.DialogResult != null && dialog.DialogResult.Value)
				{
					var nodes = _selectedNodesDelegate().ToList();
					foreach (var node in nodes)
					{
						node.OwnerGroupId = dialog.NodeGroupId;
						node.StopTracking();
						node.Cleanup();
					}

					ZalrivoApplication.ZalrivoConnectionPoint.UpdateNodesCompleted += OnUpdateNodesCompleted;
					ZalrivoApplication.ZalrivoConnectionPoint.UpdateNodesAsync(nodes.ToObservableCollection());
				}
			};
		}

		/// <summary>
		/// Removes the subscription added just before the update call, so handlers don't pile up
		/// across repeated moves.
		/// </summary>
		private void OnUpdateNodesCompleted(object sender, AsyncCompletedEventArgs e)
		{
			ZalrivoApplication.ZalrivoConnectionPoint.UpdateNodesCompleted -= OnUpdateNodesCompleted;
		}

	}
}
