/*
 * Carries one user's login, first and last name, title and email as a data contract. IsReference
 * makes the serializer write a shared instance once and refer back to it.
 */
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Management.Iface {
	[DataContract(IsReference = true)]
	public class ADUserInfo {
		[DataMember]
		public string LoginName { get; set; }

		[DataMember]
		public string FirstName { get; set; }

		[DataMember]
		public string LastName { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public string EmailAddress { get; set; }
	}
}
