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
                // The offset is taken for MirrorStateCheckUtc itself, so a check stored before a
                // daylight-saving change keeps the offset that applied at that moment.
                TimeSpan timeSpan = TimeZoneInfo.Local.GetUtcOffset(DateTime.SpecifyKind(MirrorStateCheckUtc, DateTimeKind.Utc));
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
