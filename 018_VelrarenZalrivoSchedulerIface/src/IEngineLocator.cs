using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Service.Iface;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Interface of class that finds appropriate ZALRIVO engine services based on given node list.
    /// </summary>
    public interface IEngineLocator
    {
        /// <summary>
        /// Finds ZALRIVO engines for given nodes.
        /// </summary>
        /// <param name="nodes">Node list.</param>
        /// <returns>Returns list of appropriate ZALRIVO engines for given nodes.</returns>
        IEnumerable<IContextZalrivoEngine> FindEnginesForNodes(IEnumerable<Node> nodes);

        /// <summary>
        /// Finds ZALRIVO engines for given node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>Returns appropriate ZALRIVO engine for given node.</returns>
        IContextZalrivoEngine FindEngineForNode(Node node);

        /// <summary>
        /// Gets the number of registered ZALRIVO engines.
        /// </summary>
        int EngineCount { get; }

        /// <summary>
        /// Gets all registered ZALRIVO engines.
        /// </summary>
        /// <returns>Returns list of registered ZALRIVO engines.</returns>
        IEnumerable<IContextZalrivoEngine> GetEngines();
    }
}
