using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
    /// <summary>
    /// provides enteprise licence, which interest is to allow instantation independecy in currenlty running program.
    /// the basic idea is that some components my have their "own" copy of the licence (like in app domain duplination)
    /// and the ZALRIVO components may need to use the current licence which "invalidation method" is provided through manually
    /// triggered Reload method.
    /// </summary>
    public interface ILicenceProvider
    {
        /// <summary>
        /// forces the provider to reload its state
        /// </summary>
        void Reload();

        /// <summary>
        /// throws when the licence read last is not valid; has no effect otherwise
        /// </summary>
        void Validate();

        /// <summary>
        /// path to the license file which the licence provider reads from
        /// </summary>
        string LicenceFilePath { get; }
        /// <summary>
        /// the owner name (as it is in license file)
        /// </summary>
        string LicenceIssuedBy { get; }
        /// <summary>
        /// the customer name (as it is in license file)
        /// </summary>
        string CustomerName { get; }
        /// <summary>
        /// the customer company (as it is in license file)
        /// </summary>
        string CustomerCompany { get; }
        /// <summary>
        /// the customer number (as it is in license file)
        /// </summary>
        string CustomerNumber { get; }

        /// <summary>
        /// accessor for licence features object
        /// </summary>
        IEnumerable<ProductFeature> Features { get; }
        /// <summary>
        /// when the licence object was updated from the source
        /// </summary>
        DateTime LicenceUpdateTime { get; }
        /// <summary>
        /// raw licence file in the form of the string
        /// </summary>
        string Raw { get; }
        /// <summary>
        /// raw licence file as it was read from the source
        /// </summary>
        byte[] RawBytes { get; }

        /// <summary>
        /// licence representation of the edition of the product for which the license was issued. the
        /// assumption is that we will have multiple "editions" of the product issued with one type of
        /// licence file.
        /// </summary>
        ProductEdition Edition { get; }

        /// <summary>
        /// status indicating how many hours (days) we are encroaching on the extended deadline (or 
        /// after it)
        /// </summary>
        SubscriptionStatus SubscriptionStatus { get; }

        /// <summary>
        /// the number of all computers to which the new features were inherited
        /// </summary>
        int TotalFeatureCount { get; }
        /// <summary>
        /// the number of instances for which the license is issued.
        /// </summary>
        int TotalInstanceCount { get; }

        /// <summary>
        /// indicates that the licence given is in correct state and all operations based
        /// on its information may safely continue.
        /// </summary>
        /// <remarks>
        /// if this property is set the <see cref="Validate"/> should have no effect, as 
        /// it is already called by constructor.
        /// </remarks>
        bool IsActive { get; }

        /// <summary>
        /// license type (this parameter has to made more generalized)
        /// </summary>
        int ActiveLicenseType { get; }

        /// <summary>
        /// get the license info object from the current license provider
        /// </summary>
        LicenseInfo GetLicenseInfo();
    }
}
