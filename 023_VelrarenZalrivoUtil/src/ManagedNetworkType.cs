/*
 * Data-contract enum of four network choices; each member carries EnumMember so it can be
 * serialized by WCF.
 */
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Util
{
    [DataContract]
    public enum ManagedNetworkType
    {
        [EnumMember]
        Single,
        [EnumMember]
        All,
        [EnumMember]
        Specified,
        [EnumMember]
        Active,
    }
}
