using System;

namespace Velraren.Zalrivo.Service.Iface
{
    /// <summary>
    /// The context of one call: a new context starts a conversation with a new correlation id;
    /// a received message's context carries the id it came with.
    /// </summary>
    public class ZalrivoOperationContext : IOperationContext
    {
        public ZalrivoOperationContext()
        {
            CorrelationId = Guid.NewGuid();
        }

        public IContextZalrivoEngineConnectionPoint ZalrivoEngineConnectionPoint { get; set; }
        public IContextZalrivoEngine ZalrivoEngine { get; set; }
        public Guid CorrelationId { get; set; }
    }
}
