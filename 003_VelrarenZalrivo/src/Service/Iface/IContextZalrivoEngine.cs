/*
 * Groups what an engine is told: its login reply, task definitions and deletions by task GUID,
 * global and per-provider properties, scan and provider control, updates, its licence,
 * confirmations of results and status, proxy settings, a history query and forced uninstall. Every
 * member returns void, so no answer comes back through the call itself.
 */
using System;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Iface {
    /// <summary>
    /// The engine's side of the protocol: each member is one message the server sends to an engine,
    /// with the operation context first, as in IContextZalrivoEngineConnectionPoint.
    /// </summary>
    public interface IContextZalrivoEngine {
        /// <summary>
        /// reason holds an EngineLoginError as its number, e.g. 4 for ComputerDoesntExists and 0
        /// for Success.
        /// </summary>
        void LoginResponse(IOperationContext context, bool result, Guid computerGUID, DateTime serverTime, int reason);
        void NotifyTaskDefinition(IOperationContext context, Guid taskGUID, VelrarenProperties properties);
        void NotifyTaskDelete(IOperationContext context, Guid taskGUID);
        void NotifyGlobalProperties(IOperationContext context, VelrarenProperties properties);
        void NotifyProviderProperties(IOperationContext context, string providerName, VelrarenProperties properties);
        /// <summary>
        /// flags goes through as a plain int; StopScan, PauseScan and ResumeScan take the same
        /// three arguments.
        /// </summary>
        void StartScan(IOperationContext context, Guid taskGUID, int flags);
        void StopScan(IOperationContext context, Guid taskGUID, int flags);
        void PauseScan(IOperationContext context, Guid taskGUID, int flags);
        void ResumeScan(IOperationContext context, Guid taskGUID, int flags);
        void ProviderStart(IOperationContext context, string providerName);
        void ProviderStop(IOperationContext context, string providerName);
        void UpdateProgram(IOperationContext context);
        void UpdateVPS(IOperationContext context);
        void SetLicenseFile(IOperationContext context, string license);
        void SessionResultConfirmation(IOperationContext context, int sessionId, string path);
        void ProviderResultConfirmation(IOperationContext context, string providerName, string path);
        /// <summary>
        /// percent is a long and tCallTime a DateTime, sent alongside the session id and its status
        /// number.
        /// </summary>
        void SessionStatusConfirmation(IOperationContext context, int sessionId, int status, long percent, DateTime tCallTime);
        void NotifyProxySettings(IOperationContext context, string oemId, int type, string address, int port, string login, string password, int useNTLM);
        void QueryProviderStatusesHistory(IOperationContext context, int type, DateTime start);
        void ForceUninstall(IOperationContext context);
    }
}
