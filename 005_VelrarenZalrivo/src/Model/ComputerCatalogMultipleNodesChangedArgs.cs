/*
 * Event data carrying one kind of computer catalog change and the array of nodes it affected; both
 * properties stay settable.
 */
using System;

namespace Velraren.Zalrivo.Model
{
    using System;

	public class ComputerCatalogMultipleNodesChangedArgs : EventArgs 
	{
		public ComputerCatalogMultipleNodesChangedArgs( ComputerCatalogChange change, Node[] nodes )
		{
			this.Change = change;
			this.Nodes = nodes;

		}

		public Node[] Nodes { get; set; }

        public ComputerCatalogChange Change { get; set; }
	}
}
