#region Using Directives

using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Model;
using OperatingSystem = Velraren.Zalrivo.Model.OperatingSystem;

#endregion

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
	/// <summary>
	/// Provides access to the computers and its properties.
	/// </summary>
	/// <remarks>Timeouts handled by the caching ComputerCatalog</remarks>
	public interface IComputerCatalog
	{
		#region Events

		/// <summary>
		/// Raised for a single node change.
		/// </summary>
		event EventHandler<ComputerCatalogNodeChangedArgs> ComputerCatalogNodeChanged;
		event EventHandler<ComputerCatalogNodeGroupChangedEventArgs> ComputerCatalogNodeGroupChanged;
		/// <summary>
		/// When more than 30(?) nodes was changed, this event is called instead of N-times called NodeChanged event.
		/// </summary>
		event EventHandler<ComputerCatalogMultipleNodesChangedArgs> ComputerCatalogNodesChanged;
		/// <summary>
		/// Raised when login requests of unknown computers are recorded, updated or removed.
		/// </summary>
		event EventHandler<NodeLoginRequestsEventArgs> NodeLoginRequestsChanged;

		/// <summary>
		/// Gets the node groups
		/// </summary>
		IEnumerable<NodeGroup> Groups { get; }

		/// <summary>
		/// Nodes with its OperatingSystem and NodeGroup preloaded (no properties).
		/// </summary>
		IEnumerable<Node> NodesWithOperatingSystemAndGroups { get; }


		/// <summary>
		/// Gets the Nodes.
		/// </summary>
		IEnumerable<Node> Nodes { get; }

		/// <summary>
		/// Just the Nodes without nothing else, just its NodeStatus... used in ComputerCatalogFacade.RefreshCache.
		/// </summary>
		IEnumerable<Node> NodeStatusCache { get; }

		/// <summary>
		/// Gets the Shields
		/// </summary>
		IEnumerable<Shield> Shields { get; }

		/// <summary>
		/// Gets the operating systems.
		/// </summary>
		IEnumerable<OperatingSystem> OperatingSystems { get; }
		
		#endregion

		#region CRUD Operations

		void RemoveGroup(NodeGroup group);
		/// <summary>
		/// The optional transaction allows the add to join an already open unit of work.
		/// </summary>
		void AddNode(Node node, IContextTransaction tx = null);
		void RemoveNode(Node node);
		void RemoveNodes(IEnumerable<Node> nodes);
		string[] GetDomains();
		string[] GetNetworkGroups();
		/// <summary>
		/// When throwEvents is false, no change events are raised. The caching catalog uses this
		/// for its periodic save.
		/// </summary>
		void MergeNodes(IEnumerable<Node> nodes, bool throwEvents = true);

		/// <summary>
		/// Gets node by its ID.
		/// </summary>
		/// <param name="id">node ID</param>
		/// <returns>node</returns>
		Node GetNodeById(Guid id);

		/// <summary>
		/// Loads one group together with its nodes' properties and shields.
		/// </summary>
		NodeGroup GetNodeGroupWithNodesPropertiesAndShields(Guid id);

		/// <summary>
		/// Finds the node by name.
		/// </summary>
		/// <param name="computerName">Name of the computer.</param>
		/// <returns></returns>
		Node FindNodeByName(string computerName);
	

		/// <summary>
		/// Finds the node id by name.
		/// </summary>
		/// <param name="computerName">Name of the computer.</param>
		/// <returns></returns>
		Guid FindNodeIdByName(string computerName);

		/// <summary>
		/// Retrieves the iForm for a node from the database
		/// </summary>
		/// <param name="computerGuid">Node being queried.</param>
		/// <returns>The iForm for the node specified.</returns>
		Node GetNodeByIdWithGroupAndAllJobInfo(Guid computerGuid);

		/// <summary>
		/// Returns the shields in use by the group with the given id.
		/// </summary>
		IEnumerable<Shield> GetNodeGroupShields(Guid ownerGroupId);

		/// <summary>
		/// Called once with the whole batch of nodes whose status changed.
		/// </summary>
		void HandleNodesStatusChanged(IEnumerable<Node> nodes);

		void MergeNode(Node node);
		/// <summary>
		/// Saves a single group.
		/// </summary>
		void MergeNodeGroup(NodeGroup nodeGroup);

		/// <summary>
		/// Nodes that are not deleted; with onlyManaged, only those outside the unmanaged group.
		/// </summary>
		IEnumerable<Node> GetNodes(bool onlyManaged);

		/// <summary>
		/// The managed nodes the job runs on: all of them, or those linked to it directly or
		/// through their group.
		/// </summary>
		IEnumerable<Node> GetTargetNodesForJob(Job job);

		#endregion

		#region Editions

		/// <summary>
		/// The shields the current product edition carries.
		/// </summary>
		IEnumerable<Shield> GetLicensedShields();

		/// <summary>
		/// Makes newEdition the current edition and fits the groups' shields to it: shields only
		/// the old edition carried are taken out of every group, and shields only the new one
		/// carries are put into every group.
		/// </summary>
		void ChangeProductSpecificSettings(ProductEdition oldEdition, ProductEdition newEdition);

		#endregion

		#region Node login requests

		/// <summary>
		/// Whether CheckNodeForLogin records a login request for an unknown computer.
		/// </summary>
		bool TrackNodeLoginRequests { get; set; }

		/// <summary>
		/// Returns the node with this full name, or null when the catalog has none; then, while
		/// TrackNodeLoginRequests is on, the attempt is recorded as a login request.
		/// </summary>
		Node CheckNodeForLogin(string fullName);

		/// <summary>
		/// The pending login requests, newest attempt first.
		/// </summary>
		IEnumerable<NodeLoginRequest> GetAllNodeLoginRequests();

		/// <summary>
		/// Adds a node for each accepted request to the given group and removes the accepted and
		/// the declined requests.
		/// </summary>
		void ResolvePendingNodeLoginRequests(IEnumerable<NodeLoginRequest> acceptedRequests, IEnumerable<NodeLoginRequest> declinedRequests, Guid acceptedNodeGroupId);

		void DeleteAllNodeLoginRequests();

		#endregion
	}
}
