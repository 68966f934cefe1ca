/*
 * Turns calls on the engine connection-point interface into outgoing messages, and defines the
 * message types that carry engine commands and replies the other way. Each client method wraps its
 * arguments, the shared checksum provider and the context's correlation id in a typed message,
 * then passes it to the inherited SendMessage. Each message class has a reading constructor that
 * fills its fields from a received body, and a building constructor that writes its type name and
 * then the same fields, in the same order, into a raw body. Invoke then forwards those fields to
 * the matching IContextZalrivoEngine method.
 */
using System;
using System.IO;
using System.Net;
using Velraren.Messaging;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Service.Iface;

namespace Velraren.Zalrivo.Service.Iface
{
	/// <summary>
	/// Every method except Help does the same three things: build one message, send it, and return
	/// void. Nothing from the remote side comes back through these calls. The only state is the
	/// checksum provider.
	/// </summary>
	public class DisconnectedClientForIZalrivoEngineConnectionPoint : DisconnectedClientEngine, IContextZalrivoEngineConnectionPoint
	{
		/// <summary>
		/// Shared by every message this client builds. The message classes below show such a
		/// provider being passed on to CreateRawMessage.
		/// </summary>
		readonly IChecksumProvider _checksumProvider;

		public DisconnectedClientForIZalrivoEngineConnectionPoint(IChecksumProvider checksumProvider)
		{
			// Checked here so that a missing provider fails when the client is constructed, not at
			// the first send.
			if (checksumProvider == null)
				throw new ArgumentNullException();

			_checksumProvider = checksumProvider;
		}

		/// <summary>
		/// Help never builds a message. Every call throws MessagingException, so Help cannot be
		/// used through this client.
		/// </summary>
		public void Help(IOperationContext context, string computerName, Guid computerGuid, IPEndPoint responseEndPoint)
		{
			throw new MessagingException("Mehtod is not labeled with VelrarenOperationContactAttribute.");
		}

		/// <summary>
		/// Each method reads context.CorrelationId, so a null context throws NullReferenceException
		/// before any message is built. The Guid is copied into the message as it is.
		/// </summary>
		public void LoginRequest(IOperationContext context, string computerName, Guid computerGUID, int version, string productCode)
		{
			// The message constructor gets the provider and correlation id first, then the
			// method's own parameters in their declared order.
			LoginRequestMessage msg = new LoginRequestMessage(_checksumProvider, context.CorrelationId, 
				computerName, computerGUID, version, productCode );

			SendMessage(msg);
		}

		/// <summary>
		/// About twenty values are passed by position. Swapping two arguments of the same type,
		/// such as two of the int counters or two DateTimes, still compiles but sends each value in
		/// the other's slot.
		/// </summary>
		public void ReportMainStatus(IOperationContext context, Guid computerGUID, int mainStatus, int urgentNotifs, int warningNotifs, int noticeNotifs, int expStatus, int licType, int trialPeriodLength, int licExpDays, DateTime licExpire, int currDefsVer, DateTime currDefsTime, long currNumOfDefs, int currProgVer, int latestDefsVer, int latestProgVer, DateTime lastUpdateCheck, string incompatProductList, string modifiedFileList)
		{
			// The argument order here must follow the ReportMainStatusMessage constructor exactly,
			// since most neighbouring arguments share a type.
			ReportMainStatusMessage msg = new ReportMainStatusMessage( _checksumProvider, context.CorrelationId, computerGUID, mainStatus, urgentNotifs, warningNotifs, noticeNotifs, expStatus, licType, trialPeriodLength, licExpDays, licExpire, currDefsVer, currDefsTime, currNumOfDefs, currProgVer, latestDefsVer, latestProgVer, lastUpdateCheck, incompatProductList, modifiedFileList);

			SendMessage(msg);
		}

		public void QueryTasksDefinition(IOperationContext context, Guid computerGUID)
		{
			QueryTasksDefinitionMessage msg = new QueryTasksDefinitionMessage( _checksumProvider, context.CorrelationId, computerGUID );

			SendMessage(msg);
		}

		public void QueryGlobalProperties(IOperationContext context, Guid computerGUID)
		{
			QueryGlobalPropertiesMessage msg = new QueryGlobalPropertiesMessage( _checksumProvider, context.CorrelationId, computerGUID );

			SendMessage(msg);
		}

		public void QueryProviderProperties(IOperationContext context, Guid computerGUID, string providerName)
		{
			QueryProviderPropertiesMessage msg = new QueryProviderPropertiesMessage( _checksumProvider, context.CorrelationId, computerGUID, providerName );

			SendMessage(msg);
		}

		/// <summary>
		/// Many of these are longs and ints of the same type, so a misordered argument is not
		/// caught by the compiler.
		/// </summary>
		public void ReportSessionStatus(IOperationContext context, Guid computerGUID, Guid installationGuid, int sessionId, int type, Guid taskGUID, long testedFiles, long testedFolders, long testedData, long infectedFiles, DateTime tStarted, long runTime, int status, long error, long percent, string lastScanned, DateTime tCallTime)
		{
			ReportSessionStatusMessage msg = new ReportSessionStatusMessage( _checksumProvider, context.CorrelationId, computerGUID, installationGuid, sessionId, type, taskGUID, testedFiles, testedFolders, testedData, infectedFiles, tStarted, runTime, status, error, percent, lastScanned, tCallTime );

			SendMessage(msg);
		}

		/// <summary>
		/// Unlike ReportSessionStatus, this carries no installation Guid. The session is named only
		/// by sessionId together with computerGUID.
		/// </summary>
		public void ReportSessionResult(IOperationContext context, Guid computerGUID, int sessionId, DateTime pfTime, string path, string virus, long type, long error, long flags, long virusFlags)
		{
			ReportSessionResultMessage msg = new ReportSessionResultMessage( _checksumProvider, context.CorrelationId, computerGUID, sessionId, pfTime, path, virus, type, error, flags, virusFlags );

			SendMessage(msg);
		}

		public void ReportProviderStatus(IOperationContext context, Guid computerGUID, string providerName, int status, string lastScan, string lastInf, int numOfScanned, int numOfInfected)
		{
			ReportProviderStatusMessage msg = new ReportProviderStatusMessage( _checksumProvider, context.CorrelationId, computerGUID, providerName, status, lastScan, lastInf, numOfScanned, numOfInfected );

			SendMessage(msg);
		}

		/// <summary>
		/// The same result fields as ReportSessionResult, but keyed by providerName instead of
		/// sessionId.
		/// </summary>
		public void ReportProviderResult(IOperationContext context, Guid computerGUID, string providerName, DateTime pfTime, string path, string virus, long type, long error, long flags, long virusFlags)
		{
			ReportProviderResultMessage msg = new ReportProviderResultMessage( _checksumProvider, context.CorrelationId, computerGUID, providerName, pfTime, path, virus, type, error, flags, virusFlags );

			SendMessage(msg);
		}

		/// <summary>
		/// The create and delete confirmations carry both the computer Guid and the task Guid.
		/// </summary>
		public void TaskCreateConfirm(IOperationContext context, Guid computerGUID, Guid taskGuid)
		{
			TaskCreateConfirmMessage msg = new TaskCreateConfirmMessage( _checksumProvider, context.CorrelationId, computerGUID, taskGuid );

			SendMessage(msg);
		}

		public void TaskDeleteConfirm(IOperationContext context, Guid computerGUID, Guid taskGuid)
		{
			TaskDeleteConfirmMessage msg = new TaskDeleteConfirmMessage( _checksumProvider, context.CorrelationId, computerGUID, taskGuid );

			SendMessage(msg);
		}

		/// <summary>
		/// Takes System.Guid written out in full, which is the same type as Guid elsewhere in this
		/// class.
		/// </summary>
		public void ReportOSVersion(IOperationContext context, System.Guid computerGUID, int majorVersion, int minorVersion, int buildNumber, int platformId, string csdVersion, int servicePackMajor, int servicePackMinor, int suiteMask, int productType)
		{
			ReportOSVersionMessage msg = new ReportOSVersionMessage( _checksumProvider, context.CorrelationId, computerGUID, majorVersion, minorVersion, buildNumber, platformId, csdVersion, servicePackMajor, servicePackMinor, suiteMask, productType );

			SendMessage(msg);
		}

		/// <summary>
		/// The first history variant sends a start time and two counters.
		/// </summary>
		public void NotifyProviderStatusHistory(IOperationContext context, DateTime start, int type, Guid computerGUID, string providerName, int numOfScanned, int numOfInfected)
		{
			NotifyProviderStatusHistoryMessage msg = new NotifyProviderStatusHistoryMessage( _checksumProvider, context.CorrelationId, start, type, computerGUID, providerName, numOfScanned, numOfInfected );

			SendMessage(msg);
		}

		/// <summary>
		/// The second history variant drops the time and counters and sends one free-form data
		/// string instead. Callers choose a variant by which fields they hold.
		/// </summary>
		public void NotifyProviderStatusHistory2(IOperationContext context, int type, Guid computerGUID, string providerName, string data)
		{
			NotifyProviderStatusHistory2Message msg = new NotifyProviderStatusHistory2Message( _checksumProvider, context.CorrelationId, type, computerGUID, providerName, data );

			SendMessage(msg);
		}

		/// <summary>
		/// The scan and provider confirmations below carry only the task Guid or provider name,
		/// with no computer Guid, unlike the report methods above.
		/// </summary>
		public void ScanStartConfirmation(IOperationContext context, Guid taskGuid)
		{
			ScanStartConfirmationMessage msg = new ScanStartConfirmationMessage( _checksumProvider, context.CorrelationId, taskGuid );

			SendMessage(msg);
		}

		public void StopScanConfirmation(IOperationContext context, Guid taskGUID)
		{
			StopScanConfirmationMessage msg = new StopScanConfirmationMessage( _checksumProvider, context.CorrelationId, taskGUID );

			SendMessage(msg);
		}

		public void PauseScanConfirmation(IOperationContext context, Guid taskGUID)
		{
			PauseScanConfirmationMessage msg = new PauseScanConfirmationMessage( _checksumProvider, context.CorrelationId, taskGUID );

			SendMessage(msg);
		}

		public void ResumeScanConfirmation(IOperationContext context, Guid taskGUID)
		{
			ResumeScanConfirmationMessage msg = new ResumeScanConfirmationMessage( _checksumProvider, context.CorrelationId, taskGUID );

			SendMessage(msg);
		}

		public void ProviderStartConfirmation(IOperationContext context, string providerName)
		{
			ProviderStartConfirmationMessage msg = new ProviderStartConfirmationMessage( _checksumProvider, context.CorrelationId, providerName );

			SendMessage(msg);
		}

		public void ProviderStopConfirmation(IOperationContext context, string providerName)
		{
			ProviderStopConfirmationMessage msg = new ProviderStopConfirmationMessage( _checksumProvider, context.CorrelationId, providerName );

			SendMessage(msg);
		}
	}
}

namespace Velraren.Zalrivo.Management.Iface
{
	/// <summary>
	/// Body after the type name is four fields, 32 bytes in all: a 4-byte int for the result, 16
	/// bytes of Guid, an 8-byte file time and a 4-byte reason code.
	/// </summary>
	public class LoginResponseMessage : Message
	{
		/// <summary>
		/// These fields are set by either constructor and read only by Invoke.
		/// </summary>
		bool _result;

		Guid _computerGUID;

		DateTime _serverTime;

		int _reason;

		internal LoginResponseMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			// Convert.ToBoolean on an int yields true for any nonzero value, so a received 2 reads
			// as true. The building constructor only ever writes 0 or 1.
			_result = Convert.ToBoolean(__reader.ReadInt32());
			// ReadBytes returns fewer than 16 bytes at the end of the stream, and new Guid then
			// throws ArgumentException. A truncated body therefore fails here rather than
			// producing a partial Guid.
			_computerGUID = new Guid(__reader.ReadBytes(16));
			// The time travels as a UTC Windows file time, in 100-nanosecond ticks.
			// FromFileTimeUtc throws ArgumentOutOfRangeException for a negative value, and it
			// returns Kind Utc whatever Kind the sender had.
			_serverTime = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
			_reason = __reader.ReadInt32();
		}

		internal LoginResponseMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			bool result,
			Guid computerGUID,
			DateTime serverTime,
			int reason)
		{
			// The fields are assigned as they are written, so Invoke behaves the same on a locally
			// built message as on one read from a stream.
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				// The type name is written first. The reading constructor does not read it, so the
				// reader it receives must already be positioned past the name.
				MessageUtil.WriteMessageString(writer, "LoginResponseMessage");

				this._result = result;
				// Writes true as 1 and false as 0, as a full 4-byte int rather than a single byte.
				writer.Write(Convert.ToInt32(result));

				this._computerGUID = computerGUID;
				// ToByteArray always yields 16 bytes, matching the fixed ReadBytes(16) on the
				// reading side.
				writer.Write(computerGUID.ToByteArray());

				this._serverTime = serverTime;
				// ToFileTimeUtc converts a Local-kind time to UTC first. It throws
				// ArgumentOutOfRangeException for times before the file-time epoch, so
				// DateTime.MinValue cannot be sent.
				writer.Write(serverTime.ToFileTimeUtc());

				this._reason = reason;
				writer.Write(reason);

				// Flush before ToArray so that every written byte is in the stream when it is
				// copied. ToArray runs inside the using block, before disposing the writer closes
				// the stream.
				writer.Flush();

				this._rawBody = body.ToArray();

				// The raw message is built from the body, provider and correlation id. Every
				// message in this file passes the same false, 0, 0 for the last three arguments.
				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				// BuildHeader is called after _raw and _rawBody are set. Every building
				// constructor here uses this order.
				this.BuildHeader();
			}
		}

		/// <summary>
		/// Invoke only forwards the stored fields in declaration order. It adds no checks, so
		/// whatever was read or built is what the implementation receives.
		/// </summary>
		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.LoginResponse(
				operationContext,
				this._result,
				this._computerGUID,
				this._serverTime,
				this._reason
				);
		}
		/// <summary>
		/// This message sets only RemoveDuplicates and leaves Required and Confirmation untouched.
		/// The same holds for the global and provider properties messages and both result
		/// confirmations.
		/// </summary>
		protected override void SetStaticInformation()
		{
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// The body is the task Guid followed by the properties, in the format of
	/// zzzSerializatorForVelrarenProperties.
	/// </summary>
	public class NotifyTaskDefinitionMessage : Message
	{
		/// <summary>
		/// The task Guid is read and written first, ahead of the properties.
		/// </summary>
		Guid _taskGUID;

		VelrarenProperties _properties;

		internal NotifyTaskDefinitionMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_taskGUID = new Guid(__reader.ReadBytes(16));

			// The properties are read straight from the same reader. This call must mirror
			// zzzSerializatorForVelrarenProperties.Save in the building constructor, or the bytes
			// would be misread.
			_properties = zzzSerializatorForVelrarenProperties.Load(__reader);
		}

		internal NotifyTaskDefinitionMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			Guid taskGUID,
			VelrarenProperties properties)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "NotifyTaskDefinitionMessage");

				this._taskGUID = taskGUID;
				writer.Write(taskGUID.ToByteArray());

				this._properties = properties;
				// Save writes into the same writer just after the 16-byte Guid, which is the
				// position Load starts from on the reading side.
				zzzSerializatorForVelrarenProperties.Save(writer, properties);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.NotifyTaskDefinition(
				operationContext,
				this._taskGUID,
				this._properties
				);
		}
		/// <summary>
		/// Both task-definition and task-delete messages set Confirmation as well as
		/// RemoveDuplicates, but not Required.
		/// </summary>
		protected override void SetStaticInformation()
		{
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Body after the type name is only the 16-byte task Guid, so a delete names the task and
	/// nothing else.
	/// </summary>
	public class NotifyTaskDeleteMessage : Message
	{
		Guid _taskGUID;

		internal NotifyTaskDeleteMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_taskGUID = new Guid(__reader.ReadBytes(16));
		}

		internal NotifyTaskDeleteMessage( 
			IChecksumProvider checksumProvider,
			Guid correlationId,
			Guid taskGUID)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "NotifyTaskDeleteMessage");

				this._taskGUID = taskGUID;
				writer.Write(taskGUID.ToByteArray());

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.NotifyTaskDelete(
				operationContext,
				this._taskGUID
				);
		}
		protected override void SetStaticInformation()
		{
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Body holds only the serialized properties, with no Guid or name to scope them.
	/// </summary>
	public class NotifyGlobalPropertiesMessage : Message
	{
		VelrarenProperties _properties;

		internal NotifyGlobalPropertiesMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_properties = zzzSerializatorForVelrarenProperties.Load(__reader);
		}

		internal NotifyGlobalPropertiesMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			VelrarenProperties properties)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "NotifyGlobalPropertiesMessage");

				this._properties = properties;
				zzzSerializatorForVelrarenProperties.Save(writer, properties);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.NotifyGlobalProperties(
				operationContext,
				this._properties
				);
		}
		protected override void SetStaticInformation()
		{
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Body after the type name is the provider name string followed by the serialized properties.
	/// </summary>
	public class NotifyProviderPropertiesMessage : Message
	{
		string _providerName;

		VelrarenProperties _properties;

		internal NotifyProviderPropertiesMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			// The string is read before Load. Reversing these two reads would hand string bytes to
			// the property loader.
			_providerName = MessageUtil.ReadMessageString(__reader);

			_properties = zzzSerializatorForVelrarenProperties.Load(__reader);
		}

		internal NotifyProviderPropertiesMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			string providerName,
			VelrarenProperties properties)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "NotifyProviderPropertiesMessage");

				this._providerName = providerName;
				MessageUtil.WriteMessageString(writer, providerName);

				this._properties = properties;
				zzzSerializatorForVelrarenProperties.Save(writer, properties);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.NotifyProviderProperties(
				operationContext,
				this._providerName,
				this._properties
				);
		}
		protected override void SetStaticInformation()
		{
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Body after the type name is a 16-byte task Guid then a 4-byte flags int, 20 bytes in all.
	/// The flags are passed through to StartScan unchanged and are not examined here.
	/// </summary>
	public class StartScanMessage : Message
	{
		System.Guid _taskGUID;

		int _flags;

		internal StartScanMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_taskGUID = new System.Guid(__reader.ReadBytes(16));

			_flags = __reader.ReadInt32();
		}

		internal StartScanMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			System.Guid taskGUID,
			int flags)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "StartScanMessage");

				this._taskGUID = taskGUID;
				writer.Write(taskGUID.ToByteArray());

				this._flags = flags;
				writer.Write(flags);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.StartScan(
				operationContext,
				this._taskGUID,
				this._flags
				);
		}
		/// <summary>
		/// The four scan-control messages (start, stop, pause and resume) are the only ones in this
		/// file that set all three flags.
		/// </summary>
		protected override void SetStaticInformation()
		{
			this.Required = true;
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Same layout as StartScanMessage, a Guid then a flags int. Within the body only the leading
	/// type name differs.
	/// </summary>
	public class StopScanMessage : Message
	{
		System.Guid _taskGUID;

		int _flags;

		internal StopScanMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_taskGUID = new System.Guid(__reader.ReadBytes(16));

			_flags = __reader.ReadInt32();
		}

		internal StopScanMessage( 
			IChecksumProvider checksumProvider,
			Guid correlationId,
			System.Guid taskGUID,
			int flags)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "StopScanMessage");

				this._taskGUID = taskGUID;
				writer.Write(taskGUID.ToByteArray());

				this._flags = flags;
				writer.Write(flags);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.StopScan(
				operationContext,
				this._taskGUID,
				this._flags
				);
		}
		protected override void SetStaticInformation()
		{
			this.Required = true;
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Same Guid-plus-flags layout as the other scan-control messages. Only the type name and the
	/// Invoke target differ.
	/// </summary>
	public class PauseScanMessage : Message
	{
		System.Guid _taskGUID;

		int _flags;

		internal PauseScanMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_taskGUID = new System.Guid(__reader.ReadBytes(16));

			_flags = __reader.ReadInt32();
		}

		internal PauseScanMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			System.Guid taskGUID,
			int flags)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "PauseScanMessage");

				this._taskGUID = taskGUID;
				writer.Write(taskGUID.ToByteArray());

				this._flags = flags;
				writer.Write(flags);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.PauseScan(
				operationContext,
				this._taskGUID,
				this._flags
				);
		}
		protected override void SetStaticInformation()
		{
			this.Required = true;
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// The last of the four scan-control messages, with the same 20-byte field layout after the
	/// type name.
	/// </summary>
	public class ResumeScanMessage : Message
	{
		System.Guid _taskGUID;

		int _flags;

		internal ResumeScanMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_taskGUID = new System.Guid(__reader.ReadBytes(16));

			_flags = __reader.ReadInt32();
		}

		internal ResumeScanMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			System.Guid taskGUID,
			int flags)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "ResumeScanMessage");

				this._taskGUID = taskGUID;
				writer.Write(taskGUID.ToByteArray());

				this._flags = flags;
				writer.Write(flags);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.ResumeScan(
				operationContext,
				this._taskGUID,
				this._flags
				);
		}
		protected override void SetStaticInformation()
		{
			this.Required = true;
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Body after the type name is the single provider name string.
	/// </summary>
	public class ProviderStartMessage : Message
	{
		string _providerName;

		internal ProviderStartMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_providerName = MessageUtil.ReadMessageString(__reader);
		}

		internal ProviderStartMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			string providerName)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "ProviderStartMessage");

				this._providerName = providerName;
				MessageUtil.WriteMessageString(writer, providerName);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.ProviderStart(
				operationContext,
				this._providerName
				);
		}
		/// <summary>
		/// Provider start and stop set Confirmation and RemoveDuplicates but not Required, unlike
		/// the scan-control messages.
		/// </summary>
		protected override void SetStaticInformation()
		{
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Mirrors ProviderStartMessage byte for byte apart from the type name.
	/// </summary>
	public class ProviderStopMessage : Message
	{
		string _providerName;

		internal ProviderStopMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_providerName = MessageUtil.ReadMessageString(__reader);
		}

		internal ProviderStopMessage( 
			IChecksumProvider checksumProvider,
			Guid correlationId,
			string providerName)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "ProviderStopMessage");

				this._providerName = providerName;
				MessageUtil.WriteMessageString(writer, providerName);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.ProviderStop(
				operationContext,
				this._providerName
				);
		}
		protected override void SetStaticInformation()
		{
			this.Confirmation = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Carries no fields. The body is only the type name, so the reading constructor has nothing to
	/// read after the base call.
	/// </summary>
	public class UpdateProgramMessage : Message
	{
		internal UpdateProgramMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
		}

		/// <summary>
		/// With no fields, the raw body written here is just the encoded type name.
		/// </summary>
		internal UpdateProgramMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "UpdateProgramMessage");

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.UpdateProgram(
				operationContext
				);
		}
		/// <summary>
		/// The update and license messages set Required and RemoveDuplicates, without Confirmation.
		/// </summary>
		protected override void SetStaticInformation()
		{
			this.Required = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Same empty-body shape as UpdateProgramMessage. Only the type name and the Invoke target
	/// differ.
	/// </summary>
	public class UpdateVPSMessage : Message
	{
		internal UpdateVPSMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
		}

		internal UpdateVPSMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "UpdateVPSMessage");

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.UpdateVPS(
				operationContext
				);
		}
		protected override void SetStaticInformation()
		{
			this.Required = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// The license travels as one string written with WriteMessageString, and the whole string is
	/// held in _license.
	/// </summary>
	public class SetLicenseFileMessage : Message
	{
		string _license;

		internal SetLicenseFileMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_license = MessageUtil.ReadMessageString(__reader);
		}

		internal SetLicenseFileMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			string license)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "SetLicenseFileMessage");

				this._license = license;
				MessageUtil.WriteMessageString(writer, license);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.SetLicenseFile(
				operationContext,
				this._license
				);
		}
		protected override void SetStaticInformation()
		{
			this.Required = true;
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Body after the type name is a 4-byte session id then the path string. The read order below
	/// follows the write order.
	/// </summary>
	public class SessionResultConfirmationMessage : Message
	{
		int _sessionId;

		string _path;

		internal SessionResultConfirmationMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			// The int must be read before the string, because the string starts where the 4 bytes
			// of the id end.
			_sessionId = __reader.ReadInt32();

			_path = MessageUtil.ReadMessageString(__reader);
		}

		internal SessionResultConfirmationMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			int sessionId,
			string path)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "SessionResultConfirmationMessage");

				this._sessionId = sessionId;
				writer.Write(sessionId);

				this._path = path;
				MessageUtil.WriteMessageString(writer, path);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.SessionResultConfirmation(
				operationContext,
				this._sessionId,
				this._path
				);
		}
		protected override void SetStaticInformation()
		{
			this.RemoveDuplicates = true;
		}
	}

	/// <summary>
	/// Body after the type name is two strings, provider name then path. The reading constructor
	/// depends on that order, since both fields have the same type.
	/// </summary>
	public class ProviderResultConfirmationMessage : Message
	{
		string _providerName;

		string _path;

		internal ProviderResultConfirmationMessage(
			MessageHeader header,
			BinaryReader __reader) :
			base(header, __reader)
		{
			_providerName = MessageUtil.ReadMessageString(__reader);

			// Path is read second. Swapping these two reads would silently exchange the values
			// without any error.
			_path = MessageUtil.ReadMessageString(__reader);
		}

		internal ProviderResultConfirmationMessage(
			IChecksumProvider checksumProvider,
			Guid correlationId,
			string providerName,
			string path)
		{
			MemoryStream body = new MemoryStream();

			using (BinaryWriter writer = new BinaryWriter(body))
			{
				MessageUtil.WriteMessageString(writer, "ProviderResultConfirmationMessage");

				this._providerName = providerName;
				MessageUtil.WriteMessageString(writer, providerName);

				this._path = path;
				MessageUtil.WriteMessageString(writer, path);

				writer.Flush();

				this._rawBody = body.ToArray();

				this._raw = CreateRawMessage(
					this._rawBody,
					checksumProvider,
					correlationId,
					false,
					0,
					0
					);

				this.BuildHeader();
			}
		}

		public void Invoke(
			IContextZalrivoEngine implementation,
			IOperationContext operationContext)
		{
			implementation.ProviderResultConfirmation(
				operationContext,
				this._providerName,
				this._path
				);
		}
		protected override void SetStaticInformation()
		{
			this.RemoveDuplicates = true;
		}
	}
}
