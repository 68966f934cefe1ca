using System;

namespace SystemRestore
{
    /// <summary>
    /// A failed step of the restore; Program ends with exit code -1 when it catches one.
    /// </summary>
    [Serializable]
    public class SystemRestoreException : Exception
    {
        public SystemRestoreException()
        {
        }

        public SystemRestoreException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
