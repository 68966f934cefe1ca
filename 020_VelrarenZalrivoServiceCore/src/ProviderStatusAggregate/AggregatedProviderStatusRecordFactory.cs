/*
 * Creates ProviderStatus records for one shield and granularity, with zeroed counters, and keeps
 * them in memory. Flush later adds them to the transaction's data context; records are not
 * attached until then.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Service.Core.ProviderStatusAggregate
{
    class AggregatedProviderStatusRecordFactory : IProviderStatusRecordFactory
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IContextTransaction _txn;
        private Guid _granularity;
        private Guid _shieldId;
        private List<ProviderStatus> _createdRecords;

        public AggregatedProviderStatusRecordFactory(IContextTransaction txn, Guid shieldId, Guid granularity)
        {
            _txn = txn;
            _shieldId = shieldId;
            _granularity = granularity;
            _createdRecords = new List<ProviderStatus>();
        }

        /// <summary>
        /// Creates a new provider status record.
        /// </summary>
        /// <param name="timeStamp">The time stamp.</param>
        /// <returns>Newly created not saved provider status instance.</returns>
        public ProviderStatus CreateNewProviderStatus(DateTime timeStamp)
        {
            // NodeId is null and the counters start at 0, so callers can add aggregated counts
            // directly; each record gets a new random StatusId.
            ProviderStatus provStatus = new ProviderStatus()
            {
                GranularityId = _granularity,
                ShieldId = _shieldId,
                NodeId = null,
                TimeStamp = timeStamp,
                StatusId = Guid.NewGuid(),
                Infected = 0,
                Scanned = 0
            };

            _createdRecords.Add(provStatus);
            return provStatus;
        }

        public void Flush()
        {
            _log.DebugFormat("Flushing {0} new provider statuses.", _createdRecords.Count);
            // Each collected record is added to the ProviderStatus set and then has AcceptChanges
            // called. The list is not cleared afterwards.
            foreach (var create in _createdRecords)
            {
                _txn.DataContext.ProviderStatus.AddObject(create);
                create.AcceptChanges();
            }
        }

    }
}
