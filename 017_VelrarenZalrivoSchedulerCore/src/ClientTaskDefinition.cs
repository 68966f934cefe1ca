using System;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Scheduler.Core
{
    /// <summary>
    /// Wraps client job definition.
    /// </summary>
    [VelrarenDataContract]
    public class ClientTaskDefinition
    {
        /// <summary>
        /// Job Id.
        /// </summary>
        [VelrarenDataItem]
        public Guid Id;

        /// <summary>
        /// Job Properties.
        /// </summary>
        [VelrarenDataItem]
        public VelrarenProperties Properties;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientTaskDefinition"/> class.
        /// </summary>
        public ClientTaskDefinition()
        {
            // Properties starts as an empty collection, so a new definition never has a null
            // Properties.
            this.Properties = new VelrarenProperties();
        }
    }
}
