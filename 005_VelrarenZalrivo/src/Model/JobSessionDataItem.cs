/*
 * Flat, serializable summary of one job session: its id, job name, times, raw result status and
 * per-outcome node counts, with JobResult derived from the raw status.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    public class JobSessionDataItem
    {
        [DataMember]
        public Guid JobSessionId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public DateTime? StartTime { get; set; }
        [DataMember]
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Not serialized; computed from JobResultStatusInt, and a missing status reads as FAIL.
        /// </summary>
        public TaskResultStatus JobResult
        {
            get
            {
                return JobResultStatusInt.HasValue?(TaskResultStatus)JobResultStatusInt.Value: TaskResultStatus.FAIL;
            }
        }
        [DataMember]
        public int? JobResultStatusInt { get; set; }
        [DataMember]
        public int? FinishedNodesCount { get; set; }
        [DataMember]
        public int? UnreachableNodesCount { get; set; }
        [DataMember]
        public int? TimeoutedNodesCount { get; set; }
        [DataMember]
        public bool HasNodeSessions { get; set; }
    }
}
