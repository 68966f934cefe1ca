/*
 * Defines a binary layout for a property bag of string-to-string and string-to-Int32 entries, plus
 * message classes whose fields mirror calls on the connection-point interface. Each message class
 * can be built in two ways. From caller values, it writes its class name and then its fields into
 * a memory buffer that becomes the raw message, with a checksum provider and a correlation id.
 * From a received header and reader, it reads the same fields back in the same order. Invoke
 * passes the stored fields to the matching method of the implementation, and SetStaticInformation
 * sets per-type flags on the base message. When the stream can seek, the property-bag loader
 * checks every count and string length against the remaining bytes before it allocates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Velraren.Messaging;

namespace Velraren.Zalrivo.Management.Iface
{

	/// <summary>
	/// Static Save and Load for VelrarenProperties. The private constructor prevents instances.
	/// </summary>
	public class zzzSerializatorForVelrarenProperties
	{
		#region Constructors & destructor

		private zzzSerializatorForVelrarenProperties() { }
		#endregion

		/// <summary>
		/// Writes the Strings section as an Int32 count and then key/value pairs through
		/// MessageUtil.WriteMessageString. Then it writes the Integers section as an Int32 count
		/// and, for each entry, the key's char count, the key's UTF-16 bytes and the Int32 value.
		/// Dictionary enumeration order sets the order of entries in the output. A null serialized
		/// throws before any byte is written; a null Integers throws after the Strings section is
		/// already out.
		/// </summary>
		public static void Save( BinaryWriter __writer, VelrarenProperties serialized )
		{
			// Load reads this count back through ReadEntryCount, which rejects a negative value.
			__writer.Write( serialized.Strings.Count );
			foreach( KeyValuePair<string,string> kvp in serialized.Strings )
			{
				MessageUtil.WriteMessageString( __writer, kvp.Key );
				MessageUtil.WriteMessageString( __writer, kvp.Value );
			}
			__writer.Write( serialized.Integers.Count );
			foreach( KeyValuePair<string,Int32> kvp in serialized.Integers )
			{
				// Length counts UTF-16 code units, and Encoding.Unicode emits exactly two bytes
				// per unit, so the prefix and the byte run agree. For example, key "ab" gives 2,
				// then 4 bytes, then the 4-byte value, 12 bytes for the entry.
				__writer.Write( kvp.Key.Length );
				// Encoding.Unicode is little-endian UTF-16 and GetBytes adds no byte-order mark,
				// so the bytes written match the char count exactly.
				__writer.Write( Encoding.Unicode.GetBytes( kvp.Key ) );
				__writer.Write( kvp.Value );
			}

		}

		/// <summary>
		/// Rebuilds a VelrarenProperties by reading the Strings section and then the Integers
		/// section. Every key and string value goes through ReadUnicodeString as an Int32 char
		/// count plus UTF-16 bytes. An exception part-way through leaves the reader positioned
		/// inside the data and returns no object.
		/// </summary>
		public static VelrarenProperties Load( BinaryReader __reader )
		{
			VelrarenProperties obj = new VelrarenProperties();
			// A string entry takes at least 8 bytes, the two 4-byte char counts of an empty key
			// and an empty value, hence the minimum of 8.
			int stringsCount = ReadEntryCount( __reader, 8 );
			// The count is only bounded by the remaining bytes when the stream can seek, so only
			// then is it used as capacity. Otherwise the dictionary starts empty rather than
			// reserving room for an unchecked number.
			obj.Strings = new Dictionary<string,string>( __reader.BaseStream.CanSeek ? stringsCount : 0 );
			for( int i = 0; i < stringsCount; ++i )
			{
				//read char count then the characters
				string key = ReadUnicodeString( __reader );
				// A key that repeats in the data makes Dictionary.Add throw ArgumentException, so
				// each key must appear at most once per section.
				obj.Strings.Add( key, ReadUnicodeString( __reader ) );
			}
			// An integer entry needs at least a 4-byte char count for an empty key plus the 4-byte
			// value, again 8 bytes.
			int integersCount = ReadEntryCount( __reader, 8 );
			// Same capacity rule as for Strings: presize only when the count was checked against
			// the stream length.
			obj.Integers = new Dictionary<string,Int32>( __reader.BaseStream.CanSeek ? integersCount : 0 );
			for( int i = 0; i < integersCount; ++i )
			{
				//read char count then the characters
				string key = ReadUnicodeString( __reader );
				// The value is the little-endian Int32 that directly follows the key bytes, as
				// Save writes it.
				obj.Integers.Add( key, __reader.ReadInt32() );
			}


			return obj;
		}

		/// <summary>
		/// Reads an Int32 entry count. It rejects the count when negative or, on a seekable stream,
		/// when even entries of minEntrySize bytes each could not fit in what is left. For example,
		/// with 40 bytes left and a minimum of 8, counts up to 5 pass and 6 throws
		/// EndOfStreamException.
		/// </summary>
		private static int ReadEntryCount( BinaryReader reader, int minEntrySize )
		{
			int count = reader.ReadInt32();
			if( count < 0 )
				throw new InvalidDataException( "Invalid entry count." );
			Stream stream = reader.BaseStream;
			// Dividing the remaining bytes rather than multiplying count by minEntrySize cannot
			// overflow. The CanSeek test comes first because Length and Position are only usable
			// on seekable streams, so non-seekable input gets only the sign check.
			if( stream.CanSeek && count > ( stream.Length - stream.Position ) / minEntrySize )
				throw new EndOfStreamException();
			return count;
		}

		/// <summary>
		/// Reads an Int32 char count followed by that many UTF-16 little-endian characters, two
		/// bytes each.
		/// </summary>
		private static string ReadUnicodeString( BinaryReader reader )
		{
			int charCount = reader.ReadInt32();
			// Capping at int.MaxValue / 2 (1073741823) keeps charCount * 2 at most 2147483646, so
			// the byte count below can't wrap to a negative number.
			if( charCount < 0 || charCount > int.MaxValue / 2 )
				throw new InvalidDataException( "Invalid string length." );
			int byteCount = charCount * 2;
			Stream stream = reader.BaseStream;
			// Comparing against the remaining bytes before ReadBytes stops a huge length from
			// allocating a buffer larger than the data. As in ReadEntryCount, non-seekable streams
			// skip this check.
			if( stream.CanSeek && byteCount > stream.Length - stream.Position )
				throw new EndOfStreamException();
			// A count of 0 reads no bytes and decodes to an empty string, not null.
			return Encoding.Unicode.GetString( reader.ReadBytes( byteCount ) );
		}

	}

}

namespace Velraren.Zalrivo.Service.Iface
{
	#region ZALRIVO engine messages

	/// <summary>
	/// Carries nothing beyond its type name: Invoke does nothing and SetStaticInformation sets no
	/// flags.
	/// </summary>
	public class HelpMessage : Message
	{
		/// <summary>
		/// Decoding constructor. Only the base constructor consumes input, since the body has no
		/// fields.
		/// </summary>
		internal HelpMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
		}

		
		/// <summary>
		/// Encoding constructor, the pattern every message below repeats. It writes the type name
		/// and the fields, flushes, copies the buffer into _rawBody, wraps it with CreateRawMessage
		/// using the checksum provider and correlation id, and finally calls BuildHeader.
		/// </summary>
		internal HelpMessage( IChecksumProvider checksumProvider, Guid correlationId ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				// The name is a string literal equal to the class name, so renaming the class does
				// not change it. The decoding constructors read no name, so the reader handed to
				// them must already be past this string.
				MessageUtil.WriteMessageString( __writer, "HelpMessage" );

				#endregion
				// Flush pushes any bytes still held by the writer into memoryStream before ToArray
				// copies it.
				__writer.Flush();
				// ToArray copies only the bytes written, up to the stream's Length, not its spare
				// capacity.
				_rawBody = memoryStream.ToArray();

				// _rawBody is filled before this call because it is passed in. Every message type
				// in this file passes the same false, 0, 0 arguments.
				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				// BuildHeader runs last, once _raw and _rawBody hold the finished bytes.
				BuildHeader();
			}
		}

		#region Methods

		/// <summary>
		/// Never touches implementation, so a null implementation causes no error here, unlike
		/// every other Invoke in this file.
		/// </summary>
		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			//No-op for "general" messages (currently this type of message doesn't have any parameters)
			return;
		}

		protected override void SetStaticInformation()
		{
		}

		#endregion
	}

	/// <summary>
	/// The body after the type name is the computer name string, 16 GUID bytes, an Int32 version
	/// and the product code string.
	/// </summary>
	public class LoginRequestMessage : Message
	{
		private String _computerName;

		private Guid _computerGUID;

		private Int32 _version;

		private String _productCode;

		/// <summary>
		/// Fields are read in exactly the order the encoding constructor writes them; changing
		/// either order breaks decoding of messages from the other side.
		/// </summary>
		internal LoginRequestMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerName = MessageUtil.ReadMessageString( __reader );
			// If the stream ends early, ReadBytes returns fewer than 16 bytes, and new Guid then
			// throws ArgumentException.
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_version = __reader.ReadInt32();
			_productCode = MessageUtil.ReadMessageString( __reader );
		}

		/// <summary>
		/// Each field is stored and written in the same step, so the object holds exactly the
		/// values its body carries.
		/// </summary>
		internal LoginRequestMessage( IChecksumProvider checksumProvider, Guid correlationId, String computerName, Guid computerGUID, Int32 version, String productCode ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "LoginRequestMessage" );

				#endregion
				_computerName = computerName;
				MessageUtil.WriteMessageString( __writer, computerName );
				_computerGUID = computerGUID;
				// ToByteArray gives the 16-byte form that new Guid(byte[]) turns back into the
				// same GUID on the reading side.
				__writer.Write( computerGUID.ToByteArray() );
				_version = version;
				__writer.Write( version );
				_productCode = productCode;
				MessageUtil.WriteMessageString( __writer, productCode );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			// Forwards the decoded fields unchanged. A null implementation throws
			// NullReferenceException.
			implementation.LoginRequest( operationContext, _computerName, _computerGUID, _version, _productCode );
		}

		/// <summary>
		/// Four types in this file set both Confirmation and RemoveDuplicates: this one,
		/// ReportSessionStatusMessage, ReportSessionResultMessage and ReportProviderResultMessage.
		/// The others set only RemoveDuplicates, except HelpMessage, which sets neither.
		/// </summary>
		protected override void SetStaticInformation()
		{
			base.Confirmation = true;
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// Carries a status snapshot of one computer: notification counts, licence and definition data,
	/// timestamps and two text lists.
	/// </summary>
	public class ReportMainStatusMessage : Message
	{
		private Guid _computerGUID;

		private Int32 _mainStatus;

		private Int32 _urgentNotifs;

		private Int32 _warningNotifs;

		private Int32 _noticeNotifs;

		private Int32 _expStatus;

		private Int32 _licType;

		private Int32 _trialPeriodLength;

		private Int32 _licExpDays;

		private DateTime _licExpire;

		private Int32 _currDefsVer;

		private DateTime _currDefsTime;

		private Int64 _currNumOfDefs;

		private Int32 _currProgVer;

		private Int32 _latestDefsVer;

		private Int32 _latestProgVer;

		private DateTime _lastUpdateCheck;

		private String _incompatProductList;

		private String _modifiedFileList;

		/// <summary>
		/// The fixed-size fields come first and total 96 bytes: the 16-byte GUID, eight Int32
		/// values, then Int32, Int64 and file-time values. The two strings come after all of them.
		/// </summary>
		internal ReportMainStatusMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_mainStatus = __reader.ReadInt32();
			_urgentNotifs = __reader.ReadInt32();
			_warningNotifs = __reader.ReadInt32();
			_noticeNotifs = __reader.ReadInt32();
			_expStatus = __reader.ReadInt32();
			_licType = __reader.ReadInt32();
			_trialPeriodLength = __reader.ReadInt32();
			_licExpDays = __reader.ReadInt32();
			// Dates travel as Int64 file times. FromFileTimeUtc returns a DateTime of Kind Utc,
			// whatever Kind the sender's value had.
			_licExpire = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
			_currDefsVer = __reader.ReadInt32();
			_currDefsTime = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
			_currNumOfDefs = __reader.ReadInt64();
			_currProgVer = __reader.ReadInt32();
			_latestDefsVer = __reader.ReadInt32();
			_latestProgVer = __reader.ReadInt32();
			_lastUpdateCheck = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
			_incompatProductList = MessageUtil.ReadMessageString( __reader );
			_modifiedFileList = MessageUtil.ReadMessageString( __reader );
		}

		internal ReportMainStatusMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, Int32 mainStatus, Int32 urgentNotifs, Int32 warningNotifs, Int32 noticeNotifs, Int32 expStatus, Int32 licType, Int32 trialPeriodLength, Int32 licExpDays, DateTime licExpire, Int32 currDefsVer, DateTime currDefsTime, Int64 currNumOfDefs, Int32 currProgVer, Int32 latestDefsVer, Int32 latestProgVer, DateTime lastUpdateCheck, String incompatProductList, String modifiedFileList ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "ReportMainStatusMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_mainStatus = mainStatus;
				__writer.Write( mainStatus );
				_urgentNotifs = urgentNotifs;
				__writer.Write( urgentNotifs );
				_warningNotifs = warningNotifs;
				__writer.Write( warningNotifs );
				_noticeNotifs = noticeNotifs;
				__writer.Write( noticeNotifs );
				_expStatus = expStatus;
				__writer.Write( expStatus );
				_licType = licType;
				__writer.Write( licType );
				_trialPeriodLength = trialPeriodLength;
				__writer.Write( trialPeriodLength );
				_licExpDays = licExpDays;
				__writer.Write( licExpDays );
				_licExpire = licExpire;
				// ToFileTimeUtc converts a Local value to UTC and treats any other Kind as UTC
				// already. A value earlier than the file-time epoch, such as default(DateTime),
				// throws ArgumentOutOfRangeException, and the message is not built.
				__writer.Write( licExpire.ToFileTimeUtc() );
				_currDefsVer = currDefsVer;
				__writer.Write( currDefsVer );
				_currDefsTime = currDefsTime;
				__writer.Write( currDefsTime.ToFileTimeUtc() );
				_currNumOfDefs = currNumOfDefs;
				__writer.Write( currNumOfDefs );
				_currProgVer = currProgVer;
				__writer.Write( currProgVer );
				_latestDefsVer = latestDefsVer;
				__writer.Write( latestDefsVer );
				_latestProgVer = latestProgVer;
				__writer.Write( latestProgVer );
				_lastUpdateCheck = lastUpdateCheck;
				__writer.Write( lastUpdateCheck.ToFileTimeUtc() );
				_incompatProductList = incompatProductList;
				// The strings follow every fixed-size field, so their lengths shift nothing in the
				// 96-byte fixed block.
				MessageUtil.WriteMessageString( __writer, incompatProductList );
				_modifiedFileList = modifiedFileList;
				MessageUtil.WriteMessageString( __writer, modifiedFileList );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			// Passes all eighteen decoded fields in their wire order.
			implementation.ReportMainStatus( operationContext, _computerGUID, _mainStatus, _urgentNotifs, _warningNotifs, _noticeNotifs, _expStatus, _licType, _trialPeriodLength, _licExpDays, _licExpire, _currDefsVer, _currDefsTime, _currNumOfDefs, _currProgVer, _latestDefsVer, _latestProgVer, _lastUpdateCheck, _incompatProductList, _modifiedFileList );
		}

		/// <summary>
		/// Only RemoveDuplicates is set; Confirmation stays at the base default.
		/// </summary>
		protected override void SetStaticInformation()
		{
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// After the type name, the body is only the 16-byte computer GUID.
	/// </summary>
	public class QueryTasksDefinitionMessage : Message
	{
		private Guid _computerGUID;

		internal QueryTasksDefinitionMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			// Sixteen bytes are needed; a shorter read makes new Guid throw ArgumentException.
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
		}

		internal QueryTasksDefinitionMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "QueryTasksDefinitionMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			implementation.QueryTasksDefinition( operationContext, _computerGUID );
		}

		protected override void SetStaticInformation()
		{
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// Same body layout as QueryTasksDefinitionMessage; the two are told apart only by the type
	/// name written first.
	/// </summary>
	public class QueryGlobalPropertiesMessage : Message
	{
		private Guid _computerGUID;

		internal QueryGlobalPropertiesMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
		}

		internal QueryGlobalPropertiesMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "QueryGlobalPropertiesMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			implementation.QueryGlobalProperties( operationContext, _computerGUID );
		}

		protected override void SetStaticInformation()
		{
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// The body is the computer GUID followed by a provider name string.
	/// </summary>
	public class QueryProviderPropertiesMessage : Message
	{
		private Guid _computerGUID;

		private String _providerName;

		internal QueryProviderPropertiesMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			// The provider name is read with MessageUtil.ReadMessageString, the counterpart of the
			// writer used in the encoding constructor.
			_providerName = MessageUtil.ReadMessageString( __reader );
		}

		internal QueryProviderPropertiesMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, String providerName ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "QueryProviderPropertiesMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_providerName = providerName;
				MessageUtil.WriteMessageString( __writer, providerName );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			implementation.QueryProviderProperties( operationContext, _computerGUID, _providerName );
		}

		protected override void SetStaticInformation()
		{
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// Reports the progress of one scan session: counters, timing, status, error and the last
	/// scanned item.
	/// </summary>
	public class ReportSessionStatusMessage : Message
	{
		private Guid _computerGUID;

		private Guid _installationGuid;

		private Int32 _sessionId;

		private Int32 _type;

		private Guid _taskGUID;

		private Int64 _testedFiles;

		private Int64 _testedFolders;

		private Int64 _testedData;

		private Int64 _infectedFiles;

		private DateTime _tStarted;

		private Int64 _runTime;

		private Int32 _status;

		private Int64 _error;

		private Int64 _percent;

		private String _lastScanned;

		private DateTime _tCallTime;

		/// <summary>
		/// 124 bytes of fixed fields come before lastScanned: two GUIDs, the session id, the type,
		/// the task GUID, four counters, the start time, the run time, the status, the error and
		/// the percent. The tCallTime file time comes after that string, so its offset depends on
		/// the string's length.
		/// </summary>
		internal ReportSessionStatusMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_installationGuid = new Guid( __reader.ReadBytes( 16 ) );
			_sessionId = __reader.ReadInt32();
			_type = __reader.ReadInt32();
			_taskGUID = new Guid( __reader.ReadBytes( 16 ) );
			_testedFiles = __reader.ReadInt64();
			_testedFolders = __reader.ReadInt64();
			_testedData = __reader.ReadInt64();
			_infectedFiles = __reader.ReadInt64();
			// The start time is a file time and comes back with Kind Utc.
			_tStarted = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
			_runTime = __reader.ReadInt64();
			_status = __reader.ReadInt32();
			_error = __reader.ReadInt64();
			_percent = __reader.ReadInt64();
			_lastScanned = MessageUtil.ReadMessageString( __reader );
			_tCallTime = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
		}

		internal ReportSessionStatusMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, Guid installationGuid, Int32 sessionId, Int32 type, Guid taskGUID, Int64 testedFiles, Int64 testedFolders, Int64 testedData, Int64 infectedFiles, DateTime tStarted, Int64 runTime, Int32 status, Int64 error, Int64 percent, String lastScanned, DateTime tCallTime ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "ReportSessionStatusMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_installationGuid = installationGuid;
				__writer.Write( installationGuid.ToByteArray() );
				_sessionId = sessionId;
				__writer.Write( sessionId );
				_type = type;
				__writer.Write( type );
				_taskGUID = taskGUID;
				__writer.Write( taskGUID.ToByteArray() );
				_testedFiles = testedFiles;
				__writer.Write( testedFiles );
				_testedFolders = testedFolders;
				__writer.Write( testedFolders );
				_testedData = testedData;
				__writer.Write( testedData );
				_infectedFiles = infectedFiles;
				__writer.Write( infectedFiles );
				_tStarted = tStarted;
				// The same ToFileTimeUtc range rule as in ReportMainStatusMessage applies to both
				// tStarted and tCallTime.
				__writer.Write( tStarted.ToFileTimeUtc() );
				_runTime = runTime;
				__writer.Write( runTime );
				_status = status;
				__writer.Write( status );
				_error = error;
				__writer.Write( error );
				_percent = percent;
				__writer.Write( percent );
				_lastScanned = lastScanned;
				MessageUtil.WriteMessageString( __writer, lastScanned );
				_tCallTime = tCallTime;
				// Written after lastScanned, matching the read order in the decoding constructor.
				__writer.Write( tCallTime.ToFileTimeUtc() );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			// Passes all sixteen decoded fields in their wire order.
			implementation.ReportSessionStatus( operationContext, _computerGUID, _installationGuid, _sessionId, _type, _taskGUID, _testedFiles, _testedFolders, _testedData, _infectedFiles, _tStarted, _runTime, _status, _error, _percent, _lastScanned, _tCallTime );
		}

		protected override void SetStaticInformation()
		{
			base.Confirmation = true;
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// One result item of a scan session: a time, the path and _virus strings, and four Int64
	/// codes.
	/// </summary>
	public class ReportSessionResultMessage : Message
	{
		private Guid _computerGUID;

		private Int32 _sessionId;

		private DateTime _pfTime;

		private String _path;

		private String _virus;

		private Int64 _type;

		private Int64 _error;

		private Int64 _flags;

		private Int64 _virusFlags;

		/// <summary>
		/// The body holds 28 fixed bytes (GUID, session id, pfTime), then the path and virus
		/// strings, then four Int64 values totalling 32 bytes.
		/// </summary>
		internal ReportSessionResultMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_sessionId = __reader.ReadInt32();
			_pfTime = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
			_path = MessageUtil.ReadMessageString( __reader );
			_virus = MessageUtil.ReadMessageString( __reader );
			_type = __reader.ReadInt64();
			_error = __reader.ReadInt64();
			_flags = __reader.ReadInt64();
			_virusFlags = __reader.ReadInt64();
		}

		/// <summary>
		/// Both strings are written through MessageUtil.WriteMessageString between the fixed head
		/// and the Int64 tail, matching the read order above.
		/// </summary>
		internal ReportSessionResultMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, Int32 sessionId, DateTime pfTime, String path, String virus, Int64 type, Int64 error, Int64 flags, Int64 virusFlags ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "ReportSessionResultMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_sessionId = sessionId;
				__writer.Write( sessionId );
				_pfTime = pfTime;
				__writer.Write( pfTime.ToFileTimeUtc() );
				_path = path;
				MessageUtil.WriteMessageString( __writer, path );
				_virus = virus;
				MessageUtil.WriteMessageString( __writer, virus );
				_type = type;
				__writer.Write( type );
				_error = error;
				__writer.Write( error );
				_flags = flags;
				__writer.Write( flags );
				_virusFlags = virusFlags;
				__writer.Write( virusFlags );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			implementation.ReportSessionResult( operationContext, _computerGUID, _sessionId, _pfTime, _path, _virus, _type, _error, _flags, _virusFlags );
		}

		protected override void SetStaticInformation()
		{
			base.Confirmation = true;
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// Carries one provider's status, two text fields and two Int32 counts for one computer.
	/// </summary>
	public class ReportProviderStatusMessage : Message
	{
		private Guid _computerGUID;

		private String _providerName;

		private Int32 _status;

		private String _lastScan;

		private String _lastInf;

		private Int32 _numOfScanned;

		private Int32 _numOfInfected;

		/// <summary>
		/// The body holds the GUID, the provider name, the Int32 status, the lastScan and lastInf
		/// strings, and then two Int32 counts, 8 bytes, at the very end.
		/// </summary>
		internal ReportProviderStatusMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_providerName = MessageUtil.ReadMessageString( __reader );
			_status = __reader.ReadInt32();
			_lastScan = MessageUtil.ReadMessageString( __reader );
			_lastInf = MessageUtil.ReadMessageString( __reader );
			_numOfScanned = __reader.ReadInt32();
			_numOfInfected = __reader.ReadInt32();
		}

		internal ReportProviderStatusMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, String providerName, Int32 status, String lastScan, String lastInf, Int32 numOfScanned, Int32 numOfInfected ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "ReportProviderStatusMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_providerName = providerName;
				MessageUtil.WriteMessageString( __writer, providerName );
				_status = status;
				__writer.Write( status );
				_lastScan = lastScan;
				MessageUtil.WriteMessageString( __writer, lastScan );
				_lastInf = lastInf;
				MessageUtil.WriteMessageString( __writer, lastInf );
				_numOfScanned = numOfScanned;
				__writer.Write( numOfScanned );
				_numOfInfected = numOfInfected;
				__writer.Write( numOfInfected );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			implementation.ReportProviderStatus( operationContext, _computerGUID, _providerName, _status, _lastScan, _lastInf, _numOfScanned, _numOfInfected );
		}

		protected override void SetStaticInformation()
		{
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// Has the same fields as ReportSessionResultMessage, except that a provider name string
	/// replaces the Int32 session id, which moves pfTime behind a variable-length field.
	/// </summary>
	public class ReportProviderResultMessage : Message
	{
		private Guid _computerGUID;

		private String _providerName;

		private DateTime _pfTime;

		private String _path;

		private String _virus;

		private Int64 _type;

		private Int64 _error;

		private Int64 _flags;

		private Int64 _virusFlags;

		/// <summary>
		/// The offset of pfTime here depends on the length of the provider name read just before
		/// it.
		/// </summary>
		internal ReportProviderResultMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_providerName = MessageUtil.ReadMessageString( __reader );
			_pfTime = DateTime.FromFileTimeUtc( __reader.ReadInt64() );
			_path = MessageUtil.ReadMessageString( __reader );
			_virus = MessageUtil.ReadMessageString( __reader );
			_type = __reader.ReadInt64();
			_error = __reader.ReadInt64();
			_flags = __reader.ReadInt64();
			_virusFlags = __reader.ReadInt64();
		}

		internal ReportProviderResultMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, String providerName, DateTime pfTime, String path, String virus, Int64 type, Int64 error, Int64 flags, Int64 virusFlags ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "ReportProviderResultMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_providerName = providerName;
				MessageUtil.WriteMessageString( __writer, providerName );
				_pfTime = pfTime;
				__writer.Write( pfTime.ToFileTimeUtc() );
				_path = path;
				MessageUtil.WriteMessageString( __writer, path );
				_virus = virus;
				MessageUtil.WriteMessageString( __writer, virus );
				_type = type;
				__writer.Write( type );
				_error = error;
				__writer.Write( error );
				_flags = flags;
				__writer.Write( flags );
				_virusFlags = virusFlags;
				__writer.Write( virusFlags );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			implementation.ReportProviderResult( operationContext, _computerGUID, _providerName, _pfTime, _path, _virus, _type, _error, _flags, _virusFlags );
		}

		protected override void SetStaticInformation()
		{
			base.Confirmation = true;
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// Two GUIDs, 32 bytes after the type name, identify the computer and the task.
	/// </summary>
	public class TaskCreateConfirmMessage : Message
	{
		private Guid _computerGUID;

		private Guid _taskGuid;

		internal TaskCreateConfirmMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_taskGuid = new Guid( __reader.ReadBytes( 16 ) );
		}

		internal TaskCreateConfirmMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, Guid taskGuid ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "TaskCreateConfirmMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_taskGuid = taskGuid;
				__writer.Write( taskGuid.ToByteArray() );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			// Forwards both GUIDs to TaskCreateConfirm; a null implementation throws
			// NullReferenceException.
			implementation.TaskCreateConfirm( operationContext, _computerGUID, _taskGuid );
		}

		protected override void SetStaticInformation()
		{
			base.RemoveDuplicates = true;
		}

		#endregion
	}

	/// <summary>
	/// Same layout as TaskCreateConfirmMessage; only the type name and the called method differ.
	/// </summary>
	public class TaskDeleteConfirmMessage : Message
	{
		private Guid _computerGUID;

		private Guid _taskGuid;

		internal TaskDeleteConfirmMessage( MessageHeader header, BinaryReader __reader ) :
			base( header, __reader )
		{
			_computerGUID = new Guid( __reader.ReadBytes( 16 ) );
			_taskGuid = new Guid( __reader.ReadBytes( 16 ) );
		}

		internal TaskDeleteConfirmMessage( IChecksumProvider checksumProvider, Guid correlationId, Guid computerGUID, Guid taskGuid ) 
		{
			MemoryStream memoryStream = new MemoryStream();
			using( BinaryWriter __writer = new BinaryWriter( memoryStream ) )
			{
				#region Header data

				MessageUtil.WriteMessageString( __writer, "TaskDeleteConfirmMessage" );

				#endregion
				_computerGUID = computerGUID;
				__writer.Write( computerGUID.ToByteArray() );
				_taskGuid = taskGuid;
				__writer.Write( taskGuid.ToByteArray() );
				__writer.Flush();
				_rawBody = memoryStream.ToArray();

				_raw = CreateRawMessage( _rawBody, checksumProvider, 
					correlationId, false, 0, 0 );
				BuildHeader();
			}
		}

		#region Methods

		public void Invoke( IContextZalrivoEngineConnectionPoint implementation, IOperationContext operationContext )
		{
			// Forwards both GUIDs to TaskDeleteConfirm.
			implementation.TaskDeleteConfirm( operationContext, _computerGUID, _taskGuid );
		}

		protected override void SetStaticInformation()
		{
			base.RemoveDuplicates = true;
		}

		#endregion
	}
	#endregion

}	// namespace Velraren.Zalrivo.Service.Iface
