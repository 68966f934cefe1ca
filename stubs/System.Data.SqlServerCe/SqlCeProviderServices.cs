// Stand-in for the Entity Framework 6 provider of SQL Server Compact 4.0 (invariant name
// System.Data.SqlServerCe.4.0), which no registry serves for this stand-in's database. The provider
// manifest and the SQL generation are EF6's own SQL Server ones (SqlProviderServices); the commands
// run as SqlCeCommand, which turns that T-SQL into SQLite, and read each column as the type that the
// command tree gives it.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private const string SqlServerManifestToken = "2008";

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "4.0";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // The manifest token passed in is ignored, so every token gives EF6's SQL Server 2008
            // manifest, whereas the Compact provider returns a manifest of Compact's own store
            // types.
            return SqlProviderServices.Instance.GetProviderManifest(SqlServerManifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand prototype = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            return new SqlCeCommandDefinition(prototype, ResultTypes(commandTree));
        }

        /// <summary>The CLR type of each column that the command returns, in order, or null.</summary>
        private static Type[] ResultTypes(DbCommandTree commandTree)
        {
            TypeUsage result = null;
            if (commandTree is DbQueryCommandTree)
            {
                result = ((DbQueryCommandTree)commandTree).Query.ResultType;
            }
            else if (commandTree is DbInsertCommandTree && ((DbInsertCommandTree)commandTree).Returning != null)
            {
                result = ((DbInsertCommandTree)commandTree).Returning.ResultType;
            }
            else if (commandTree is DbUpdateCommandTree && ((DbUpdateCommandTree)commandTree).Returning != null)
            {
                result = ((DbUpdateCommandTree)commandTree).Returning.ResultType;
            }
            if (result != null && result.EdmType is CollectionType)
            {
                result = ((CollectionType)result.EdmType).TypeUsage;
            }
            RowType row = result == null ? null : result.EdmType as RowType;
            if (row == null)
            {
                return null;
            }
            return row.Properties.Select(p => p.TypeUsage.EdmType is PrimitiveType ? ((PrimitiveType)p.TypeUsage.EdmType).ClrEquivalentType : null).ToArray();
        }

        private sealed class SqlCeCommandDefinition : DbCommandDefinition
        {
            private readonly DbCommand _prototype;
            private readonly Type[] _resultTypes;

            public SqlCeCommandDefinition(DbCommand prototype, Type[] resultTypes)
            {
                _prototype = prototype;
                _resultTypes = resultTypes;
            }

            public override DbCommand CreateCommand()
            {
                SqlCeCommand command = new SqlCeCommand { CommandText = _prototype.CommandText, ResultTypes = _resultTypes };
                foreach (DbParameter source in _prototype.Parameters)
                {
                    SqlCeParameter parameter = new SqlCeParameter
                    {
                        ParameterName = source.ParameterName,
                        Direction = source.Direction,
                        IsNullable = source.IsNullable,
                        Size = source.Size,
                        Value = source.Value
                    };
                    parameter.DbType = source.DbType;
                    command.Parameters.Add(parameter);
                }
                return command;
            }
        }
    }
}
