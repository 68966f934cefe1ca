/*
 * ProviderKey pairs the Node whose NodeId equals computerId with the Shield whose VelrarenName
 * equals providerName, both read from source; First throws when either has no match.
 */
using System;
using System.Linq;

namespace Velraren.Zalrivo.Model
{
    public class ProviderKey
    {
        public Node Node { get; private set; }
        public Shield Shield { get; private set; }

        public ProviderKey(ZalrivoEntities source, Guid computerId, string providerName)
        {
            Node = (from n in source.Nodes where n.NodeId == computerId select n).First();
            Shield = (from s in source.Shields where s.VelrarenName == providerName select s).First();
        }
    }
}
