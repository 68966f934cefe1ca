/*
 * ProductFeature is a serializable record of one licensed feature: its code, issue date, update
 * expiry, licence count and subscription status, plus a display name looked up from the Strings
 * resources by code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Runtime.Serialization;
using Velraren.Net.Console.Strings;
using System.Resources;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    public class ProductFeature
    {
        /// <summary>
        /// One shared resource manager supplies the display names for all instances.
        /// </summary>
        private static readonly ResourceManager _resourceManger = new ResourceManager(typeof(Strings));
        public const string ServerManaged = "srvm";
        public const string AisManaged = "aism";
        public const string ProManaged = "prom";

        public ProductFeature(string code, DateTime issued, DateTime updateValidThru, int licCount, SubscriptionStatus status)
        {
            Code = code;
            Issued = issued;
            UpdateValidThru = updateValidThru;
            Count = licCount;
            FeatureSubscriptionStatus = status;
            // Only AisManaged and ProManaged get a name; ServerManaged or any other code throws,
            // so no feature can be built for them.
            switch (code)
            {
                case AisManaged: Name = _resourceManger.GetString("L0610"); break;
                case ProManaged: Name = _resourceManger.GetString("L0609"); break;
                default: throw new Exception("Invalid product code reached.");
            }
        }

        [DataMember]
        public string Code { set; get; }
        [DataMember]
        public string Name { set; get; }
        [DataMember]
        public DateTime Issued { set; get; }
        [DataMember]
        public DateTime UpdateValidThru { set; get; }
        [DataMember]
        public Int32 Count { set; get; }
        /// <summary>
        /// The constructor leaves Type and LicenseId at their defaults until they are assigned.
        /// </summary>
        [DataMember]
        public Int32 Type { get; set; }
        [DataMember]
        public SubscriptionStatus FeatureSubscriptionStatus { get; set; }
        [DataMember]
        public Guid LicenseId { get; set; }
        /// <summary>
        /// The reseller's number as the licence gives it; the constructor leaves it null.
        /// </summary>
        [DataMember]
        public string ReselerId { get; set; }
    }
}
