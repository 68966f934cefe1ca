using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using System.Collections;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    /// <summary>
    /// Allows to get information about all Clients contained in given nodes
    /// </summary>
    public interface IClientSurrogate
    {
        /// <summary>
        /// Returns list of all objects of type ClientInformation from given nodes
        /// </summary>
        /// <param name="nodes">Nodes containing clients</param>
        /// <returns>List of clients</returns>
        IEnumerable<object> GetClients(IEnumerable<Node> nodes);
    }
}
