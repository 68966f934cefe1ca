/*
 * Serializable pair giving a node status group and how many nodes fall into it.
 */
using System.Runtime.Serialization;

#pragma warning disable 1591
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
    [DataContract]
    public class SystemStatusDataItem
    {
        [DataMember]
        public NodeStatusEnum NodeStatusGroup { get; set; }
        [DataMember]
        public int NodesCount { get; set; }
    }
}
