/*
 * Defines four engine messages and a registry that maps message names to the constructors that
 * rebuild them from a stream. Each message has two constructors. The sending one writes the
 * message's name and then its fields, in a fixed order, into a MemoryStream, keeps the bytes as
 * `_rawBody`, wraps them with `CreateRawMessage` and calls `BuildHeader`. The receiving one reads
 * the same fields back, in the same order, from a BinaryReader after the base constructor has
 * taken the header. `Invoke` passes the stored fields to the matching method on
 * `IContextZalrivoEngine`. The helper class maps name strings to those receiving constructors so
 * an instance can be created by reflection from a name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Velraren.Zalrivo.Service.Iface {
    /// <summary>
    /// Carries a session id, a status code, a 64-bit percent value and a call time, and hands them
    /// to `SessionStatusConfirmation` when invoked.
    /// </summary>
    public class SessionStatusConfirmationMessage : Velraren.Messaging.Message {
        private int _sessionId;
        private int _status;
        private long _percent;
        private DateTime _tCallTime;
        /// <summary>
        /// Reads exactly what the sending constructor writes after the name: Int32, Int32, Int64,
        /// and then an Int64 file time. Reordering either side shifts every later field, for
        /// example so that `_status` would receive the low half of `_percent`. The leading name
        /// string is not read here.
        /// </summary>
        internal SessionStatusConfirmationMessage(Velraren.Messaging.MessageHeader header, System.IO.BinaryReader __reader) : base(header,__reader) {
            _sessionId = __reader.ReadInt32();
            _status = __reader.ReadInt32();
            _percent = __reader.ReadInt64();
            // `FromFileTimeUtc` returns a DateTime of Kind Utc and throws
            // ArgumentOutOfRangeException for negative or out-of-range file times.
            _tCallTime = DateTime.FromFileTimeUtc(__reader.ReadInt64());
        }
        /// <summary>
        /// The fields are set alongside the write so that the instance that built the bytes can
        /// also `Invoke` without decoding them again.
        /// </summary>
        internal SessionStatusConfirmationMessage(Velraren.Messaging.IChecksumProvider checksumProvider, Guid correlationId, int sessionId, int status, long percent, DateTime tCallTime) {
            MemoryStream __stream = new MemoryStream();
            using (BinaryWriter __writer = new BinaryWriter(__stream)) {
                // This name is the key the helper's dictionary uses to find the receiving
                // constructor, so the two strings must stay identical.
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, "SessionStatusConfirmationMessage");
                _sessionId = sessionId;
                __writer.Write(sessionId);
                _status = status;
                __writer.Write(status);
                _percent = percent;
                __writer.Write(percent);
                _tCallTime = tCallTime;
                // `ToFileTimeUtc` converts a Local time to UTC first, so a Local value comes back
                // as the same instant with Kind Utc. It throws for times before the file-time
                // epoch.
                __writer.Write(tCallTime.ToFileTimeUtc());
                // Flushing before `ToArray` makes sure every written byte is in the stream that is
                // copied.
                __writer.Flush();
                // `ToArray` copies the used bytes, so `_rawBody` does not depend on the stream
                // once the writer disposes it.
                _rawBody = __stream.ToArray();
                // The body is combined with the checksum provider and correlation id. The
                // remaining three arguments are the same constants in every message type in this
                // file.
                _raw = Velraren.Messaging.Message.CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                // Runs last in every sending constructor, after `_raw` has been assigned; keep
                // that order.
                BuildHeader();
            }
        }
        /// <summary>
        /// Passes the operation context first and then the decoded fields, in declaration order.
        /// </summary>
        public void Invoke(IContextZalrivoEngine implementation, IOperationContext operationContext) {
            implementation.SessionStatusConfirmation(operationContext, _sessionId, _status, _percent, _tCallTime);
        }
        /// <summary>
        /// Marks this type with RemoveDuplicates; Required is left unset here, unlike
        /// `ForceUninstallMessage`.
        /// </summary>
        protected override void SetStaticInformation() {
            this.RemoveDuplicates = true;
        }
    }
    /// <summary>
    /// Carries proxy settings as four strings and three Int32 values and forwards them to
    /// `NotifyProxySettings`.
    /// </summary>
    public class NotifyProxySettingsMessage : Velraren.Messaging.Message {
        private string _oemId;
        private int _type;
        private string _address;
        private int _port;
        private string _login;
        private string _password;
        private int _useNTLM;
        /// <summary>
        /// Strings are read with `ReadMessageString` to pair with `WriteMessageString` on the
        /// sending side. The order is string, int, string, int, string, string, int, matching the
        /// sending constructor one for one.
        /// </summary>
        internal NotifyProxySettingsMessage(Velraren.Messaging.MessageHeader header, System.IO.BinaryReader __reader) : base(header,__reader) {
            _oemId = Velraren.Messaging.MessageUtil.ReadMessageString(__reader);
            _type = __reader.ReadInt32();
            _address = Velraren.Messaging.MessageUtil.ReadMessageString(__reader);
            _port = __reader.ReadInt32();
            _login = Velraren.Messaging.MessageUtil.ReadMessageString(__reader);
            _password = Velraren.Messaging.MessageUtil.ReadMessageString(__reader);
            _useNTLM = __reader.ReadInt32();
        }
        /// <summary>
        /// String arguments go through `MessageUtil.WriteMessageString`; how a null string is
        /// encoded is decided there, not in this constructor.
        /// </summary>
        internal NotifyProxySettingsMessage(Velraren.Messaging.IChecksumProvider checksumProvider, Guid correlationId, string oemId, int type, string address, int port, string login, string password, int useNTLM) {
            MemoryStream __stream = new MemoryStream();
            using (BinaryWriter __writer = new BinaryWriter(__stream)) {
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, "NotifyProxySettingsMessage");
                _oemId = oemId;
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, oemId);
                _type = type;
                __writer.Write(type);
                _address = address;
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, address);
                _port = port;
                __writer.Write(port);
                _login = login;
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, login);
                _password = password;
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, password);
                _useNTLM = useNTLM;
                // The flag travels as a 4-byte Int32, not a bool, and the receiving side reads it
                // with `ReadInt32`.
                __writer.Write(useNTLM);
                __writer.Flush();
                _rawBody = __stream.ToArray();
                _raw = Velraren.Messaging.Message.CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }
        /// <summary>
        /// The implementation receives the raw integer values for type and useNTLM unchanged.
        /// </summary>
        public void Invoke(IContextZalrivoEngine implementation, IOperationContext operationContext) {
            implementation.NotifyProxySettings(operationContext, _oemId, _type, _address, _port, _login, _password, _useNTLM);
        }
        protected override void SetStaticInformation() {
            this.RemoveDuplicates = true;
        }
    }
    /// <summary>
    /// Carries a type code and a start time and forwards them to `QueryProviderStatusesHistory`.
    /// </summary>
    public class QueryProviderStatusesHistoryMessage : Velraren.Messaging.Message {
        private int _type;
        private DateTime _start;
        internal QueryProviderStatusesHistoryMessage(Velraren.Messaging.MessageHeader header, System.IO.BinaryReader __reader) : base(header,__reader) {
            _type = __reader.ReadInt32();
            // The start time is stored as a file time, so it is rebuilt with Kind Utc, whatever
            // Kind the sender used.
            _start = DateTime.FromFileTimeUtc(__reader.ReadInt64());
        }
        internal QueryProviderStatusesHistoryMessage(Velraren.Messaging.IChecksumProvider checksumProvider, Guid correlationId, int type, DateTime start) {
            MemoryStream __stream = new MemoryStream();
            using (BinaryWriter __writer = new BinaryWriter(__stream)) {
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, "QueryProviderStatusesHistoryMessage");
                _type = type;
                __writer.Write(type);
                _start = start;
                // The same `ToFileTimeUtc` conversion and range limits apply as for
                // `SessionStatusConfirmationMessage`.
                __writer.Write(start.ToFileTimeUtc());
                __writer.Flush();
                _rawBody = __stream.ToArray();
                _raw = Velraren.Messaging.Message.CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }
        /// <summary>
        /// Only the two decoded fields are passed on after the context.
        /// </summary>
        public void Invoke(IContextZalrivoEngine implementation, IOperationContext operationContext) {
            implementation.QueryProviderStatusesHistory(operationContext, _type, _start);
        }
        protected override void SetStaticInformation() {
            this.RemoveDuplicates = true;
        }
    }
    /// <summary>
    /// Has no fields: its body consists only of its name string, and `Invoke` calls
    /// `ForceUninstall` with just the context.
    /// </summary>
    public class ForceUninstallMessage : Velraren.Messaging.Message {
        /// <summary>
        /// The body is empty, so this constructor leaves everything to the base constructor.
        /// </summary>
        internal ForceUninstallMessage(Velraren.Messaging.MessageHeader header, System.IO.BinaryReader __reader) : base(header,__reader) {
        }
        /// <summary>
        /// The same write, flush, wrap and header sequence as the other messages, with no fields
        /// after the name.
        /// </summary>
        internal ForceUninstallMessage(Velraren.Messaging.IChecksumProvider checksumProvider, Guid correlationId) {
            MemoryStream __stream = new MemoryStream();
            using (BinaryWriter __writer = new BinaryWriter(__stream)) {
                Velraren.Messaging.MessageUtil.WriteMessageString(__writer, "ForceUninstallMessage");
                __writer.Flush();
                _rawBody = __stream.ToArray();
                _raw = Velraren.Messaging.Message.CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }
        public void Invoke(IContextZalrivoEngine implementation, IOperationContext operationContext) {
            implementation.ForceUninstall(operationContext);
        }
        /// <summary>
        /// The only message in this file that sets Required as well as RemoveDuplicates.
        /// </summary>
        protected override void SetStaticInformation() {
            this.Required = true;
            this.RemoveDuplicates = true;
        }
    }
    /// <summary>
    /// Holds the name-to-constructor table for every message this engine interface can receive.
    /// That includes the `Management.Iface` messages as well as the four defined above.
    /// </summary>
    public class IZalrivoEngineMessageFactoryHelper : Velraren.Messaging.IMessageRegistrator {
        /// <summary>
        /// The key is the name string written at the start of each body, and the value is that
        /// type's (MessageHeader, BinaryReader) constructor.
        /// </summary>
        private Dictionary<string, System.Reflection.ConstructorInfo> _messages;
        public IZalrivoEngineMessageFactoryHelper() {
            _messages = new Dictionary<string, System.Reflection.ConstructorInfo>();
            // The binding flags include NonPublic so that the internal receiving constructors are
            // found. The parameter list selects the reading constructor rather than the sending
            // one. `GetConstructor` returns null when nothing matches, and that null is stored
            // without error. `Dictionary.Add` throws ArgumentException if a key repeats, so each
            // name may appear once.
            _messages.Add("LoginResponseMessage", typeof(Velraren.Zalrivo.Management.Iface.LoginResponseMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("NotifyTaskDefinitionMessage", typeof(Velraren.Zalrivo.Management.Iface.NotifyTaskDefinitionMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("NotifyTaskDeleteMessage", typeof(Velraren.Zalrivo.Management.Iface.NotifyTaskDeleteMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("NotifyGlobalPropertiesMessage", typeof(Velraren.Zalrivo.Management.Iface.NotifyGlobalPropertiesMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("NotifyProviderPropertiesMessage", typeof(Velraren.Zalrivo.Management.Iface.NotifyProviderPropertiesMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("StartScanMessage", typeof(Velraren.Zalrivo.Management.Iface.StartScanMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("StopScanMessage", typeof(Velraren.Zalrivo.Management.Iface.StopScanMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("PauseScanMessage", typeof(Velraren.Zalrivo.Management.Iface.PauseScanMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("ResumeScanMessage", typeof(Velraren.Zalrivo.Management.Iface.ResumeScanMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("ProviderStartMessage", typeof(Velraren.Zalrivo.Management.Iface.ProviderStartMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("ProviderStopMessage", typeof(Velraren.Zalrivo.Management.Iface.ProviderStopMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("UpdateProgramMessage", typeof(Velraren.Zalrivo.Management.Iface.UpdateProgramMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("UpdateVPSMessage", typeof(Velraren.Zalrivo.Management.Iface.UpdateVPSMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("SetLicenseFileMessage", typeof(Velraren.Zalrivo.Management.Iface.SetLicenseFileMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("SessionResultConfirmationMessage", typeof(Velraren.Zalrivo.Management.Iface.SessionResultConfirmationMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("ProviderResultConfirmationMessage", typeof(Velraren.Zalrivo.Management.Iface.ProviderResultConfirmationMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            // These four keys match the literal names written by the sending constructors above,
            // such as "NotifyProxySettingsMessage"; renaming one side alone breaks the lookup.
            _messages.Add("SessionStatusConfirmationMessage", typeof(SessionStatusConfirmationMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("NotifyProxySettingsMessage", typeof(NotifyProxySettingsMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("QueryProviderStatusesHistoryMessage", typeof(QueryProviderStatusesHistoryMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
            _messages.Add("ForceUninstallMessage", typeof(ForceUninstallMessage).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(Velraren.Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
        }
        /// <summary>
        /// Returns the same dictionary instance, not a copy, so changes made by a caller affect
        /// every later lookup.
        /// </summary>
        public Dictionary<string, System.Reflection.ConstructorInfo> MessageTypes {
            get {
                return _messages;
            }
        }
    }
}
