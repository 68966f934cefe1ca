/*
 * Serializable data-contract record describing a licence: who issued it, the customer's name,
 * company and number, its product features, its last update time and its subscription status.
 * These are plain auto-properties with no checks.
 */
namespace Velraren.Zalrivo.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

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
        
        [DataMember]
        public IEnumerable<ProductFeature> Features { get; set; }
        
        [DataMember]
        public DateTime LicenceUpdateTime { get; set; }

        [DataMember]
        public SubscriptionStatus SubscriptionStatus { get; set; }
    }
}
