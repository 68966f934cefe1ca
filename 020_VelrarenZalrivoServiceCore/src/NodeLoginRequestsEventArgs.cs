using System;
using System.Collections.Generic;

namespace Velraren.Zalrivo.Model
{
    /// <summary>
    /// Changes to the pending login requests of unknown computers.
    /// </summary>
    public class NodeLoginRequestsEventArgs : EventArgs
    {
        public NodeLoginRequestsEventArgs(IEnumerable<EntityBehavior<NodeLoginRequest>> requests)
        {
            Requests = requests;
        }

        public IEnumerable<EntityBehavior<NodeLoginRequest>> Requests { get; private set; }
    }
}
