/*
 * Event data pairing a computer catalog change kind with the node group it concerns; both values
 * are set by the constructor and remain settable afterwards.
 */
using System;

namespace Velraren.Zalrivo.Model
{
    using System;

	public class ComputerCatalogNodeGroupChangedEventArgs : EventArgs 
	{
		public ComputerCatalogNodeGroupChangedEventArgs( ComputerCatalogChange change, NodeGroup sourceNodeGroup )
		{
			this.Change = change;
			this.SourceNodeGroup = sourceNodeGroup;

		}

		public NodeGroup SourceNodeGroup { get; set; }

        public ComputerCatalogChange Change { get; set; }
	}
}
