/*
 * Serializable data-contract result of a login: a success flag, a first-login flag, the logged-in
 * user, the edition and an integer licence type. IsReference preserves the identity of shared
 * LoginInfo instances.
 */
namespace Velraren.Zalrivo.Model
{
    using System.Runtime.Serialization;

    [DataContract(IsReference = true)]
    public class LoginInfo
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public bool IsFirstTimeLogin { get; set; }

        [DataMember]
        public User LoggedUser { get; set; }

        [DataMember]
        public string Edition { get; set; }

        /// <summary>
        /// The licence provider's ActiveLicenseType.
        /// </summary>
        [DataMember]
        public int LicenseType { get; set; }
    }
}
