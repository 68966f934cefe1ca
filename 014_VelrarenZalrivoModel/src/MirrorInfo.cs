using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// The update mirror's state. Its members are properties, which the console's mirror view binds.
    /// </summary>
    [DataContract]
    public class MirrorInfo
    {
        [DataMember]
        public DateTime ProgramAndVpsTimestamp { get; set; }

        [DataMember]
        public string ProgramVersion { get; set; }

        [DataMember]
        public string VpsVersion { get; set; }

        [DataMember]
        public DateTime MirrorStateCheckUtc { get; set; }
        /// <summary>
        /// MirrorStateCheckUtc in local time zone
        /// </summary>
        public DateTime MirrorStateCheck
        {
            // Not a DataMember, so the receiver computes it from its own time zone.
            get
            {
                // The offset is taken for the current moment, not for MirrorStateCheckUtc. A check
                // stored before a daylight-saving change is shifted by today's offset.
                TimeSpan timeSpan = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.UtcNow);
				return MirrorStateCheckUtc.Add(timeSpan);
            }
        }
        [DataMember]
        public int MirrorState { get; set; }

        [DataMember]
        public int MirrorError { get; set; }
    }

    /// <summary>
    /// Values of MirrorInfo.MirrorState; the update engine gives 0 when it cannot be asked.
    /// </summary>
    public enum UpdateEngineStatus
    {
        Ready = 0
    }

    /// <summary>
    /// Values of MirrorInfo.MirrorError; the update engine gives 0 when it cannot be asked.
    /// </summary>
    public enum UpdateEngineError
    {
        FreshUpdateUnknown = 0
    }
}
