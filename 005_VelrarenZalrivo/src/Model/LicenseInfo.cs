/*
 * Serializable record of licence details: issuer, customer identity, features, update time and
 * subscription status, all set and read as plain properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    public class LicenseInfo
    {
        [DataMember]
        public string LicenceIssuedBy { get; set; }

        [DataMember]
        public string CustomerName { get; set; }

        [DataMember]
        public string CustomerCompany { get; set; }

        [DataMember]
        public string CustomerNumber { get; set; }
        
        /// <summary>
        /// Declared as an interface type, so whatever is assigned must be a type the serializer can
        /// handle.
        /// </summary>
        [DataMember]
        public IEnumerable<ProductFeature> Features { get; set; }

        [DataMember]
        public DateTime LicenceUpdateTime { get; set; }

        [DataMember]
        public SubscriptionStatus SubscriptionStatus { get; set; }
    }
}
