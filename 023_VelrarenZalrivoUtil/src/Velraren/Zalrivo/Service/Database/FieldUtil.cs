/*
 * Adds a typed SQL parameter to a command and sets its value. A null command is ignored.
 */
using System.Data.SqlClient;

namespace Velraren.Zalrivo.Service.Database
{
    public class FieldUtil
    {
        public static void AddParameter(SqlCommand command, string paramName, System.Data.SqlDbType dbType, object parameterValue)
        {
            if (command == null) return;
            command.Parameters.Add(paramName, dbType);
            command.Parameters[paramName].Value = parameterValue;
        }

    }
}
