/*
 * Defines the data-access contract for managed computers (Node), node groups, operating systems,
 * shields, components and pending node login requests, on top of the shared deletion, logging and
 * caching members of ICommonDatabase. Many members take an optional IContextTransaction that
 * defaults to null, so a caller can either run a call on its own or pass a transaction to join a
 * larger unit of work. Within this file, OperatingSystem always means the model type because of
 * the using alias, not System.OperatingSystem.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using OperatingSystem = Velraren.Zalrivo.Model.OperatingSystem;

namespace Velraren.Zalrivo.Service.Database
{
    public interface IComputerCatalogDatabase : ICommonDatabase, IContextTransactionChainOfResponsibility
    {
        IEnumerable<Shield> ShieldList(bool reload);

        /// <summary>
        /// Calls stored procedure SaveComputerOs that returns operating system GUID for given inputs. GUid is created if it doesn't exist yet.
        /// </summary>
        /// <param name="computerGUID">computer GUID</param>
        /// <param name="majorVersion">OS version</param>
        /// <param name="minorVersion">OS version</param>
        /// <param name="buildNumber">OS version</param>
        /// <param name="platformId">OS version</param>
        /// <param name="csdVersion">OPerating system name (Windows 7 Professional)</param>
        /// <param name="servicePackMajor">Os service pack version</param>
        /// <param name="servicePackMinor">Os service pack version</param>
        /// <param name="suiteMask">OS Version</param>
        /// <param name="productType">Product Type (Server/client, 32/64 bit)</param>
        /// <returns></returns>
        Guid SaveComputerOs(Guid computerGUID, int majorVersion, int minorVersion, int buildNumber, int platformId, string csdVersion, int servicePackMajor, int servicePackMinor, int suiteMask, int productType);

        /// <summary>
        /// The matched operating system is saved through the same optional-transaction convention
        /// as the node methods, with the parameter named txn rather than tx.
        /// </summary>
        void SaveOperatingSystem(OperatingSystem matchedOs, IContextTransaction txn = null);

        /// <summary>
        /// A call with no arguments binds to this overload, because the Guid-list overload below
        /// has no default for nodeIds; onlyManaged defaults to false.
        /// </summary>
        IEnumerable<Node> GetNodes(bool onlyManaged = false);

        IEnumerable<OperatingSystem> OperatingSystemList { get; }

        IEnumerable<Node> NodesWithOperatingSystemAndGroups { get; }

        bool UpdateNode(Node node);

        void RemoveNode(Node node);

        /// <summary>
        /// GetNode returns only the node, whereas the two members below are separate calls whose
        /// names say they also load the operating system and group.
        /// </summary>
        Node GetNode(Guid id, IContextTransaction tx = null);

        Node GetNodeWithOperatingSystemAndGroup(Guid id, IContextTransaction tx = null);

        IEnumerable<Node> GetNodesWithOperatingSystemAndGroup(IEnumerable<Guid> ids, IContextTransaction tx = null);

        IEnumerable<Shield> GetNodeGroupShiels(Guid ownerGroupId);

        Node GetNodeByName(string computerName);

        Node GetNodeByFullName(string fullName, IContextTransaction tx = null);

        IEnumerable<Node> GetNodesByFullNames(IEnumerable<string> fullNames, IContextTransaction tx = null);

        IEnumerable<Node> GetNodesByGroup(Guid groupId, IContextTransaction tx = null);

        Guid GetNodeIdByName(string computerName);

        void DeleteNode(Node node, IContextTransaction tx = null);

        IEnumerable<Node> GetDeletedNodes(IContextTransaction tx = null);

        void SaveShield(Shield shield);

        void MergeNode(Node node, IContextTransaction tx = null);

        void AddNode(Node node, IContextTransaction tx = null);

        IEnumerable<Node> GetActiveNodes();

        IEnumerable<Node> GetTargetNodesForJob(Job job);

        IEnumerable<VelrarenComponent> ComponentList(bool reload);

        void SaveComponent(VelrarenComponent component);

        /// <summary>
        /// This overload takes an explicit id list and, unlike the bool overload, can join a
        /// transaction.
        /// </summary>
        IEnumerable<Node> GetNodes(IEnumerable<Guid> nodeIds, IContextTransaction tx = null);

        IEnumerable<Shield> LoadShields(IContextTransaction tx = null);

        void AddNodeLoginRequest(NodeLoginRequest request, IContextTransaction tx = null);

        void DeleteNodeLoginRequest(NodeLoginRequest request, IContextTransaction tx = null);

        NodeLoginRequest GetNodeLoginRequest(string fullName, IContextTransaction tx = null);

        IEnumerable<NodeLoginRequest> GetAllNodeLoginRequests(IContextTransaction tx = null);

        /// <summary>
        /// The transaction has no default here, so every caller must pass one, even if it passes
        /// null explicitly.
        /// </summary>
        void DeleteOldNodeLoginRequests(TimeSpan timeSpan, IContextTransaction tx);

        IEnumerable<NodeGroup> GetActiveGroups();

        IEnumerable<NodeGroup> GetActiveGroupsWithShields(IContextTransaction tx = null);

        /// <summary>
        /// As with DeleteOldNodeLoginRequests, both group lookups declare tx without a default, so
        /// the argument is mandatory.
        /// </summary>
        NodeGroup GetNodeGroup(Guid ownerGroupId, IContextTransaction tx);

        NodeGroup GetNodeGroupByName(string name, IContextTransaction tx);

        NodeGroup GetNodeGroupWithNodesAndPropertiesAndShields(Guid nodeGroupId);

        void MergeNodeGroup(NodeGroup nodeGroup, IContextTransaction tx = null);

        void UpdateGroup(NodeGroup updatedGroup, IContextTransaction txn = null);

        Node GetNodeWithNodeGroupAndAllJobs(Guid nodeId);
    }
}
