/*
 * Offline counterpart of the connected proxy: it builds the same message for each engine
 * operation, but the SendMessage of DisconnectedClientEngine decides what happens to it. A message
 * goes into MessageQueue only when a queue is assigned and the message type marks it Required or
 * Confirmation. Otherwise it is logged and dropped, and a MessageQueueException from the queue is
 * logged rather than thrown.
 */
using System;
using Velraren.Messaging;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Iface
{
    /// <summary>
    /// Proxy of an engine that is not connected: each operation builds its message, which waits in
    /// the engine's queue when it must be delivered or confirmed.
    /// </summary>
    public class DisconnectedClientForIZalrivoEngine : DisconnectedClientEngine, IContextZalrivoEngine
    {
        /// <summary>
        /// Each message is built with this provider even when it is then dropped, so a queued
        /// message already carries its body checksum.
        /// </summary>
        private readonly IChecksumProvider _checksumProvider;

        public DisconnectedClientForIZalrivoEngine(IChecksumProvider checksumProvider)
        {
            // Rejected at construction, since every operation needs the provider to build its
            // message.
            if (checksumProvider == null)
                throw new ArgumentNullException();
            _checksumProvider = checksumProvider;
        }

        /// <summary>
        /// Whether this response waits in the queue depends only on the flags its message class
        /// sets in SetStaticInformation, not on any argument here.
        /// </summary>
        public void LoginResponse(IOperationContext context, bool result, Guid computerGUID, DateTime serverTime, int reason)
        {
            // A null context throws NullReferenceException before the message exists, so nothing
            // is queued.
            SendMessage(new LoginResponseMessage(_checksumProvider, context.CorrelationId, result, computerGUID, serverTime, reason));
        }

        public void NotifyTaskDefinition(IOperationContext context, Guid taskGUID, VelrarenProperties properties)
        {
            SendMessage(new NotifyTaskDefinitionMessage(_checksumProvider, context.CorrelationId, taskGUID, properties));
        }

        public void NotifyTaskDelete(IOperationContext context, Guid taskGUID)
        {
            SendMessage(new NotifyTaskDeleteMessage(_checksumProvider, context.CorrelationId, taskGUID));
        }

        public void NotifyGlobalProperties(IOperationContext context, VelrarenProperties properties)
        {
            SendMessage(new NotifyGlobalPropertiesMessage(_checksumProvider, context.CorrelationId, properties));
        }

        public void NotifyProviderProperties(IOperationContext context, string providerName, VelrarenProperties properties)
        {
            SendMessage(new NotifyProviderPropertiesMessage(_checksumProvider, context.CorrelationId, providerName, properties));
        }

        public void StartScan(IOperationContext context, Guid taskGUID, int flags)
        {
            // With no MessageQueue assigned, this message is built and then discarded with a debug
            // log line.
            SendMessage(new StartScanMessage(_checksumProvider, context.CorrelationId, taskGUID, flags));
        }

        public void StopScan(IOperationContext context, Guid taskGUID, int flags)
        {
            SendMessage(new StopScanMessage(_checksumProvider, context.CorrelationId, taskGUID, flags));
        }

        public void PauseScan(IOperationContext context, Guid taskGUID, int flags)
        {
            SendMessage(new PauseScanMessage(_checksumProvider, context.CorrelationId, taskGUID, flags));
        }

        public void ResumeScan(IOperationContext context, Guid taskGUID, int flags)
        {
            SendMessage(new ResumeScanMessage(_checksumProvider, context.CorrelationId, taskGUID, flags));
        }

        public void ProviderStart(IOperationContext context, string providerName)
        {
            SendMessage(new ProviderStartMessage(_checksumProvider, context.CorrelationId, providerName));
        }

        public void ProviderStop(IOperationContext context, string providerName)
        {
            SendMessage(new ProviderStopMessage(_checksumProvider, context.CorrelationId, providerName));
        }

        public void UpdateProgram(IOperationContext context)
        {
            SendMessage(new UpdateProgramMessage(_checksumProvider, context.CorrelationId));
        }

        public void UpdateVPS(IOperationContext context)
        {
            SendMessage(new UpdateVPSMessage(_checksumProvider, context.CorrelationId));
        }

        /// <summary>
        /// The caller learns nothing of whether the message was queued or dropped: the method
        /// returns void, and a MessageQueueException is only logged.
        /// </summary>
        public void SetLicenseFile(IOperationContext context, string license)
        {
            SendMessage(new SetLicenseFileMessage(_checksumProvider, context.CorrelationId, license));
        }

        public void SessionResultConfirmation(IOperationContext context, int sessionId, string path)
        {
            SendMessage(new SessionResultConfirmationMessage(_checksumProvider, context.CorrelationId, sessionId, path));
        }

        public void ProviderResultConfirmation(IOperationContext context, string providerName, string path)
        {
            SendMessage(new ProviderResultConfirmationMessage(_checksumProvider, context.CorrelationId, providerName, path));
        }

        /// <summary>
        /// tCallTime is fixed when the message is built, so a queued message carries the call time,
        /// not the time it is finally delivered.
        /// </summary>
        public void SessionStatusConfirmation(IOperationContext context, int sessionId, int status, long percent, DateTime tCallTime)
        {
            SendMessage(new SessionStatusConfirmationMessage(_checksumProvider, context.CorrelationId, sessionId, status, percent, tCallTime));
        }

        public void NotifyProxySettings(IOperationContext context, string oemId, int type, string address, int port, string login, string password, int useNTLM)
        {
            // Once queued, the message holds these settings as the raw bytes built here, login and
            // password included.
            SendMessage(new NotifyProxySettingsMessage(_checksumProvider, context.CorrelationId, oemId, type, address, port, login, password, useNTLM));
        }

        public void QueryProviderStatusesHistory(IOperationContext context, int type, DateTime start)
        {
            SendMessage(new QueryProviderStatusesHistoryMessage(_checksumProvider, context.CorrelationId, type, start));
        }

        public void ForceUninstall(IOperationContext context)
        {
            // Like every method here, this returns as soon as SendMessage has queued or dropped
            // the message; no delivery is attempted.
            SendMessage(new ForceUninstallMessage(_checksumProvider, context.CorrelationId));
        }
    }
}
