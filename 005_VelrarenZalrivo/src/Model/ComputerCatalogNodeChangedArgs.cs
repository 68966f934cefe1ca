/*
 * Event data pairing a computer catalog change kind with the single node it concerns; both values
 * are set by the constructor and remain settable.
 */
using System;

namespace Velraren.Zalrivo.Model
{
    using System;

	public class ComputerCatalogNodeChangedArgs : EventArgs 
	{
		public ComputerCatalogNodeChangedArgs( ComputerCatalogChange change, Node sourceNode )
		{
			this.Change = change;
			this.SourceNode = sourceNode;

		}

		public Node SourceNode { get; set; }

        public ComputerCatalogChange Change { get; set; }
	}
}
