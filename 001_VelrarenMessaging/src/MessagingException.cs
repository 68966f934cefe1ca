/*
 * General messaging exception plus a corruption subtype whose numeric ErrorCode separates generic
 * corruption, a wrong magic value and a checksum mismatch.
 */
using System;

namespace Velraren.Messaging
{
    public class MessagingException : ApplicationException
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null inner exception.
        /// </summary>
        public MessagingException(string message)
            : this(message, null)
        {
        }

        public MessagingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class MessagingCorruptException : MessagingException
    {
        /// <summary>
        /// Default code, used when only a message is given.
        /// </summary>
        public const int CorruptError = 0;
        public const int MagicIncorrect = 1;
        public const int ChecksumIncorrect = 2;

        public MessagingCorruptException(string message)
            : this(message, CorruptError)
        {
        }

        public MessagingCorruptException(string message, int error)
            : base(message)
        {
            ErrorCode = error;
        }

        /// <summary>
        /// The setter is public, and the value is not limited to the three constants above.
        /// </summary>
        public int ErrorCode
        {
            get;
            set;
        }
    }
}
