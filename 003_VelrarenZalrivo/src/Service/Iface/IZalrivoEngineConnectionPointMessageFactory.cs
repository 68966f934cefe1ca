/*
 * Defines binary messages that carry an engine's reports and confirmations, plus a table that maps
 * each message name to the constructor that rebuilds that message from bytes. Each message class
 * has two constructors. The sending one writes the class name string and then its fields into a
 * MemoryStream, wraps that body through CreateRawMessage with a checksum provider and correlation
 * id, and builds the header. The receiving one takes an already parsed header and a reader and
 * reads the fields back in the same order. Invoke then passes the stored fields to the matching
 * method of an IContextZalrivoEngineConnectionPoint implementation. The table's string keys are
 * the same names the sending constructors write first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace Velraren.Zalrivo.Service.Iface {
    /// <summary>
    /// Carries operating system version details for one computer. After the name string, the body
    /// holds a 16-byte GUID, four 4-byte integers, the csdVersion string and four more 4-byte
    /// integers. That is 48 fixed bytes plus the two strings.
    /// </summary>
    public class ReportOSVersionMessage : Messaging.Message {
        /// <summary>
        /// Both constructors must set every field, because Invoke forwards the fields and never
        /// reads the raw bytes.
        /// </summary>
        private Guid _computerGUID;
        
        private int _majorVersion;
        
        private int _minorVersion;
        
        private int _buildNumber;
        
        private int _platformId;
        
        private string _csdVersion;

        private int _servicePackMajor;
        
        private int _servicePackMinor;

        private int _suiteMask;

        private int _productType;
        
        /// <summary>
        /// Receiving side: the base constructor gets the header and reader first, then the fields
        /// are read in exactly the order the sending constructor writes them. If the order or width
        /// of one field changes on one side only, every later field is misread.
        /// </summary>
        internal ReportOSVersionMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            // ReadBytes returns fewer than 16 bytes when the stream ends early, and the Guid
            // constructor then throws ArgumentException. ReadInt32 throws EndOfStreamException in
            // the same case.
            _computerGUID = new Guid(__reader.ReadBytes(16));
            _majorVersion = __reader.ReadInt32();
            _minorVersion = __reader.ReadInt32();
            _buildNumber = __reader.ReadInt32();
            _platformId = __reader.ReadInt32();
            // The string uses MessageUtil's own encoding, so it must be read with
            // ReadMessageString to match WriteMessageString on the sending side.
            _csdVersion = Messaging.MessageUtil.ReadMessageString(__reader);
            _servicePackMajor = __reader.ReadInt32();
            _servicePackMinor = __reader.ReadInt32();
            _suiteMask = __reader.ReadInt32();
            _productType = __reader.ReadInt32();
        }

        /// <summary>
        /// Sending side: serializes the arguments and builds the raw message in one pass, so the
        /// instance is complete when the constructor returns. checksumProvider and correlationId go
        /// only to CreateRawMessage, not into the body.
        /// </summary>
        internal ReportOSVersionMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, Guid computerGUID, int majorVersion, int minorVersion, int buildNumber, int platformId, string csdVersion, int servicePackMajor, int servicePackMinor, int suiteMask, int productType) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				// The name string comes first in the body and must stay identical to this class's
 				// key in IZalrivoEngineConnectionPointMessageFactoryHelper, since that dictionary
 				// is keyed by these names.
 				Messaging.MessageUtil.WriteMessageString(__writer, "ReportOSVersionMessage");
                _computerGUID = computerGUID;
                // ToByteArray yields 16 bytes in the order that new Guid(byte[]) expects, so the
                // GUID round-trips exactly.
                __writer.Write(computerGUID.ToByteArray());
                _majorVersion = majorVersion;
                // BinaryWriter writes each int as 4 little-endian bytes, and ReadInt32 reads them
                // back the same way. A majorVersion of 10 becomes the bytes 0A 00 00 00.
                __writer.Write(majorVersion);
                _minorVersion = minorVersion;
                __writer.Write(minorVersion);
                _buildNumber = buildNumber;
                __writer.Write(buildNumber);
                _platformId = platformId;
                __writer.Write(platformId);
                _csdVersion = csdVersion;
                Messaging.MessageUtil.WriteMessageString(__writer, csdVersion);
                _servicePackMajor = servicePackMajor;
                __writer.Write(servicePackMajor);
                _servicePackMinor = servicePackMinor;
                __writer.Write(servicePackMinor);
                _suiteMask = suiteMask;
                __writer.Write(suiteMask);
                _productType = productType;
                __writer.Write(productType);

                // Flush pushes any bytes still held by the writer into the MemoryStream before
                // ToArray copies them. Without it the body could be cut short.
                __writer.Flush();
                
                // _rawBody keeps the bare serialized fields, while _raw below holds what
                // CreateRawMessage builds from them.
                _rawBody = __memoryStream.ToArray();
                // The trailing false, 0, 0 arguments are the same in every sending constructor in
                // this file.
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                // BuildHeader is called only after _rawBody and _raw are set, and every sending
                // constructor here keeps that order.
                BuildHeader();
            }
        }

        /// <summary>
        /// Forwards the stored fields to ReportOSVersion in body order, with the operation context
        /// passed through unchanged.
        /// </summary>
        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.ReportOSVersion(operationContext, _computerGUID, _majorVersion, _minorVersion, _buildNumber, _platformId, _csdVersion, _servicePackMajor, _servicePackMinor, _suiteMask, _productType);
        }

        /// <summary>
        /// Every message class in this file sets RemoveDuplicates to true here.
        /// </summary>
        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Carries a provider's scanned and infected counts for one computer, with a start time and a
    /// type. After the name string, the body holds an 8-byte file time, a 4-byte type, a 16-byte
    /// GUID, the provider name string and two 4-byte counts. That is 36 fixed bytes plus the
    /// strings.
    /// </summary>
    public class NotifyProviderStatusHistoryMessage : Messaging.Message {
        private DateTime _start;
        
        private int _type;
        
        private Guid _computerGUID;
        
        private string _providerName;
        
        private int _numOfScanned;
        
        private int _numOfInfected;
        
        internal NotifyProviderStatusHistoryMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            // The start time travels as a UTC Windows file time, so the value read back has
            // DateTimeKind.Utc.
            _start = System.DateTime.FromFileTimeUtc(__reader.ReadInt64());
            _type = __reader.ReadInt32();
            _computerGUID = new Guid(__reader.ReadBytes(16));
            _providerName = Messaging.MessageUtil.ReadMessageString(__reader);
            _numOfScanned = __reader.ReadInt32();
            _numOfInfected = __reader.ReadInt32();
        }
        
        internal NotifyProviderStatusHistoryMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, DateTime start, int type, Guid computerGUID, string providerName, int numOfScanned, int numOfInfected) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "NotifyProviderStatusHistoryMessage");
                _start = start;
                // ToFileTimeUtc throws ArgumentOutOfRangeException for times before the file-time
                // epoch, for example DateTime.MinValue, so such a start time makes the constructor
                // fail before any message exists.
                __writer.Write(start.ToFileTimeUtc());
                _type = type;
                __writer.Write(type);
                _computerGUID = computerGUID;
                __writer.Write(computerGUID.ToByteArray());
                _providerName = providerName;
                Messaging.MessageUtil.WriteMessageString(__writer, providerName);
                _numOfScanned = numOfScanned;
                __writer.Write(numOfScanned);
                _numOfInfected = numOfInfected;
                __writer.Write(numOfInfected);

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            // Arguments are forwarded in body order: start, type, computer GUID, provider name,
            // scanned count, infected count.
            implementation.NotifyProviderStatusHistory(operationContext, _start, _type, _computerGUID, _providerName, _numOfScanned, _numOfInfected);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Carries a type, a computer GUID, a provider name and a second string. After the name string,
    /// the body holds a 4-byte type and a 16-byte GUID, which is 20 fixed bytes, followed by the
    /// two strings back to back.
    /// </summary>
    public class NotifyProviderStatusHistory2Message : Messaging.Message {
        private int _type;
        
        private Guid _computerGUID;
        
        private string _providerName;
        
        private string _data;
        
        internal NotifyProviderStatusHistory2Message(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            _type = __reader.ReadInt32();
            _computerGUID = new Guid(__reader.ReadBytes(16));
            _providerName = Messaging.MessageUtil.ReadMessageString(__reader);
            // The data string is read directly after the provider name, with no length or marker
            // between them beyond what MessageUtil writes. Both sides must keep these two strings
            // in this order.
            _data = Messaging.MessageUtil.ReadMessageString(__reader);
        }
        
        internal NotifyProviderStatusHistory2Message(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, int type, Guid computerGUID, string providerName, string data) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "NotifyProviderStatusHistory2Message");
                _type = type;
                __writer.Write(type);
                _computerGUID = computerGUID;
                __writer.Write(computerGUID.ToByteArray());
                _providerName = providerName;
                Messaging.MessageUtil.WriteMessageString(__writer, providerName);
                _data = data;
                Messaging.MessageUtil.WriteMessageString(__writer, data);

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.NotifyProviderStatusHistory2(operationContext, _type, _computerGUID, _providerName, _data);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Confirms a task by its GUID. After the name string, the body is exactly 16 bytes.
    /// </summary>
    public class ScanStartConfirmationMessage : Messaging.Message {
        private Guid _taskGuid;
        
        internal ScanStartConfirmationMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            _taskGuid = new Guid(__reader.ReadBytes(16));
        }
        
        internal ScanStartConfirmationMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, Guid taskGuid) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "ScanStartConfirmationMessage");
                _taskGuid = taskGuid;
                __writer.Write(taskGuid.ToByteArray());

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        /// <summary>
        /// Passes only the task GUID on, since the message carries nothing else.
        /// </summary>
        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.ScanStartConfirmation(operationContext, _taskGuid);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Same shape as ScanStartConfirmationMessage: one 16-byte task GUID after the name string,
    /// forwarded to StopScanConfirmation.
    /// </summary>
    public class StopScanConfirmationMessage : Messaging.Message {
        private Guid _taskGUID;
        
        internal StopScanConfirmationMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            _taskGUID = new Guid(__reader.ReadBytes(16));
        }
        
        internal StopScanConfirmationMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, Guid taskGUID) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "StopScanConfirmationMessage");
                _taskGUID = taskGUID;
                __writer.Write(taskGUID.ToByteArray());

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.StopScanConfirmation(operationContext, _taskGUID);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Same shape as the other scan confirmations, with the 16-byte task GUID forwarded to
    /// PauseScanConfirmation.
    /// </summary>
    public class PauseScanConfirmationMessage : Messaging.Message {
        private Guid _taskGUID;
        
        internal PauseScanConfirmationMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            _taskGUID = new Guid(__reader.ReadBytes(16));
        }
        
        internal PauseScanConfirmationMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, Guid taskGUID) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "PauseScanConfirmationMessage");
                _taskGUID = taskGUID;
                __writer.Write(taskGUID.ToByteArray());

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.PauseScanConfirmation(operationContext, _taskGUID);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Same shape as the other scan confirmations, with the 16-byte task GUID forwarded to
    /// ResumeScanConfirmation.
    /// </summary>
    public class ResumeScanConfirmationMessage : Messaging.Message {
        private Guid _taskGUID;
        
        internal ResumeScanConfirmationMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            _taskGUID = new Guid(__reader.ReadBytes(16));
        }
        
        internal ResumeScanConfirmationMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, Guid taskGUID) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "ResumeScanConfirmationMessage");
                _taskGUID = taskGUID;
                __writer.Write(taskGUID.ToByteArray());

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.ResumeScanConfirmation(operationContext, _taskGUID);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Holds only a provider name string after the class name string, forwarded to
    /// ProviderStartConfirmation.
    /// </summary>
    public class ProviderStartConfirmationMessage : Messaging.Message {
        private string _providerName;
        
        internal ProviderStartConfirmationMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            // The whole body after the header is this one MessageUtil string.
            _providerName = Messaging.MessageUtil.ReadMessageString(__reader);
        }
        
        internal ProviderStartConfirmationMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, string providerName) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "ProviderStartConfirmationMessage");
                _providerName = providerName;
                Messaging.MessageUtil.WriteMessageString(__writer, providerName);

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.ProviderStartConfirmation(operationContext, _providerName);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

    /// <summary>
    /// Same layout as ProviderStartConfirmationMessage: one provider name string, forwarded to
    /// ProviderStopConfirmation.
    /// </summary>
    public class ProviderStopConfirmationMessage : Messaging.Message {
        private string _providerName;
        
        internal ProviderStopConfirmationMessage(Messaging.MessageHeader header, System.IO.BinaryReader __reader) : 
                base(header, __reader) {
            _providerName = Messaging.MessageUtil.ReadMessageString(__reader);
        }
        
        internal ProviderStopConfirmationMessage(Messaging.IChecksumProvider checksumProvider, System.Guid correlationId, string providerName) {
            System.IO.MemoryStream __memoryStream = new System.IO.MemoryStream();
            using (System.IO.BinaryWriter __writer = new System.IO.BinaryWriter(__memoryStream)) {
 				Messaging.MessageUtil.WriteMessageString(__writer, "ProviderStopConfirmationMessage");
                _providerName = providerName;
                Messaging.MessageUtil.WriteMessageString(__writer, providerName);

                __writer.Flush();
                
                _rawBody = __memoryStream.ToArray();
                _raw = CreateRawMessage(_rawBody, checksumProvider, correlationId, false, 0, 0);
                BuildHeader();
            }
        }

        public void Invoke(IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext) {
            implementation.ProviderStopConfirmation(operationContext, _providerName);
        }

        protected override void SetStaticInformation() {
            RemoveDuplicates = true;
        }    
	} // class end

	/// <summary>
	/// ExcludeFromCodeCoverage keeps coverage tools from counting this class, whose code only fills
	/// a table.
	/// </summary>
	[ExcludeFromCodeCoverage]
    public class IZalrivoEngineConnectionPointMessageFactoryHelper : Messaging.IMessageRegistrator {
        /// <summary>
        /// Maps each message name to the non-public constructor that takes a MessageHeader and a
        /// BinaryReader. This lets a caller create the right class from the name alone by invoking
        /// that constructor through reflection.
        /// </summary>
        private Dictionary<string, System.Reflection.ConstructorInfo> _messages;

        /// <summary>
        /// Fills the table once per instance. Dictionary.Add throws ArgumentException on a repeated
        /// name, so two entries with the same key make this constructor fail.
        /// </summary>
        public IZalrivoEngineConnectionPointMessageFactoryHelper() {
            _messages = new Dictionary<string, System.Reflection.ConstructorInfo>();
			_messages.Add("HelpMessage", typeof(HelpMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("LoginRequestMessage", typeof(LoginRequestMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ReportMainStatusMessage", typeof(ReportMainStatusMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("QueryTasksDefinitionMessage", typeof(QueryTasksDefinitionMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("QueryGlobalPropertiesMessage", typeof(QueryGlobalPropertiesMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("QueryProviderPropertiesMessage", typeof(QueryProviderPropertiesMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ReportSessionStatusMessage", typeof(ReportSessionStatusMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ReportSessionResultMessage", typeof(ReportSessionResultMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ReportProviderStatusMessage", typeof(ReportProviderStatusMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ReportProviderResultMessage", typeof(ReportProviderResultMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("TaskCreateConfirmMessage", typeof(TaskCreateConfirmMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("TaskDeleteConfirmMessage", typeof(TaskDeleteConfirmMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			// BindingFlags.NonPublic is needed because the reading constructors are internal.
			// GetConstructor returns null rather than throwing when no constructor matches the
			// given parameter types, so a signature change would leave a null entry here.
			_messages.Add("ReportOSVersionMessage", typeof(ReportOSVersionMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("NotifyProviderStatusHistoryMessage", typeof(NotifyProviderStatusHistoryMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("NotifyProviderStatusHistory2Message", typeof(NotifyProviderStatusHistory2Message).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ScanStartConfirmationMessage", typeof(ScanStartConfirmationMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("StopScanConfirmationMessage", typeof(StopScanConfirmationMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("PauseScanConfirmationMessage", typeof(PauseScanConfirmationMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ResumeScanConfirmationMessage", typeof(ResumeScanConfirmationMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			_messages.Add("ProviderStartConfirmationMessage", typeof(ProviderStartConfirmationMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
			// A new message class needs an entry here whose key equals the name its sending
			// constructor writes, or its name has no constructor in this table.
			_messages.Add("ProviderStopConfirmationMessage", typeof(ProviderStopConfirmationMessage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(Messaging.MessageHeader), typeof(System.IO.BinaryReader) }, null));
        }

        /// <summary>
        /// Returns the dictionary itself, not a copy, so changes made through this property affect
        /// every user of this instance.
        /// </summary>
        public Dictionary<string, ConstructorInfo> MessageTypes {
            get { return _messages; }
        }
    }
}
