/*
 * Receives decoded messages for the engine connection point and turns each one back into a call on
 * an IContextZalrivoEngineConnectionPoint implementation. ProcessMessage validates the message,
 * picks a handler by runtime type, and each handler runs message.Invoke with a fresh operation
 * context holding the implementation, the reply engine and the header's correlation id. After the
 * call, a message whose header name is in a fixed set of confirmation names is reported to the
 * reply engine's message queue when that queue exists. Every handled message returns its header
 * Length; null input, a missing header or an unknown type end in exceptions.
 */
namespace Velraren.Zalrivo.Service.Iface
{
    using System;
    using System.Collections.Generic;
    using Velraren.Messaging;
    
    
    /// <summary>
    /// Holds no per-message state: both instance fields are fixed at construction and the name set
    /// is static, so every instance shares the same confirmation names.
    /// </summary>
    public class ServerForIZalrivoEngineConnectionPoint : IMessageProcessor
    {    
        /// <summary>
        /// Filled once by the static constructor and only read afterwards. Lookups compare
        /// Header.MessageName with the default string comparer, which is ordinal and
        /// case-sensitive, so a name differing only in letter case is not treated as a
        /// confirmation.
        /// </summary>
        private static readonly ISet<string> _confirmationMessageNames;
        /// <summary>
        /// The object every handler's Invoke runs against; it is also placed into each operation
        /// context.
        /// </summary>
        private readonly IContextZalrivoEngineConnectionPoint _implementation;
        /// <summary>
        /// Reply engine; exposed through Reply and cast to IConnectedClientEngine when a handler
        /// needs the message queue.
        /// </summary>
        private readonly IContextZalrivoEngine _reply;
        
        static ServerForIZalrivoEngineConnectionPoint()
        {
            // Eight names, one per confirmation message type. A new confirmation message type must
            // be added here too, otherwise its handler still invokes the implementation but never
            // reports the message to the queue.
            _confirmationMessageNames = new HashSet<string>();
            _confirmationMessageNames.Add("TaskCreateConfirmMessage");
            _confirmationMessageNames.Add("TaskDeleteConfirmMessage");
            _confirmationMessageNames.Add("ScanStartConfirmationMessage");
            _confirmationMessageNames.Add("StopScanConfirmationMessage");
            _confirmationMessageNames.Add("PauseScanConfirmationMessage");
            _confirmationMessageNames.Add("ResumeScanConfirmationMessage");
            _confirmationMessageNames.Add("ProviderStartConfirmationMessage");
            _confirmationMessageNames.Add("ProviderStopConfirmationMessage");
        }
        
        /// <summary>
        /// Read-only access to the reply engine; ClientEngine goes through this property rather
        /// than the field.
        /// </summary>
        public IContextZalrivoEngine Reply
        {
            get { return _reply; }
        }            

        public ServerForIZalrivoEngineConnectionPoint(
            IContextZalrivoEngineConnectionPoint implementation,
            IContextZalrivoEngine reply)
        {
            // reply is checked before implementation, so when both are null the exception comes
            // from the reply check; neither ArgumentNullException names its parameter.
            if (reply == null)
                throw new ArgumentNullException();
            _reply = reply;
            if (implementation == null)
                throw new ArgumentNullException();
            _implementation = implementation;
        }

        /// <summary>
        /// The returned value is the Length from the header of the handled message. A null message
        /// throws ArgumentNullException and a message without a header throws ArgumentException,
        /// both before any dispatch or invocation.
        /// </summary>
        public int ProcessMessage(Message message)
        {
            if (message == null)
                throw new ArgumentNullException();
            if (message.Header == null)
                throw new ArgumentException();

            // Type tests run top to bottom and the first match wins, so if one listed message type
            // derived from another, it would be routed by whichever test comes earlier in this
            // chain.
            if (message is LoginRequestMessage)
                return HandleLoginRequest(message as LoginRequestMessage);
            if (message is ReportMainStatusMessage)
                return HandleReportMainStatus(message as ReportMainStatusMessage);
            if (message is QueryTasksDefinitionMessage)
                return HandleQueryTasksDefinition(message as QueryTasksDefinitionMessage);
            if (message is QueryGlobalPropertiesMessage)
                return HandleQueryGlobalProperties(message as QueryGlobalPropertiesMessage);
            if (message is QueryProviderPropertiesMessage)
                return HandleQueryProviderProperties(message as QueryProviderPropertiesMessage);
            
            if (message is ReportSessionStatusMessage)
                return HandleReportSessionStatus(message as ReportSessionStatusMessage);
            if (message is ReportSessionResultMessage)
                return HandleReportSessionResult(message as ReportSessionResultMessage);
            if (message is ReportProviderStatusMessage)
                return HandleReportProviderStatus(message as ReportProviderStatusMessage);
            if (message is ReportProviderResultMessage)
                return HandleReportProviderResult(message as ReportProviderResultMessage);

            if (message is TaskCreateConfirmMessage)
                return HandleTaskCreateConfirm(message as TaskCreateConfirmMessage);
            if (message is TaskDeleteConfirmMessage)
                return HandleTaskDeleteConfirm(message as TaskDeleteConfirmMessage);

            if (message is ReportOSVersionMessage)
                return HandleReportOSVersion(message as ReportOSVersionMessage);
            if (message is NotifyProviderStatusHistoryMessage)
                return HandleNotifyProviderStatusHistory(message as NotifyProviderStatusHistoryMessage);
            if (message is NotifyProviderStatusHistory2Message)
                return HandleNotifyProviderStatusHistory2(message as NotifyProviderStatusHistory2Message);
            
            if (message is ScanStartConfirmationMessage)
                return HandleScanStartConfirmation(message as ScanStartConfirmationMessage);
            if (message is StopScanConfirmationMessage)
                return HandleStopScanConfirmation(message as StopScanConfirmationMessage);
            if (message is PauseScanConfirmationMessage)
                return HandlePauseScanConfirmation(message as PauseScanConfirmationMessage);
            if (message is ResumeScanConfirmationMessage)
                return HandleResumeScanConfirmation(message as ResumeScanConfirmationMessage);
            if (message is ProviderStartConfirmationMessage)
                return HandleProviderStartConfirmation(message as ProviderStartConfirmationMessage);
            if (message is ProviderStopConfirmationMessage)
                return HandleProviderStopConfirmation(message as ProviderStopConfirmationMessage);
            // Reached for any message type without a branch above; the header was checked at
            // entry, so MessageName can be read here without a null header.
            throw new MessagingException("Message could not be handled: " + message.Header.MessageName);
        }

        private int HandleHelp(HelpMessage message)
        {
            throw new MessagingException("Invoke a method not labeled as operation contract.");
        }
        /// <summary>
        /// Shape shared by every handler below: invoke, then confirm, then return the header
        /// length. If Invoke throws, the exception leaves before Confirmed, so a call that failed
        /// is never reported to the queue.
        /// </summary>
        private int HandleLoginRequest(LoginRequestMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            // The test uses the header's name, not the runtime type. Because && short-circuits,
            // the cast inside ClientEngine is evaluated only when the name is in the set; for
            // example, a header named TaskCreateConfirmMessage leads to the cast and the queue
            // check, while any name outside the set skips both.
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            // Read after the call and any confirmation; ProcessMessage passes it straight back to
            // its own caller.
            return message.Header.Length;
        }

        private int HandleReportMainStatus(ReportMainStatusMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleQueryTasksDefinition(QueryTasksDefinitionMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleQueryGlobalProperties(QueryGlobalPropertiesMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleQueryProviderProperties(QueryProviderPropertiesMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleReportSessionStatus(ReportSessionStatusMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleReportSessionResult(ReportSessionResultMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleReportProviderStatus(ReportProviderStatusMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleReportProviderResult(ReportProviderResultMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        /// <summary>
        /// The first handler whose message type name appears in the confirmation set, so when its
        /// header carries that name and a queue exists, the queue branch runs after the invoke.
        /// </summary>
        private int HandleTaskCreateConfirm(TaskCreateConfirmMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleTaskDeleteConfirm(TaskDeleteConfirmMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleReportOSVersion(ReportOSVersionMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleNotifyProviderStatusHistory(NotifyProviderStatusHistoryMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleNotifyProviderStatusHistory2(NotifyProviderStatusHistory2Message message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        /// <summary>
        /// Like the other scan confirmations below, this type's name is in the set, so the queue is
        /// told once the implementation has returned.
        /// </summary>
        private int HandleScanStartConfirmation(ScanStartConfirmationMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleStopScanConfirmation(StopScanConfirmationMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandlePauseScanConfirmation(PauseScanConfirmationMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleResumeScanConfirmation(ResumeScanConfirmationMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleProviderStartConfirmation(ProviderStartConfirmationMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }

        private int HandleProviderStopConfirmation(ProviderStopConfirmationMessage message)
        {
            message.Invoke(_implementation, CreateOperationContext(message));
            if (_confirmationMessageNames.Contains(message.Header.MessageName) && ClientEngine.MessageQueue != null)
            {
                // Confirmed receives the same message object that was just invoked, after the
                // implementation call has completed.
                ClientEngine.MessageQueue.Confirmed(message);
            }
            return message.Header.Length;
        }
        
        /// <summary>
        /// A fresh context is built for every message, so no state carries over between calls. The
        /// incoming correlation id is copied over so that any reply sent through ZalrivoEngine can be
        /// tied back to this request.
        /// </summary>
        private IOperationContext CreateOperationContext(Message message)
        {
            var result = new ZalrivoOperationContext();
            // Both endpoints go into the context so the invoked method can reach the
            // implementation and the reply engine through it, not only through this server.
            result.ZalrivoEngineConnectionPoint = _implementation;
            result.ZalrivoEngine = _reply;
            result.CorrelationId = message.Header.CorrelationId;
            return result;
        }

        /// <summary>
        /// Evaluated on every access, so no engine reference is cached between messages.
        /// </summary>
        private IConnectedClientEngine ClientEngine
        {
            // An explicit cast, so a reply engine that does not implement IConnectedClientEngine
            // throws InvalidCastException here rather than yielding null.
            get { return (IConnectedClientEngine)Reply; }
        }
    }
}
