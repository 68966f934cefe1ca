using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Model
{

    /// <summary>
    /// Carries one change kind applied to a whole batch of nodes, so listeners get a single notice
    /// instead of one per node.
    /// </summary>
    public class ComputerCatalogMultipleNodesChangedArgs : EventArgs
    {
        public ComputerCatalogMultipleNodesChangedArgs(ComputerCatalogChange change, Node[] nodes)
        {
            Change = change;
            Nodes = nodes;
        }
        public Node[] Nodes { get; set; }
        public ComputerCatalogChange Change { get; set; }
    }

    /// <summary>
    /// Notice for a change to a single computer node.
    /// </summary>
    public class ComputerCatalogNodeChangedArgs : EventArgs
    {
        public ComputerCatalogNodeChangedArgs(ComputerCatalogChange change, Node sourceNode)
        {
            Change = change;
            SourceNode = sourceNode;
        }
        public Node SourceNode { get; set; }
        public ComputerCatalogChange Change { get; set; }
    }


    /// <summary>
    /// Notice for a change to a single node group.
    /// </summary>
    public class ComputerCatalogNodeGroupChangedEventArgs : EventArgs
    {
        public ComputerCatalogNodeGroupChangedEventArgs(ComputerCatalogChange change, NodeGroup sourceNodeGroup)
        {
            Change = change;
            SourceNodeGroup = sourceNodeGroup;
        }
        public NodeGroup SourceNodeGroup { get; set; }
        public ComputerCatalogChange Change { get; set; }

        /// <summary>
        /// Shields the change added to the group that the current edition carries, and shields it
        /// took away. Null when the change does not say; the receiver then works them out from the
        /// group.
        /// </summary>
        public IEnumerable<Shield> ShieldsToStart { get; set; }
        public IEnumerable<Shield> ShieldsToStop { get; set; }

        /// <summary>
        /// The group's native properties the change added or modified. Null or empty means all of
        /// the group's properties.
        /// </summary>
        public IEnumerable<NativeProperty> ChangedNativeProperties { get; set; }
    }

}
