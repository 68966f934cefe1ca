using System.Runtime.Serialization;

namespace Velraren.Zalrivo.NagScreens
{
    /// <summary>
    /// Renewal reminder data sent to the console, built by NagScreenRequestFactory.
    /// </summary>
    [DataContract]
    public class NagScreenRequest
    {
        [DataMember]
        public ActionType ActionType { get; set; }

        [DataMember]
        public ProductType ProductType { get; set; }

        [DataMember]
        public int ProductVersionPrimary { get; set; }

        [DataMember]
        public int ProductVersionSecondary { get; set; }

        [DataMember]
        public int ProductVersionBuild { get; set; }

        [DataMember]
        public int ProductVersionUpdate { get; set; }

        [DataMember]
        public string ProductBuild { get; set; }

        /// <summary>
        /// Seats of the whole licence.
        /// </summary>
        [DataMember]
        public int LicenseCount { get; set; }

        /// <summary>
        /// Seats of the feature that needs attention.
        /// </summary>
        [DataMember]
        public int LicenseExpiringCount { get; set; }

        /// <summary>
        /// Months from issue to the end of update validity.
        /// </summary>
        [DataMember]
        public int SubscriptionLenght { get; set; }

        [DataMember]
        public LicensingStage LicensingStage { get; set; }

        /// <summary>
        /// Zero for an expired, trial or revoked feature.
        /// </summary>
        [DataMember]
        public int RemainingDaysTillExpiration { get; set; }

        [DataMember]
        public int TrialPeriodLenght { get; set; }

        [DataMember]
        public CommunicationElement CommunicationElement { get; set; }

        [DataMember]
        public int DaysSinceFirstInstall { get; set; }

        [DataMember]
        public int CustomerId { get; set; }

        [DataMember]
        public string LicenseId { get; set; }

        /// <summary>
        /// The feature's ProductFeature.Type.
        /// </summary>
        [DataMember]
        public int LicenseType { get; set; }

        [DataMember]
        public int ResellerId { get; set; }

        /// <summary>
        /// Expired, trial, revoked and soon-expiring features together.
        /// </summary>
        [DataMember]
        public int ExpiringFeatureCount { get; set; }
    }

    /// <summary>
    /// What the console is asked to do with the request.
    /// </summary>
    [DataContract]
    public enum ActionType
    {
        [EnumMember] Get
    }

    /// <summary>
    /// Product line of the licence edition (EP, EPP, EPS, EPSP).
    /// </summary>
    [DataContract]
    public enum ProductType
    {
        [EnumMember] Epcom,
        [EnumMember] Eppcom,
        [EnumMember] Epscom,
        [EnumMember] Epspcom
    }

    /// <summary>
    /// Where the feature stands in its subscription.
    /// </summary>
    [DataContract]
    public enum LicensingStage
    {
        [EnumMember] Regular,
        [EnumMember] ExpiringSoon,
        [EnumMember] Grace,
        [EnumMember] ExpireInThreeDays,
        [EnumMember] Trial,
        [EnumMember] Expired
    }

    /// <summary>
    /// How the reminder is shown.
    /// </summary>
    [DataContract]
    public enum CommunicationElement
    {
        [EnumMember] ConsoleMessage
    }
}
