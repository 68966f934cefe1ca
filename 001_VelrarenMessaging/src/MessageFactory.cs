/*
 * Turns a buffer of received bytes into a typed message. It checks the frame length, copies out
 * one frame, reads the header, verifies the body checksum, then invokes the constructor registered
 * for the message name with the header and a reader on the body. Registration must come before
 * building, and a bad frame surfaces as MessagingCorruptException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Velraren.Messaging
{
    /// <summary>
    /// Turns received bytes into the message class registered under the message's name.
    /// </summary>
    public class MessageFactory
    {
        private readonly IChecksumProvider _checksumProvider;
        private readonly Dictionary<string, ConstructorInfo> _messageTypes = new Dictionary<string, ConstructorInfo>();

        public MessageFactory(IChecksumProvider checksumProvider)
        {
            if (checksumProvider == null)
                throw new ArgumentNullException("checksumProvider");
            _checksumProvider = checksumProvider;
        }

        public void RegisterMessages(IMessageRegistrator registrator)
        {
            foreach (var messageType in registrator.MessageTypes)
            {
                // Indexer assignment lets a later registrator replace an earlier entry of the same
                // name instead of throwing.
                _messageTypes[messageType.Key] = messageType.Value;
            }
        }

        /// <summary>
        /// Builds the first message held in data. Returns null while data holds less than a whole
        /// message; a frame with a wrong magic, length or checksum, or of an unknown type, throws
        /// <see cref="MessagingCorruptException"/>.
        /// </summary>
        public Message BuildMessage(byte[] data)
        {
            // Eight bytes are needed for the magic and the total length; with fewer the caller
            // waits for more data.
            if (data == null || data.Length < 2 * sizeof(int))
                return null;
            int length;
            using (var reader = new BinaryReader(new MemoryStream(data, false)))
            {
                length = MessageHeader.ReadLength(reader);
            }
            // Example: a length of 120 with 80 bytes buffered returns null. Bytes past the length
            // stay out of raw, so the caller must consume only Header.Length bytes.
            if (data.Length < length)
                return null;

            var raw = new byte[length];
            Buffer.BlockCopy(data, 0, raw, 0, length);
            try
            {
                var header = new MessageHeader(raw);
                // The checksum covers only the body, from byte 40 to the end of the frame,
                // matching what CreateRawMessage computed.
                if (!_checksumProvider.Verify(raw, MessageHeader.Size, length, header.Checksum))
                    throw new MessagingCorruptException("Message checksum is incorrect.", MessagingCorruptException.ChecksumIncorrect);

                ConstructorInfo constructor;
                if (!_messageTypes.TryGetValue(header.MessageName, out constructor) || constructor == null)
                    throw new MessagingCorruptException("Unknown message " + header.MessageName + ".");

                using (var reader = new BinaryReader(new MemoryStream(raw, MessageHeader.Size, length - MessageHeader.Size, false)))
                {
                    // Skips the name, so the message constructor gets the reader just past it, as
                    // that constructor expects.
                    MessageUtil.ReadMessageString(reader);
                    var message = (Message)constructor.Invoke(new object[] { header, reader });
                    message.SetRaw(raw);
                    return message;
                }
            }
            catch (EndOfStreamException e)
            {
                throw new MessagingCorruptException("Message is shorter than its content: " + e.Message);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps any exception thrown by the constructor, so the inner exception
                // carries the real reason.
                throw new MessagingCorruptException("Message could not be read: " + e.InnerException.Message);
            }
        }
    }
}
