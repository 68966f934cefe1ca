/*
 * Serializable user message carrying an id, header, body text, read flag and timestamp as public
 * data-contract fields.
 */
using System;
using System.Runtime.Serialization;

#pragma warning disable 1591
namespace Velraren.Zalrivo.Management.Iface
{
    [DataContract]
    public class UserMessage
    {
        [DataMember]
        public Guid MessageId;
        [DataMember]
        public string Header;
        [DataMember]
        public string Text;
        [DataMember]
        public bool Read;
        [DataMember]
        public DateTime MessageTime;
    }
}
