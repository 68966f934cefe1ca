/*
 * Carries one SystemMessage to event handlers; the private setter blocks outside changes.
 */
using System;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Scheduler.Iface
{
    public class SystemMessageEventArgs : EventArgs
    {
        public SystemMessage SystemMessage { get; private set; }

        public SystemMessageEventArgs(SystemMessage systemMessage)
        {
            SystemMessage = systemMessage;
        }
    }
}
