using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;

namespace Velraren.Net.Console.Network.ViewModels
{
    /// <summary>
    /// The computer catalog shown by groups: the node groups and the nodes, kept in step with the
    /// catalog view model. Groups and nodes are matched by their ids.
    /// </summary>
    public class NetworkListViewModel : ObservableObject
    {
        // collection of node groups
        private ObservableCollection<NodeGroup> _nodeGroups;

        // collection of nodes of all groups
        private ObservableCollection<Node> _nodes;

        // indicates whether more nodes can be selected at once
        private bool _multiSelectionAllowed;

        // Collection of node groups
        public ObservableCollection<NodeGroup> NodeGroups
        {
            get
            {
                if (_nodeGroups == null)
                {
                    _nodeGroups = new ObservableCollection<NodeGroup>();
                }
                return _nodeGroups;
            }
        }

        /// <summary>
        /// Nodes of all groups. Every change raises PropertyChanged for Nodes, so bindings that
        /// split the nodes by group (NodesGrouperConverter) evaluate again.
        /// </summary>
        public ObservableCollection<Node> Nodes
        {
            get
            {
                if (_nodes == null)
                {
                    _nodes = new ObservableCollection<Node>();
                }
                return _nodes;
            }
        }

        // indicates whether more nodes can be selected at once
        public bool MultiSelectionAllowed
        {
            get { return _multiSelectionAllowed; }
            set
            {
                _multiSelectionAllowed = value;
                RaisePropertyChanged("MultiSelectionAllowed");
            }
        }

        /// <summary>
        /// Adds the group at the end of the list.
        /// </summary>
        public void AddGroup(NodeGroup nodeGroup)
        {
            NodeGroups.Add(nodeGroup);
        }

        /// <summary>
        /// Replaces the group with the same id; a group that is not in the list is not added.
        /// </summary>
        public void UpdateGroup(NodeGroup nodeGroup)
        {
            var index = IndexOfGroup(nodeGroup);
            if (index != -1)
            {
                NodeGroups[index] = nodeGroup;
            }
        }

        /// <summary>
        /// Removes the group with the same id, if there is one.
        /// </summary>
        public void RemoveGroup(NodeGroup nodeGroup)
        {
            var index = IndexOfGroup(nodeGroup);
            if (index != -1)
            {
                NodeGroups.RemoveAt(index);
            }
        }

        /// <summary>
        /// Replaces the node with the same id, or adds the node when there is none.
        /// </summary>
        public void AddOrReplaceNode(Node node)
        {
            if (node == null)
            {
                return;
            }

            var index = IndexOfNode(node);
            if (index != -1)
            {
                Nodes[index] = node;
            }
            else
            {
                Nodes.Add(node);
            }
            RaisePropertyChanged("Nodes");
        }

        /// <summary>
        /// Removes the node with the same id, if there is one.
        /// </summary>
        public void RemoveNode(Node node)
        {
            var index = IndexOfNode(node);
            if (index != -1)
            {
                Nodes.RemoveAt(index);
                RaisePropertyChanged("Nodes");
            }
        }

        /// <summary>
        /// Replaces all nodes with the given ones. They are read first, so the given nodes may be
        /// a view over this list.
        /// </summary>
        public void RefreshNodes(IEnumerable<Node> nodes)
        {
            var newNodes = nodes.ToList();

            Nodes.Clear();
            foreach (var node in newNodes)
            {
                Nodes.Add(node);
            }
            RaisePropertyChanged("Nodes");
        }

        private int IndexOfGroup(NodeGroup nodeGroup)
        {
            return nodeGroup == null ? -1 : NodeGroups.IndexOf(group => group.NodeGroupId == nodeGroup.NodeGroupId);
        }

        private int IndexOfNode(Node node)
        {
            return node == null ? -1 : Nodes.IndexOf(item => item.NodeId == node.NodeId);
        }
    }
}
