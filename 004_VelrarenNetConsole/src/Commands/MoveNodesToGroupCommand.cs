/*
 * Moves the nodes returned by a selection delegate into a given node group and sends the changed
 * nodes to the connection point in one asynchronous update. The delegate is called on each
 * Execute, so the selection current at that moment is used. Each update request adds a completion
 * subscription, and the completion handler removes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Commands
{
	public class MoveNodesToGroupCommand : Command<NodeGroup>
	{
		private readonly Func<IEnumerable<Node>> _selectedNodesDelegate;

		public MoveNodesToGroupCommand(Func<IEnumerable<Node>> selectedNodesDelegate)
		{
			if (selectedNodesDelegate == null)
			{
				throw new ArgumentNullException("selectedNodesDelegate");
			}

			_selectedNodesDelegate = selectedNodesDelegate;
		}
		public override bool CanExecute(NodeGroup parameter)
		{
			return true;
		}

		public override void Execute(NodeGroup nodeGroup)
		{
			if (nodeGroup == null)
			{
				throw new ArgumentNullException("Moving nodes to the 'null' group is not allowed");
			}

			// ToList matters here: once OwnerGroupId is set in the loop below, a lazy filter would
			// match none of these nodes, and Count would report zero.
			var selectedAndDifferentNodes =
				_selectedNodesDelegate().Where(node => node.OwnerGroupId != nodeGroup.NodeGroupId).ToList();

			foreach (var node in selectedAndDifferentNodes)
			{
				node.OwnerGroupId = nodeGroup.NodeGroupId;
				node.StopTracking();
				node.Cleanup();
			}

			// A selection lying wholly inside the target group sends no update and adds no
			// subscription.
			if (selectedAndDifferentNodes.Count > 0)
			{
				ZalrivoApplication.ZalrivoConnectionPoint.UpdateNodesCompleted += OnUpdateNodesCompleted;
				ZalrivoApplication.ZalrivoConnectionPoint.UpdateNodesAsync(selectedAndDifferentNodes.ToObservableCollection());
			}
		}

		private void OnUpdateNodesCompleted(object sender, AsyncCompletedEventArgs e)
		{
			ZalrivoApplication.ZalrivoConnectionPoint.UpdateNodesCompleted -= OnUpdateNodesCompleted;
		}
	}
}
