// Stand-in for SqlCeCommand of SQL Server Compact 4.0 (System.Data.SqlServerCe), which no registry
// serves. Each execution runs the text, turned into SQLite (SqlCeDialect), as a SQLite command on the
// connection's SQLite connection, in the command's transaction, with the parameters bound by name
// as @name.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();
        private string _commandText = "";
        private CommandType _commandType = CommandType.Text;

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction)
        {
            CommandText = commandText;
            Connection = connection;
            Transaction = transaction;
        }

        public override string CommandText
        {
            get { return _commandText; }
            set { _commandText = value ?? ""; }
        }

        /// <summary>Kept but not applied: Compact does not time commands out.</summary>
        public override int CommandTimeout { get; set; }

        public override CommandType CommandType
        {
            get { return _commandType; }
            set
            {
                if (value != CommandType.Text)
                {
                    throw new NotSupportedException("Only CommandType.Text is supported.");
                }
                _commandType = value;
            }
        }

        public new SqlCeConnection Connection { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = AsOwn<SqlCeConnection>(value); }
        }

        public new SqlCeTransaction Transaction { get; set; }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = AsOwn<SqlCeTransaction>(value); }
        }

        public new SqlCeParameterCollection Parameters
        {
            get { return _parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        /// <summary>The type of each result column, set for the commands of Entity Framework.</summary>
        internal Type[] ResultTypes { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        /// <summary>Compact runs each command to its end on the calling thread: nothing to cancel.</summary>
        public override void Cancel()
        {
        }

        /// <summary>Checks that the command could run; SQLite prepares at each execution.</summary>
        public override void Prepare()
        {
            CreateInnerCommand().Dispose();
        }

        public new SqlCeParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateInnerCommand())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw SqlCeException.Wrap(e);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand command = CreateInnerCommand())
            {
                try
                {
                    return command.ExecuteScalar();
                }
                catch (SqliteException e)
                {
                    throw SqlCeException.Wrap(e);
                }
            }
        }

        /// <summary>
        /// Returns SQLite's reader. The SQLite command is disposed at once; SQLite keeps it until
        /// the reader is closed. CommandBehavior.CloseConnection is not supported, since it would
        /// close the SQLite connection behind this connection's back.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if ((behavior & CommandBehavior.CloseConnection) != 0)
            {
                throw new NotSupportedException("CommandBehavior.CloseConnection is not supported.");
            }
            using (SqliteCommand command = CreateInnerCommand())
            {
                try
                {
                    DbDataReader reader = command.ExecuteReader(behavior);
                    return ResultTypes == null ? reader : new SqlCeDataReader(reader, ResultTypes);
                }
                catch (SqliteException e)
                {
                    throw SqlCeException.Wrap(e);
                }
            }
        }

        private SqliteCommand CreateInnerCommand()
        {
            if (Connection == null)
            {
                throw new InvalidOperationException("The Connection property has not been set.");
            }
            SqliteCommand command = Connection.OpenInner().CreateCommand();
            command.CommandText = SqlCeDialect.ToSqlite(_commandText);
            if (Transaction != null)
            {
                if (Transaction.Connection != Connection)
                {
                    command.Dispose();
                    throw new InvalidOperationException("The transaction is not associated with the command's connection, or it has completed.");
                }
                command.Transaction = Transaction.InnerTransaction;
            }
            foreach (SqlCeParameter parameter in _parameters)
            {
                command.Parameters.Add(parameter.ToSqlite());
            }
            return command;
        }

        private static T AsOwn<T>(object value) where T : class
        {
            if (value != null && !(value is T))
            {
                throw new ArgumentException(string.Format("A {0} is required.", typeof(T).Name));
            }
            return (T)value;
        }
    }
}
