using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Builds SQL scripts.
    /// </summary>
    public class ScriptBuilder
    {
        private readonly string _server;
        private readonly string _database;

        /// <summary>
        /// Creates a new Script builder for given connection.
        /// </summary>
        /// <param name="connection">Broker DB connection the scripts are built for.</param>
        public ScriptBuilder( DbConnection connection )
        {
            _server = connection.DataSource;
            _database = connection.Database;
        }

        /// <summary>
        /// Build given script.
        /// </summary>
        /// <param name="toBuild">Script to build.</param>
        /// <returns>Parts of the builded script.</returns>
        public string[] Build( string toBuild )
        {
            // Placeholders are replaced before splitting.
            string built = toBuild.Replace( "%%%SERVER%%%", _server );
            built = built.Replace( "%%%DATABASE%%%", _database );

            // Splits only on "GO" batch-separator lines; empty pieces are dropped but
            // whitespace-only ones remain.
            return Regex.Split( built, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline )
                .Where( part => part.Length > 0 )
                .ToArray();
        }
    }
}
