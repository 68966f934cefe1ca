/*
 * Builds a NagScreenRequest describing the licence feature that most urgently needs attention, or
 * returns null when none does. CreateRequest takes one UTC time from Clock and passes it to
 * FeatureToBeSolved, EvalLicensingStage and the expiring-feature count, so all checks see the same
 * moment. Features come from the licence provider in two disjoint groups: those with Expired,
 * Trial or Blacklisted status, and Active or Grace features within _daysBeforeExpiring days of
 * their UpdateValidThru date. The feature with the earliest such date is picked, and licence,
 * product-version and configuration-database data fill the rest of the request. Any exception
 * while building is logged and turns into a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.NagScreens;
using log4net;
using Velraren.Net.Util;

namespace Velraren.Zalrivo.Service.Core
{
    public class NagScreenRequestFactory
    {
        protected static ILog _log = LogManager.GetLogger(typeof(NagScreenRequestFactory));
        private readonly ILicenceProvider _licenceProvider;
        /// <summary>
        /// Window in days before UpdateValidThru in which an Active or Grace feature counts as
        /// expiring; see ExpiringThreshold.
        /// </summary>
        private readonly int _daysBeforeExpiring;
        private readonly IProductInfoProvider _productInfoProvider;
        private readonly IConfigurationDatabase _configurationDatabase;
        /// <summary>
        /// Sent as the trial period length in every request.
        /// </summary>
        private const int TRIAL_PERIOD_LENGTH = 15;

        public NagScreenRequestFactory(ILicenceProvider licenceProvider, int daysBeforeExpiring, IProductInfoProvider productInfoProvider, IConfigurationDatabase configurationDatabase)
        {
            _licenceProvider = licenceProvider;
            _daysBeforeExpiring = daysBeforeExpiring;
            _productInfoProvider = productInfoProvider;
            _configurationDatabase = configurationDatabase;
        }

        public NagScreenRequest CreateRequest()
        {
            NagScreenRequest request = null;
            try
            {
                var now = Clock.Instance.UtcNow;
                var programVersion = _productInfoProvider.GetProgramVersion();
                // Null when no feature is expired, in trial, blacklisted or expiring, which leaves
                // the request null.
                var productFeature = FeatureToBeSolved(now);
                var firstLicenseInsertion = _configurationDatabase.GetFirstLicenseInsertionDate();

                if (productFeature != null)
                {
	                // Remaining days are rounded up and days since first install are rounded down.
	                // With UpdateValidThru 19.2 days ahead the request carries 20, and a first
	                // insertion 4.9 days ago gives 4. Features counted as expired, Trial included,
	                // get 0 remaining days. int.Parse throws on a non-numeric customer or reseller
	                // number, which the catch below turns into a null result.
	                request = new NagScreenRequest
	                	{
	                		ActionType = ActionType.Get,
	                		ProductType = EvalProductType(_licenceProvider.Edition),
	                		ProductVersionPrimary = programVersion.Major,
	                		ProductVersionSecondary = programVersion.Minor,
	                		ProductVersionBuild = programVersion.Build,
	                		ProductVersionUpdate = programVersion.Revision,
	                		ProductBuild = string.Empty,
	                		LicenseCount = _licenceProvider.TotalInstanceCount,
	                		LicenseExpiringCount = productFeature.Count,
	                		SubscriptionLenght =
	                			DateTimeUtil.MonthsDiff(productFeature.Issued, productFeature.UpdateValidThru),
	                		LicensingStage = EvalLicensingStage(productFeature, now),
	                		RemainingDaysTillExpiration =
	                			!IsExpired(productFeature)
	                				? (int) Math.Ceiling(productFeature.UpdateValidThru.Subtract(now).TotalDays)
	                				: 0,
	                		TrialPeriodLenght = TRIAL_PERIOD_LENGTH,
	                		CommunicationElement = CommunicationElement.ConsoleMessage,
	                		DaysSinceFirstInstall =
	                			firstLicenseInsertion.HasValue ? (int) Math.Floor(now.Subtract(firstLicenseInsertion.Value).TotalDays) : 0,
	                		CustomerId = int.Parse(_licenceProvider.CustomerNumber),
	                		LicenseId = productFeature.LicenseId.ToString(),
	                		LicenseType = productFeature.Type,
	                		ResellerId = int.Parse(productFeature.ReselerId),
	                		ExpiringFeatureCount = GetExpiringAndExpiredFeataures(now).Count()
	                	};
                }
            }
            catch(Exception ex)
            {
                // Errors from EvalProductType, EvalLicensingStage, int.Parse or the providers all
                // end here, so callers only ever see a null request.
                _log.Error("Unexpected exception while trying to create nag screen request", ex);
            }
            return request;
        }

        /// <summary>
        /// Maps the four known editions to their product types; any other edition throws, which
        /// CreateRequest turns into a null request.
        /// </summary>
        private static ProductType EvalProductType(ProductEdition productEdition)
        {
            if (productEdition.Equals(ProductEdition.EP))
                return ProductType.Epcom;

            if (productEdition.Equals(ProductEdition.EPP))
                return ProductType.Eppcom;

            if (productEdition.Equals(ProductEdition.EPS))
                return ProductType.Epscom;

            if (productEdition.Equals(ProductEdition.EPSP))
                return ProductType.Epspcom;

            throw new ArgumentOutOfRangeException("Invalid product edition!");
        }

        /// <summary>
        /// For a feature chosen by FeatureToBeSolved at the same time and with unchanged data, an
        /// Active or Grace status has already passed IsExpiring, so those cases give ExpiringSoon
        /// and ExpireInThreeDays. WaitingForTrial and Cancelled are excluded by its filters.
        /// </summary>
        private LicensingStage EvalLicensingStage(ProductFeature productFeature, DateTime utcNow)
        {
            switch (productFeature.FeatureSubscriptionStatus)
            {
                case SubscriptionStatus.WaitingForTrial:
                    //no feature should be currently not-installed
                    throw new InvalidOperationException("Invalid subscription status at this operation!");
                case SubscriptionStatus.Active:
                    return IsExpiring(productFeature, utcNow)
                            ? LicensingStage.ExpiringSoon
                            : LicensingStage.Regular;
                case SubscriptionStatus.Trial:
                    return LicensingStage.Trial;
                case SubscriptionStatus.Grace:
                    return IsExpiring(productFeature, utcNow)
                            ? LicensingStage.ExpireInThreeDays
                            : LicensingStage.Grace;
                case SubscriptionStatus.Cancelled:
                    //no feature should be currently cancelled
                    throw new InvalidOperationException("Invalid subscription status at this operation!");
                case SubscriptionStatus.Expired:
                    return LicensingStage.Expired;
                // Blacklisted features are reported with the same stage as expired ones.
                case SubscriptionStatus.Blacklisted:
                    return LicensingStage.Expired;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private ProductFeature FeatureToBeSolved(DateTime utcNow)
        {
            var expiringAndExpiredFeataures = GetExpiringAndExpiredFeataures(utcNow);
            
            // OrderBy is stable, so when dates are equal the first feature in concatenation order
            // wins, which puts the Expired, Trial and Blacklisted group ahead of expiring ones.
            var featureWithLowestValidDate = expiringAndExpiredFeataures.OrderBy(f => f.UpdateValidThru).FirstOrDefault();

            return featureWithLowestValidDate;
        }

        private IEnumerable<ProductFeature> GetExpiringAndExpiredFeataures(DateTime utcNow)
        {
            // Trial is grouped with the expired statuses here and in IsExpired, whatever its date.
            var expiredFeatures = _licenceProvider.Features.Where(f => f.FeatureSubscriptionStatus == SubscriptionStatus.Expired
                                 || f.FeatureSubscriptionStatus == SubscriptionStatus.Trial
                                 || f.FeatureSubscriptionStatus == SubscriptionStatus.Blacklisted);

            // The two groups test disjoint statuses and cannot overlap, so Count in CreateRequest
            // counts each feature once. The sequence is lazy and reads Features again on every
            // enumeration.
            return expiredFeatures.Concat(GetExpiringFeatures(utcNow));
        }

        private IEnumerable<ProductFeature> GetExpiringFeatures(DateTime utcNow)
        {
            var expiringFeatures = _licenceProvider.Features.Where(f => IsExpiring(f, utcNow))
                .OrderBy(f => f.UpdateValidThru);
            return expiringFeatures;
        }

        /// <summary>
        /// Moves the date back by the window: with UpdateValidThru 20 days from now and a 30-day
        /// window, the threshold lies 10 days in the past.
        /// </summary>
        private DateTime ExpiringThreshold(DateTime dateTime)
        {
            return dateTime.Subtract(TimeSpan.FromDays(_daysBeforeExpiring));
        }

        /// <summary>
        /// True only for Active or Grace features once the current time is strictly after the
        /// threshold. In the example above the feature is expiring; with a 15-day window the
        /// threshold would be 5 days ahead and it would not be.
        /// </summary>
        private bool IsExpiring(ProductFeature productFeature, DateTime utcNow)
        {
            return (productFeature.FeatureSubscriptionStatus == SubscriptionStatus.Grace
                      || productFeature.FeatureSubscriptionStatus == SubscriptionStatus.Active)
                      && utcNow > ExpiringThreshold(productFeature.UpdateValidThru);
        }

        /// <summary>
        /// Statuses not listed in the switch throw, which CreateRequest's catch turns into a null
        /// request.
        /// </summary>
        private static bool IsExpired(ProductFeature productFeature)
        {
            switch (productFeature.FeatureSubscriptionStatus)
            {
                case SubscriptionStatus.WaitingForTrial:
                case SubscriptionStatus.Active:
                case SubscriptionStatus.Grace:
                case SubscriptionStatus.Cancelled:
                    return false;
                case SubscriptionStatus.Trial:
                case SubscriptionStatus.Expired:
                case SubscriptionStatus.Blacklisted:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
