using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// This is the implementation of the ILicenceIssuer interface that only
	/// manipulates with the active shared counter object. Thus it does not
	/// enforce any time-based limitations.
	/// </summary>
	public class LicenceIssuer : ILicenceIssuer {
		/// <summary>
		/// This class describes the licence claim.
		/// </summary>
		public class LicenceClaim {
			/// <summary>
			/// Gets the time licence was claimed.
			/// </summary>
			public DateTime Issued { get; private set; }

			/// <summary>
			/// Gets the ComputerId licence is currently claimed by.
			/// </summary>
			public IComputerIdentity ComputerId { get; private set; }

			/// <summary>
			/// Issued is expected to be UTC; ClaimLicence passes DateTime.UtcNow.
			/// </summary>
			public LicenceClaim(DateTime issued, IComputerIdentity computerId) {
				Issued = issued;
				ComputerId = computerId;
			}
		}

		#region Implementation

		/// <summary>
		/// Supplies the seat total and subscription status. Both are re-read on every call, so they
		/// can change at runtime.
		/// </summary>
		private readonly ILicenceProvider _licenceProvider;
		/// <summary>
		/// Keyed by identity equality, so FullNameComputerIdentity matches by name. Also used as
		/// the lock object.
		/// </summary>
		private readonly IDictionary<IComputerIdentity, LicenceClaim> _claims;

		public LicenceIssuer(ILicenceProvider licenceProvider) {
			_licenceProvider = licenceProvider;
			_claims = new Dictionary<IComputerIdentity, LicenceClaim>();
		}

		/// <summary>
		/// A repeat claim by the same computer replaces its entry with a fresh timestamp.
		/// </summary>
		public bool ClaimLicence(IComputerIdentity computerId) {
			if (computerId == null) {
				throw new ArgumentNullException("computerId");
			}

			lock (_claims) {
				if (_claims.ContainsKey(computerId)) {
					_log.DebugFormat("Licence for computer {0} has already been claimed before.", computerId);
					// The old claim is removed before the count check, so a re-claim is not
					// counted twice.
					_claims.Remove(computerId);
				}
				else {
					_log.DebugFormat("Claiming licence for the computer {0}.", computerId);
				}

				// Read inside the lock but from the provider, which this lock does not protect.
				var counter = _licenceProvider.TotalFeatureCount;
				if (_claims.Count >= counter) {
					_log.Info("Insufficient licence count, unable to claim additional licence instance!");
					// A refused claim leaves any earlier claim of this computer removed.
					return false;
				}

				// Add cannot collide here, because any existing key was removed above.
				_claims.Add(computerId, new LicenceClaim(DateTime.UtcNow, computerId));

				if (_log.IsDebugEnabled) {
					_log.Debug(StatisticsMessage);
				}

				return true;
			}
		}

		/// <summary>
		/// Releasing an unknown computer is not an error.
		/// </summary>
		public void ReleaseLicence(IComputerIdentity computerId) {
			if (computerId == null) {
				throw new ArgumentNullException("computerId");
			}

			lock (_claims) {
				if (_claims.ContainsKey(computerId)) {
					_log.DebugFormat("Removing licence claim for the computer {0}.", computerId);
					_claims.Remove(computerId);
				}
				else {
					_log.DebugFormat("No licence claim for computer {0}, nothing to do.", computerId);
				}

				if (_log.IsDebugEnabled) {
					_log.Debug(StatisticsMessage);
				}
			}
		}

        public ILicenceProvider LicenceProvider
        {
            get
            {
                return _licenceProvider;
            }
        }

	    public LicenseInfo GetLicenseInfo()
	    {
	        var licenseInfo = _licenceProvider.GetLicenseInfo();
            // Only a defined status is overridden with the locally computed one; Undefined passes
            // through.
            if (licenseInfo.SubscriptionStatus != SubscriptionStatus.Undefined)
            {
                licenseInfo.SubscriptionStatus = SubscriptionStatus;
            }
	        return licenseInfo;
	    }

	    public SubscriptionStatus SubscriptionStatus {
			get {
				var status = _licenceProvider.SubscriptionStatus;
				var counter = _licenceProvider.TotalFeatureCount;

				// Example: with 50 seats and 46 claims, 4 free is below 50/10 = 5, so a warning is
				// reported. Integer division means that under 10 seats the threshold is 0 and no
				// warning is ever given. _claims is read without the lock.
				if (status == SubscriptionStatus.InsufficientClients && counter - _claims.Count < counter / 10) {
					// special case - fewer than 10% of the licences are left free, reported as a warning only
					return SubscriptionStatus.InsufficientClientsWarning;
				}

				return status;
			}
		}

		/// <summary>
		/// Returns a copy of the claim dictionary.
		/// </summary>
		public IEnumerable<LicenceClaim> Claims {
			get {
				lock (_claims) {
					// Copied inside the lock so callers can enumerate while claims change.
					return _claims.Values.ToList();
				}
			}
		}

		private string StatisticsMessage {
			get {
				// Called only under the _claims lock.
				return string.Format("There are {0} licences being claimed at the moment of logging this message.", _claims.Count);
			}
		}

		protected static readonly ILog _log = LogManager.GetLogger(typeof (LicenceIssuer));

		#endregion
	}
}
