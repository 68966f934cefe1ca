using System.Collections.Generic;
#pragma warning disable 1591

using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
	/// <summary>
	/// issues licences based on the available licence pool
	/// </summary>
	public interface ILicenceIssuer
	{
		/// <summary>
		/// allocates the requested licence for the computer id
		/// </summary>
		/// <param name="computerId">the identity description for the computer</param>
		/// <returns>true if licence has been issued</returns>
		bool ClaimLicence(IComputerIdentity computerId);
		
		/// <summary>
		/// releases the licence taken by the supplied computer id
		/// </summary>
		/// <param name="computerId">the identity of the computer for which the licence should be released</param>
		void ReleaseLicence(IComputerIdentity computerId);

		/// <summary>
		/// provides the licence object which is used to determine the total available count of the licences
		/// </summary>
		///<remarks>
		/// This property can be null if the Licence Issuer is in limbo, i.e. ILicenceProvider was not yet set
		/// (to be remarked, this should never happen).
		///</remarks>
		ILicenceProvider LicenceProvider { get; }

		/// <summary>
		/// current status of subscription
		/// </summary>
		SubscriptionStatus SubscriptionStatus { get; }

		/// <summary>
		/// fetches the license info of the provided licence provider
		/// </summary>
		LicenseInfo GetLicenseInfo();

		/// <summary>
		/// provides the list of claimed licences. something more sophisticated may be provided with the advent of requirements
		/// i.e. snapshot of the claim at some date, or claims for given period of time.
		/// </summary>
		IEnumerable<LicenceIssuer.LicenceClaim> Claims { get; }
	}
}
