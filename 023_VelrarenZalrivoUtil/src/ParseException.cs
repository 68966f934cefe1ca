/*
 * Defines a serializable exception for parse failures, with the usual constructor set, including
 * the protected one that deserialization uses.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Util
{
	[Serializable]
	public class ParseException : Exception
	{
		public ParseException()
		{
		}

		public ParseException(string message)
			: base(message)
		{
		}

		public ParseException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected ParseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
