/*
 * Reports a failure while running a database upgrade script. The message names the script file
 * and, when one is given, the failing SQL statement, and the cause is kept as the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Velraren.Zalrivo.Service.Database
{
    [Serializable]
    public class DatabaseUpgradeException : ApplicationException
    {
        private const string errorWhileUpgrading = "Error while upgrading database in script ";

        public DatabaseUpgradeException(string scriptFile, string statement,
                                        Exception inner)
            : base(
                string.IsNullOrEmpty(statement)
                    ? (errorWhileUpgrading + scriptFile)
                    : (errorWhileUpgrading + scriptFile + "\n\rSQL:\n\r" + statement),
                inner)
        { }

        public DatabaseUpgradeException(string scriptFile,
                                        Exception inner)
            : this(scriptFile, string.Empty, inner)
        { }

        /// <summary>
        /// Lets this [Serializable] exception be rebuilt from SerializationInfo.
        /// </summary>
        protected DatabaseUpgradeException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        { }
    }
}
