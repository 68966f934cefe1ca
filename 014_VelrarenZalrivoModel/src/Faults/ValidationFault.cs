/*
 * Fault body wrapping a sequence of validation items, serialized as a data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Velraren.Zalrivo.Model.Validation;

namespace Velraren.Zalrivo.Model.Faults
{
    [DataContract]
    public class ValidationFault
    {
        [DataMember]
        public IEnumerable<ValidationItem> ValidationItems { get; set; }
    }
}
