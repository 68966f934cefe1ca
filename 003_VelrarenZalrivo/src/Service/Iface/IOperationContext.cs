/*
 * Bundles the connection point, the engine and a correlation Guid that every connection-point
 * method receives.
 */
using System;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Iface {
    public interface IOperationContext {
        IContextZalrivoEngineConnectionPoint ZalrivoEngineConnectionPoint { get; }
        IContextZalrivoEngine ZalrivoEngine { get; }
        Guid CorrelationId { get; }
    }
}
