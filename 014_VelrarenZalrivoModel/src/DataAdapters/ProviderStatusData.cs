/*
 * Holds a status snapshot: a timestamp and two counts, items scanned and items infected. Each
 * value sits in a private field behind a get/set property marked as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Model.DataAdapters
{
    public class ProviderStatusData
    {
        private DateTime _timeStamp;
        private long _scanned;
        private long _infected;

        [DataMember]
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        [DataMember]
        public long Scanned
        {
            get { return _scanned; }
            set { _scanned = value; }
        }

        [DataMember]
        public long Infected
        {
            get { return _infected; }
            set { _infected = value; }
        }
    }
}
