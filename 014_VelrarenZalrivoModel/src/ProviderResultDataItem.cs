using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Data transfer item for one provider (shield) result. It carries the node, shield and path
    /// names instead of the related entities, to keep the list small on the wire. No tracking or
    /// validation.
    /// </summary>
    [DataContract]
    public class ProviderResultDataItem
    {
        /// <summary>
        /// Name of the node that reported the result
        /// </summary>
        [DataMember]
        public string NodeName { get; set; }

        [DataMember]
        public Guid NodeId { get; set; }

        /// <summary>
        /// Display name of the shield that produced the result
        /// </summary>
        [DataMember]
        public string ShieldName { get; set; }

        [DataMember]
        public Guid ShieldId { get; set; }

        /// <summary>
        /// Name of the path, not its id
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string Virus { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }
    }
}
