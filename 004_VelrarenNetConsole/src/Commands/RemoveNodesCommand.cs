/*
 * Confirms before deleting nodes. Execute snapshots the selection, shows a MessageDialog whose
 * title and message are filled from localized format strings, and on a true dialog result asks the
 * connection point to remove that snapshot asynchronously. Each confirmed removal adds a
 * completion subscription, and the completion handler takes it off again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Strings;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Commands
{
	public class RemoveNodesCommand : Command<object>
	{
		private readonly Func<IEnumerable<Node>> _selectedNodesDelegate;

		public RemoveNodesCommand(Func<IEnumerable<Node>> selectedNodesDelegate)
		{
			if (selectedNodesDelegate == null)
			{
				throw new ArgumentNullException("selectedNodesDelegate");
			}

			_selectedNodesDelegate = selectedNodesDelegate;
		}

		public override bool CanExecute(object parameter)
		{
			return true;
		}

		public override void Execute(object parameter)
		{
			// This snapshot fills the confirmation text with the count and the
			// comma-separated names, and is the set removed on confirmation.
			var selectedItems = _selectedNodesDelegate().ToList();
			// For example, two selected nodes named A and B give 2 as the title argument and "A,
			// B" as the message argument.
			var dialog = new MessageDialog
			{
				Title = string.Format(Strings.Strings.L1023, selectedItems.Count),
				Message =
					string.Format(Strings.Strings.L1024, string.Join(", ", selectedItems.Select(x => x.Name)))
			};
			
			// The handler is attached before Show. A null or false result removes nothing and adds
			// no subscription.
			dialog.Closed += (sender, e) =>
			{
				if (dialog.DialogResult != null && dialog.DialogResult.Value)
				{
					ZalrivoApplication.ZalrivoConnectionPoint.RemoveNodesCompleted += OnRemoveNodesCompleted;
					// The nodes removed are the ones listed in the confirmation text.
					ZalrivoApplication.ZalrivoConnectionPoint.RemoveNodesAsync(selectedItems.ToObservableCollection());
				}
			};

			dialog.Show();
		}

		/// <summary>
		/// Unsubscribing here keeps a later confirmed removal from running this handler more than
		/// once.
		/// </summary>
		private void OnRemoveNodesCompleted(object sender, AsyncCompletedEventArgs e)
		{
			ZalrivoApplication.ZalrivoConnectionPoint.RemoveNodesCompleted -= OnRemoveNodesCompleted;
		}
	}
}
