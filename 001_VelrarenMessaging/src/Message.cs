using System;
using System.IO;

namespace Velraren.Messaging
{
    /// <summary>
    /// Base of every generated message. A message is kept as its raw bytes: the fixed header
    /// (see <see cref="MessageHeader"/>) followed by the body, which starts with the message name.
    /// </summary>
    public abstract class Message
    {
        protected byte[] _raw;
        protected byte[] _rawBody;

        /// <summary>
        /// Builds an outgoing message; the derived constructor fills the body, the raw message and
        /// the header.
        /// </summary>
        protected Message()
        {
            MessageId = Guid.NewGuid();
            SetStaticInformation();
        }

        /// <summary>
        /// Rebuilds a received message; the reader stands just past the message name.
        /// </summary>
        protected Message(MessageHeader header, BinaryReader reader)
            : this()
        {
            Header = header;
        }

        public Guid MessageId { get; private set; }
        public MessageHeader Header { get; private set; }
        public bool Confirmation { get; protected set; }
        public bool Required { get; protected set; }
        public bool RemoveDuplicates { get; protected set; }

        public byte[] Raw
        {
            get { return _raw; }
        }

        public byte[] RawBody
        {
            get { return _rawBody; }
        }

        /// <summary>
        /// Sets the flags that belong to the message type (Confirmation, Required, RemoveDuplicates).
        /// </summary>
        protected abstract void SetStaticInformation();

        /// <summary>
        /// Frames a body: header with magic, total length, body checksum, correlation id and the
        /// reply flag, sequence and flags, then the body.
        /// </summary>
        protected static byte[] CreateRawMessage(byte[] body, IChecksumProvider checksumProvider, Guid correlationId,
                                                 bool reply, int sequence, int flags)
        {
            if (body == null || checksumProvider == null)
                throw new ArgumentNullException();
            var raw = new byte[MessageHeader.Size + body.Length];
            using (var writer = new BinaryWriter(new MemoryStream(raw)))
            {
                writer.Write(MessageHeader.Magic);
                writer.Write(raw.Length);
                writer.Write(checksumProvider.Calculate(body));
                writer.Write(correlationId.ToByteArray());
                writer.Write(reply ? 1 : 0);
                writer.Write(sequence);
                writer.Write(flags);
                writer.Write(body);
            }
            return raw;
        }

        protected void BuildHeader()
        {
            Header = new MessageHeader(_raw);
        }

        internal void SetRaw(byte[] raw)
        {
            _raw = raw;
            _rawBody = new byte[raw.Length - MessageHeader.Size];
            Buffer.BlockCopy(raw, MessageHeader.Size, _rawBody, 0, _rawBody.Length);
        }
    }

    /// <summary>
    /// The fixed header in front of each message body, all values little endian:
    /// magic (4), total length (4), body checksum (4), correlation id (16), reply (4),
    /// sequence (4), flags (4). The message name is the first string of the body.
    /// </summary>
    public class MessageHeader
    {
        public const int Magic = 0x5652445A;
        public const int Size = 40;
        /// <summary>
        /// Largest message accepted from the wire.
        /// </summary>
        public const int MaxLength = 16 * 1024 * 1024;

        /// <summary>
        /// Reads the header of a whole raw message.
        /// </summary>
        internal MessageHeader(byte[] raw)
        {
            using (var reader = new BinaryReader(new MemoryStream(raw, 0, raw.Length, false)))
            {
                Length = ReadLength(reader);
                Checksum = reader.ReadInt32();
                CorrelationId = new Guid(reader.ReadBytes(16));
                Reply = reader.ReadInt32() != 0;
                Sequence = reader.ReadInt32();
                Flags = reader.ReadInt32();
                MessageName = MessageUtil.ReadMessageString(reader);
            }
        }

        public int Length { get; private set; }
        public int Checksum { get; private set; }
        public Guid CorrelationId { get; private set; }
        public bool Reply { get; private set; }
        public int Sequence { get; private set; }
        public int Flags { get; private set; }
        public string MessageName { get; private set; }
        public DateTime LastSendAttempt { get; set; }

        /// <summary>
        /// Reads the magic and the total length from the start of a message and refuses a frame
        /// that cannot be one.
        /// </summary>
        internal static int ReadLength(BinaryReader reader)
        {
            if (reader.ReadInt32() != Magic)
                throw new MessagingCorruptException("Message magic is incorrect.", MessagingCorruptException.MagicIncorrect);
            var length = reader.ReadInt32();
            if (length < Size + sizeof(int) || length > MaxLength)
                throw new MessagingCorruptException("Message length " + length + " is out of range.");
            return length;
        }
    }

    /// <summary>
    /// Strings travel as their character count (Int32) followed by the UTF-16 code units.
    /// </summary>
    public static class MessageUtil
    {
        public static void WriteMessageString(BinaryWriter writer, string value)
        {
            value = value ?? String.Empty;
            writer.Write(value.Length);
            writer.Write(System.Text.Encoding.Unicode.GetBytes(value));
        }

        public static string ReadMessageString(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            var stream = reader.BaseStream;
            if (count < 0 || count > int.MaxValue / 2 || (stream.CanSeek && count * 2 > stream.Length - stream.Position))
                throw new MessagingCorruptException("Message string length " + count + " is out of range.");
            return System.Text.Encoding.Unicode.GetString(reader.ReadBytes(count * 2));
        }
    }
}
