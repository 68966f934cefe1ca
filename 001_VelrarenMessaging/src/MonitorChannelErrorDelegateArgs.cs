using System;

namespace Velraren.Messaging
{
    /// <summary>
    /// Carries the client proxy of the channel that failed.
    /// </summary>
    public class MonitorChannelErrorDelegateArgs : EventArgs
    {
        public MonitorChannelErrorDelegateArgs(object key)
        {
            Key = key;
        }

        public object Key { get; private set; }
    }
}
