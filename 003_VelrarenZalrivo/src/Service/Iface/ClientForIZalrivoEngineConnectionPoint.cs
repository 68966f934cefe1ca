/*
 * Turns each call on the engine connection-point interface into a typed message and sends it
 * through the send machinery inherited from ConnectedClientEngine. Every operation except Help
 * follows the same two steps. First it builds a message from the shared checksum provider, the
 * correlation id carried by the caller's IOperationContext and the call's own arguments. Then it
 * hands that message to SendMessage. Every method returns void and nothing here waits for an
 * answer. The message types built here are the ones that ServerForIZalrivoEngineConnectionPoint
 * recognises in ProcessMessage and invokes on its implementation.
 */
namespace Velraren.Zalrivo.Service.Iface
{
    using System;
    using System.Net;
    using Velraren.Messaging;
    
    
    /// <summary>
    /// Sending side of the connection point: the base class receives the send buffer and provides
    /// SendMessage, while this class only decides which message type each interface call becomes.
    /// </summary>
    public class ClientForIZalrivoEngineConnectionPoint : ConnectedClientEngine, IContextZalrivoEngineConnectionPoint
    {
        /// <summary>
        /// Passed to every message constructor; assigned once by the two-argument constructor and
        /// never changed, so all messages built by one instance share the same provider.
        /// </summary>
        private readonly IChecksumProvider _checksumProvider;
        
        /// <summary>
        /// Leaves _checksumProvider null and uses the base class's parameterless constructor, so no
        /// send buffer is supplied; messages built afterwards receive a null provider.
        /// </summary>
        public ClientForIZalrivoEngineConnectionPoint()
        {
        }
        
        /// <summary>
        /// The send buffer goes to the base class without a check here, while a null checksum
        /// provider is rejected with ArgumentNullException before the field is set, so an instance
        /// made through this constructor never holds a null provider.
        /// </summary>
        public ClientForIZalrivoEngineConnectionPoint(ISendBuffer sendBuffer, IChecksumProvider checksumProvider): base(sendBuffer)
        {
            if (checksumProvider == null)
                throw new ArgumentNullException();
            _checksumProvider = checksumProvider;
        }

        public void Help(IOperationContext context, string computerName, Guid computerGuid, IPEndPoint responseEndPoint)
        {
            // Always throws, whatever the arguments, so no message is built or sent for Help.
            throw new MessagingException("Mehtod is not labeled with VelrarenOperationContactAttribute.");
        }

        public void LoginRequest(
            IOperationContext context,
            string computerName,
            Guid computerGUID,
            Int32 version,
            string productCode)
        {
            // Reading context.CorrelationId comes first, so a null context ends in
            // NullReferenceException before anything is built or sent. The id is put into the
            // message so the receiving side can carry it into its own operation context.
            var message = new LoginRequestMessage(_checksumProvider, context.CorrelationId, computerName, computerGUID, version, productCode);
            // SendMessage is inherited and its result is not inspected; nothing here catches, so
            // any exception it raises reaches the caller directly.
            SendMessage(message);
        }

        public void ReportMainStatus(
            IOperationContext context,
            Guid computerGUID,
            Int32 mainStatus,
            Int32 urgentNotifs,
            Int32 warningNotifs,
            Int32 noticeNotifs,
            Int32 expStatus,
            Int32 licType,
            Int32 trialPeriodLength,
            Int32 licExpDays,
            DateTime licExpire,
            Int32 currDefsVer,
            DateTime currDefsTime,
            Int64 currNumOfDefs,
            Int32 currProgVer,
            Int32 latestDefsVer,
            Int32 latestProgVer,
            DateTime lastUpdateCheck,
            string incompatProductList,
            string modifiedFileList)
        {
            // The call's values are passed positionally in parameter order, and many neighbours
            // share a type (the run of Int32 counters, the three DateTime values), so a reordering
            // of the message constructor's parameters would still compile and silently mix fields.
            var message = new ReportMainStatusMessage(_checksumProvider, context.CorrelationId, computerGUID, mainStatus, urgentNotifs, warningNotifs, noticeNotifs, expStatus, licType, trialPeriodLength, licExpDays, licExpire, currDefsVer, currDefsTime, currNumOfDefs, currProgVer, latestDefsVer, latestProgVer, lastUpdateCheck, incompatProductList, modifiedFileList);
            SendMessage(message);
        }

        public void QueryTasksDefinition(
            IOperationContext context,
            Guid computerGUID)
        {
            // Only the computer's GUID travels with this query besides the correlation id.
            var message = new QueryTasksDefinitionMessage(_checksumProvider, context.CorrelationId, computerGUID);
            SendMessage(message);
        }

        public void QueryGlobalProperties(
            IOperationContext context,
            Guid computerGUID)
        {
            var message = new QueryGlobalPropertiesMessage(_checksumProvider, context.CorrelationId, computerGUID);
            SendMessage(message);
        }

        public void QueryProviderProperties(
            IOperationContext context,
            Guid computerGUID,
            string providerName)
        {
            // providerName is forwarded exactly as given; a null or empty name is not checked
            // here.
            var message = new QueryProviderPropertiesMessage(_checksumProvider, context.CorrelationId, computerGUID, providerName);
            SendMessage(message);
        }

        public void ReportSessionStatus(
            IOperationContext context,
            Guid computerGUID,
            Guid installationGuid,
            Int32 sessionId,
            Int32 type,
            Guid taskGUID,
            Int64 testedFiles,
            Int64 testedFolders,
            Int64 testedData,
            Int64 infectedFiles,
            DateTime tStarted,
            Int64 runTime,
            Int32 status,
            Int64 error,
            Int64 percent,
            string lastScanned,
            DateTime tCallTime)
        {
            // The Int64 counters and the two DateTime values sit close together, so the argument
            // order must match the message constructor exactly or values land in the wrong fields
            // without a compile error.
            var message = new ReportSessionStatusMessage(_checksumProvider, context.CorrelationId, computerGUID, installationGuid, sessionId, type, taskGUID, testedFiles, testedFolders, testedData, infectedFiles, tStarted, runTime, status, error, percent, lastScanned, tCallTime);
            SendMessage(message);
        }

        public void ReportSessionResult(
            IOperationContext context,
            Guid computerGUID,
            Int32 sessionId,
            DateTime pfTime,
            string path,
            string virus,
            Int64 type,
            Int64 error,
            Int64 flags,
            Int64 virusFlags)
        {
            // Same shape as ReportProviderResult except that a session id takes the place of the
            // provider name.
            var message = new ReportSessionResultMessage(_checksumProvider, context.CorrelationId, computerGUID, sessionId, pfTime, path, virus, type, error, flags, virusFlags);
            SendMessage(message);
        }

        public void ReportProviderStatus(
            IOperationContext context,
            Guid computerGUID,
            string providerName,
            Int32 status,
            string lastScan,
            string lastInf,
            Int32 numOfScanned,
            Int32 numOfInfected)
        {
            var message = new ReportProviderStatusMessage(_checksumProvider, context.CorrelationId, computerGUID, providerName, status, lastScan, lastInf, numOfScanned, numOfInfected);
            SendMessage(message);
        }

        public void ReportProviderResult(
            IOperationContext context,
            Guid computerGUID,
            string providerName,
            DateTime pfTime,
            string path,
            string virus,
            Int64 type,
            Int64 error,
            Int64 flags,
            Int64 virusFlags)
        {
            var message = new ReportProviderResultMessage(_checksumProvider, context.CorrelationId, computerGUID, providerName, pfTime, path, virus, type, error, flags, virusFlags);
            SendMessage(message);
        }

        public void TaskCreateConfirm(
            IOperationContext context,
            Guid computerGUID,
            Guid taskGuid)
        {
            // Task create and delete confirmations carry both the computer GUID and the task GUID;
            // their type names appear in the server's confirmation-name set.
            var message = new TaskCreateConfirmMessage(_checksumProvider, context.CorrelationId, computerGUID, taskGuid);
            SendMessage(message);
        }

        public void TaskDeleteConfirm(
            IOperationContext context,
            Guid computerGUID,
            Guid taskGuid)
        {
            var message = new TaskDeleteConfirmMessage(_checksumProvider, context.CorrelationId, computerGUID, taskGuid);
            SendMessage(message);
        }

        public void ReportOSVersion(
            IOperationContext context,
            Guid computerGUID,
            Int32 majorVersion,
            Int32 minorVersion,
            Int32 buildNumber,
            Int32 platformId,
            string csdVersion,
            Int32 servicePackMajor,
            Int32 servicePackMinor,
            Int32 suiteMask,
            Int32 productType)
        {
            var message = new ReportOSVersionMessage(_checksumProvider, context.CorrelationId, computerGUID, majorVersion, minorVersion, buildNumber, platformId, csdVersion, servicePackMajor, servicePackMinor, suiteMask, productType);
            SendMessage(message);
        }

        public void NotifyProviderStatusHistory(
            IOperationContext context,
            DateTime start,
            Int32 type,
            Guid computerGUID,
            string providerName,
            Int32 numOfScanned,
            Int32 numOfInfected)
        {
            // Unlike the other reports, start and type come before computerGUID here, following
            // this method's own parameter order.
            var message = new NotifyProviderStatusHistoryMessage(_checksumProvider, context.CorrelationId, start, type, computerGUID, providerName, numOfScanned, numOfInfected);
            SendMessage(message);
        }

        public void NotifyProviderStatusHistory2(
            IOperationContext context,
            Int32 type,
            Guid computerGUID,
            string providerName,
            string data)
        {
            // The history payload travels as a single string, data, rather than as separate
            // counters like NotifyProviderStatusHistory.
            var message = new NotifyProviderStatusHistory2Message(_checksumProvider, context.CorrelationId, type, computerGUID, providerName, data);
            SendMessage(message);
        }

        public void ScanStartConfirmation(
            IOperationContext context,
            Guid taskGuid)
        {
            // This and the scan confirmations after it carry only the task GUID and the
            // correlation id, with no computer GUID.
            var message = new ScanStartConfirmationMessage(_checksumProvider, context.CorrelationId, taskGuid);
            SendMessage(message);
        }

        public void StopScanConfirmation(
            IOperationContext context,
            Guid taskGUID)
        {
            var message = new StopScanConfirmationMessage(_checksumProvider, context.CorrelationId, taskGUID);
            SendMessage(message);
        }

        public void PauseScanConfirmation(
            IOperationContext context,
            Guid taskGUID)
        {
            var message = new PauseScanConfirmationMessage(_checksumProvider, context.CorrelationId, taskGUID);
            SendMessage(message);
        }

        public void ResumeScanConfirmation(
            IOperationContext context,
            Guid taskGUID)
        {
            var message = new ResumeScanConfirmationMessage(_checksumProvider, context.CorrelationId, taskGUID);
            SendMessage(message);
        }

        public void ProviderStartConfirmation(
            IOperationContext context,
            string providerName)
        {
            // Carries only providerName and the correlation id; the stop confirmation below has
            // the same shape.
            var message = new ProviderStartConfirmationMessage(_checksumProvider, context.CorrelationId, providerName);
            SendMessage(message);
        }

        public void ProviderStopConfirmation(
            IOperationContext context,
            string providerName)
        {
            var message = new ProviderStopConfirmationMessage(_checksumProvider, context.CorrelationId, providerName);
            SendMessage(message);
        }
    }
}
