using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Data transfer item for one scan result in the scan log. It carries the node and path names
    /// instead of the related entities, to keep the list small on the wire. No tracking or
    /// validation.
    /// </summary>
    [DataContract]
    public class ScanResultDataItem
    {
        /// <summary>
        /// Name of the node that reported the result
        /// </summary>
        [DataMember]
        public string NodeName { get; set; }

        [DataMember]
        public Guid NodeId { get; set; }

        /// <summary>
        /// Name of the scanned path, not its id
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string Virus { get; set; }

        /// <summary>
        /// When the engine reported the result
        /// </summary>
        [DataMember]
        public DateTime Time { get; set; }
    }
}
