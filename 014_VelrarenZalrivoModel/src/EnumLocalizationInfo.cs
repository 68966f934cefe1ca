/*
 * Pairs an enum type's name with a map from its integer values to text, serialized by reference.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract(IsReference = true)]
    public class EnumLocalizationInfo
    {
        [DataMember]
        public string EnumTypeName { get; set; }

        [DataMember]

        public Dictionary<int, string> Definitions { get; set; }
    }
}
