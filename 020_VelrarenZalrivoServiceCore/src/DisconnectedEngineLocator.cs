using Velraren.Messaging;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using System.Collections.Generic;
using System.Linq;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Wraps another locator so that a node without a live engine gets an offline engine that
    /// queues messages instead of null. Counts and listings come only from the wrapped locator.
    /// </summary>
    public class DisconnectedEngineLocator : IEngineLocator
    {
        /// <summary>
        /// Instance of IEngine locator
        /// </summary>
        private readonly IEngineLocator _coreEngineLocator;
        /// <summary>
        /// Instance of messaging configuration
        /// </summary>
        private readonly ZalrivoServerMessagingConfiguration _messageConfiguration;
        /// <summary>
        /// Instance of messaging manager
        /// </summary>
        private readonly IMessageQueueManager _messageQueueManager;

        /// <summary>
        /// Initialize instance of disconnected engine locator
        /// </summary>
        /// <param name="coreEngineLocator">Instance of IEngine locator</param>
        /// <param name="messagingConfiguration">Instance of messaging configuration</param>
        /// <param name="messageQueueManager">Instance of message queue manager</param>
        public DisconnectedEngineLocator(IEngineLocator coreEngineLocator, ZalrivoServerMessagingConfiguration messagingConfiguration, IMessageQueueManager messageQueueManager)
        {
            _coreEngineLocator = coreEngineLocator;
            _messageConfiguration = messagingConfiguration;
            _messageQueueManager = messageQueueManager;
        }

        /// <summary>
        /// Find disconnected engine for node
        /// </summary>
        /// <param name="node">ZALRIVONode</param>
        /// <returns>Engine context</returns>
        public IContextZalrivoEngine FindEngineForNode(Node node)
        {
            // A new disconnected engine is built on every miss and never stored, so it is not
            // counted by EngineCount or returned by GetEngines.
            return _coreEngineLocator.FindEngineForNode(node) ?? CreateDisconnectedEngine(node);
        }

        /// <summary>
        /// Find disconnected engines for nodes
        /// </summary>
        /// <param name="nodes">Nodes</param>
        /// <returns>Engines</returns>
        public IEnumerable<IContextZalrivoEngine> FindEnginesForNodes(IEnumerable<Node> nodes)
        {
            // ToList makes each node be looked up once, however often the result is enumerated. No
            // element is null.
            return nodes.Select(FindEngineForNode).ToList();
        }

        /// <summary>
        /// Get count of engines
        /// </summary>
        public int EngineCount
        {
            get { return _coreEngineLocator.EngineCount; }
        }

        /// <summary>
        /// Get engines
        /// </summary>
        public IEnumerable<IContextZalrivoEngine> GetEngines()
        {
            return _coreEngineLocator.GetEngines();
        }


        /// <summary>
        /// Create instance of IEngine for passed node
        /// </summary>
        /// <param name="node">ZALRIVONode</param>
        /// <returns>Disconnected engine context</returns>
        private IContextZalrivoEngine CreateDisconnectedEngine(Node node)
        {
            var engine = new DisconnectedClientForIZalrivoEngine(ChecksumProviderFactory.Create(_messageConfiguration.ChecksumAlgorithm));
            // The queue is picked by NodeId, so messages for this node wait in its own queue for
            // later delivery.
            engine.MessageQueue = _messageQueueManager.ForNode(node.NodeId);

            return engine;
        }

        public Node GetRegisteredNode(IContextZalrivoEngine context)
        {
            return null;
        }
    }
}
