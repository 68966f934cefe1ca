/*
 * Describes one licensed product feature, sent as a data contract. It holds the code, a localized
 * display name, the issue date, the end date for updates, a licence count and a subscription
 * status.
 */
using System;
using System.Text;
using System.Resources;
using System.Runtime.Serialization;
using Velraren.Net.Console.Strings;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// The DataContract serializer builds instances without running the constructor, so
    /// deserialized features keep their serialized Name and skip the code check.
    /// </summary>
    [DataContract]
    public class ProductFeature
    {
        public const string ServerManaged = "srvm";
        public const string AisManaged = "aism";
        public const string ProManaged = "prom";

        /// <summary>
        /// One shared ResourceManager over the Strings resources, so every instance looks up names
        /// in the same table for the current UI culture.
        /// </summary>
        private static readonly ResourceManager _resourceManger = new ResourceManager(typeof(Strings));

        public ProductFeature(string code, DateTime issued, DateTime updateValidThru, int licCount, SubscriptionStatus status)
        {
            this.Code = code;
            this.Issued = issued;
            this.UpdateValidThru = updateValidThru;
            this.Count = licCount;
            this.FeatureSubscriptionStatus = status;

            // Only the AisManaged and ProManaged codes get a name. Any other code, ServerManaged
            // included, makes the constructor throw after the other properties are set, so no
            // instance is returned.
            switch (code)
            {
                case ProductFeature.AisManaged:
                    this.Name = _resourceManger.GetString("L0610");
                    break;

                case ProductFeature.ProManaged:
                    this.Name = _resourceManger.GetString("L0609");
                    break;
                default:
                    throw new Exception("Invalid product code reached.");
            }
        }

        #region Public properties

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime Issued { get; set; }

        [DataMember]
        public DateTime UpdateValidThru { get; set; }

        [DataMember]
        public int Count { get; set; }

        /// <summary>
        /// The constructor never sets Type, so it stays 0 unless assigned later or deserialized.
        /// </summary>
        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public SubscriptionStatus FeatureSubscriptionStatus { get; set; }

        #endregion

    }
}
