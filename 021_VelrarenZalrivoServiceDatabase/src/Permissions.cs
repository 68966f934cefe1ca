/*
 * Holds three lists of database permission names, written the way fn_my_permissions reports them,
 * so they can be compared with what GetDBPermissions collects.
 */
namespace Velraren.Zalrivo.Service.Database
{
    public static class Permissions
    {
        /// <summary>
        /// Eleven names: every entry of ManagedDatabase plus CREATE TABLE and REFERENCES.
        /// </summary>
        public static readonly string[] RemoteDatabase = 
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "BACKUP DATABASE",
            "EXECUTE", "CREATE TABLE", "ALTER ANY SCHEMA",
            "CREATE FUNCTION", "CREATE PROCEDURE", "REFERENCES"
        };

        public static readonly string[] ManagedDatabase = 
        {
            "CREATE FUNCTION", "CREATE PROCEDURE", "SELECT",
            "UPDATE", "INSERT", "DELETE", "EXECUTE", "BACKUP DATABASE",
            "ALTER ANY SCHEMA" 
        };

        public static readonly string[] Common = 
        {
            "CONTROL"
        };
    }
}
