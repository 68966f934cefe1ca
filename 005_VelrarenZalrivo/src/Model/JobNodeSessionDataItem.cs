/*
 * Holds one node's name and run times for serialization and derives a result from which of the two
 * times are set.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    [DataContract]
    public class JobNodeSessionDataItem
    {
        [DataMember]
        public String NodeName { get; set; }

        [DataMember]
        public DateTime? StartTime { get; set; }

        [DataMember]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Not a DataMember, so it is never serialized and is recomputed on each read; with an end
        /// time but no start time it still reports Unreachable.
        /// </summary>
        public NodeSessionResult Result
        {
            get
            {
                if (StartTime.HasValue && EndTime.HasValue)
                    return NodeSessionResult.Success;
                else if (StartTime.HasValue)
                    return NodeSessionResult.TimelimitExceeded;
                return NodeSessionResult.Unreachable;
            }
        }
    }
}
