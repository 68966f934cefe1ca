using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core
{
  /// <summary>
  /// Factory class for creating database interfaces.
  /// <para>Handles the operations of new bulk database creation as well.</para>
  /// </summary>
  /// <remarks>
  /// The program does not allow inital database set up,
  /// thus to create an empty database run the installation script
  /// that sets up SERVICE account login and necessary permissions to the database.
  /// <para>
  /// Once the login and user are set up, the program can create a database for them.
  /// </para>
  /// </remarks>
  public class DatabaseFactory
  {
    private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private const string InitialCatalogString = "Initial Catalog=";
    private const string DefaultDatabaseName = "velraren_zalrivo_db";

    private readonly string _connectString;
    private readonly string _masterConnectString;
    private string _targetDatabaseName;
    private readonly DbType _databaseType = DbType.MsSqlServerFull;
    private readonly Func<IZalrivoDatabase> _createDatabase;

    /// <summary>
    /// The stream holds the settings file's lines: the connection string, then the database type
    /// (SQL Server when missing). A null stream, or an empty first line, falls back to the local
    /// SQLEXPRESS default.
    /// </summary>
    public DatabaseFactory(Stream settings)
    {
      if (settings != null)
      {
        using (var reader = new StreamReader(settings))
        {
          _connectString = reader.ReadLine();
          if (!string.IsNullOrEmpty(_connectString))
          {
            _log.Info("Connection string read from stream.");
          }

          DbType databaseType;
          if (Enum.TryParse(reader.ReadLine(), true, out databaseType))
          {
            _databaseType = databaseType;
          }
        }
      }

      if (String.IsNullOrEmpty(_connectString))
      {
        _connectString = @"Data Source=.\SQLEXPRESS;Initial Catalog=velraren_zalrivo_db;Integrated Security=SSPI;";
        _log.Info("Using default connection string: " + _connectString);
      }

      // Both derived values depend on splitting on ';'. A semicolon inside a quoted value would
      // break them.
      var cn = _connectString.Split(";".ToCharArray());
      _masterConnectString = findMasterConnectString(cn);
      _targetDatabaseName = findTargetDatabase(cn);
      _createDatabase = new ZalrivoDatabaseFactory(new IniStreamData { ConnectionString = _connectString, DatabaseType = _databaseType })
        .CreateZalrivoDatabaseFactoryMethod();
    }

    private bool IsCompact
    {
      get { return _databaseType == DbType.MsSqlServerCe; }
    }

    /// <summary>
    /// The Compact database file the connection string names.
    /// </summary>
    private string CompactFile
    {
      get { return new SqlCeConnectionStringBuilder(_connectString).DataSource; }
    }

    public DatabaseFactory()
      : this(null)
    {
    }

    /// <summary>
    /// Creates an instance of the database wrapper object
    /// and opens a connection to the database.
    /// </summary>
    /// <exception cref="SqlException">Any exception is thrown back to caller.</exception>
    public IZalrivoDatabase ConnectDatabase()
    {
      try
      {
        IZalrivoDatabase database = _createDatabase();
        _log.Debug("Connecting to database...");
        database.Connect(_connectString);
        return database;
      }
      catch (Exception e)
      {
        _log.Fatal("Unable to create database object.", e);
        throw;
      }
    }

    /// <summary>
    /// Creates a database on the basis of connection string that was passed in.
    /// <para>
    /// For security purposes the Windows login and user need to be 
    /// set up first. Due to Windows installer and database quirking,
    /// one login with full rights is used for creation and upgrades,
    /// then this login should be downgraded according to demand.
    /// </para>
    /// </summary>
    /// <exception cref="SqlException">Any exception is thrown back to caller after a log.</exception>
    public bool CreateNewDatabase(bool dropExisting)
    {
      try
      {
        // A Compact database is a file: an existing one is deleted or refused, then a new file is
        // created and upgraded.
        if (IsCompact)
        {
          if (File.Exists(CompactFile))
          {
            if (!dropExisting)
            {
              throw new DatabaseExistsException(CompactFile);
            }
            _log.Warn("Installer issued a drop command for existing database.");
            File.Delete(CompactFile);
          }
          new SqlCeEngine(_connectString).CreateDatabase();
          _log.Debug("Created a new database: " + CompactFile);
          IZalrivoDatabase compactDatabase = _createDatabase();
          compactDatabase.ConnectForUpgrade(_connectString);
          compactDatabase.RunUpgrade();
          return true;
        }

        // create a connection on master so we can create a new database
        _log.Debug("Attempt to connect master database.");
        using (var connection = new SqlConnection(_masterConnectString))
        {
          connection.Open();

          // drop the existing database
          if (dropExisting)
          {
            _log.Warn("Installer issued a drop command for existing database.");
            // The name is quoted as a string literal in the query and as a bracketed identifier in
            // DROP. Both quote helpers double the closing character.
            executeNonQuery(connection, "IF EXISTS (SELECT 1 FROM sys.databases WHERE name= " + quoteString(_targetDatabaseName) + ") DROP DATABASE " + quoteName(_targetDatabaseName));
            _log.Debug("Existing database dropped.");
          }
          else
          {
            _log.Debug("Checking for database existence.");
            // check if database already exists
            using (var reader = executeReader(connection, "SELECT 1 FROM sys.databases WHERE name= " + quoteString(_targetDatabaseName)))
            {
              // Read returns false when there are no rows, so the HasRows check adds nothing once
              // Read succeeds.
              if (reader.Read() && reader.HasRows)
              {
                throw new DatabaseExistsException(_targetDatabaseName);
              }
            }
          }

          // create the optimized database
          try
          {
            executeNonQuery(connection, "CREATE DATABASE " + quoteName(_targetDatabaseName));
            _log.Debug("Created a new database: " + _targetDatabaseName);
          }
          catch (Exception e)
          {
            _log.Error("Error creating a new database.", e);
            throw;
          }
        }

        // connect database and run first upgrade
        {
          IZalrivoDatabase database = _createDatabase();
          _log.Debug("Connecting to database...");
          // This reconnects through the full connection string, with the new database as its
          // Initial Catalog, and upgrades the empty schema to the latest defined version.
          database.ConnectForUpgrade(_connectString);
          database.RunUpgrade();
          return true;
        }
      }
      catch (DatabaseExistsException)
      {
        // do not catch the database exists, the installer is supposed to handle this one
        throw;
      }
      catch (Exception e)
      {
        _log.Fatal("Could not create a new empty database.", e);
        return false;
      }
    }

    private void assignRights(
      SqlConnection connection,
      string databaseName,
      string user,
      string[] rights)
    {
      foreach (var right in rights)
      {
        executeNonQuery(connection, "USE " + quoteName(databaseName) + " GRANT " + right + " TO " + quoteName(user));
      }
    }

    /// <summary>
    /// Brackets a SQL identifier. For example, a]b becomes [a]]b]. A null name becomes [].
    /// </summary>
    private static string quoteName(string name)
    {
      return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
    }

    /// <summary>
    /// Makes a SQL string literal. For example, O'Neil becomes 'O''Neil'.
    /// </summary>
    private static string quoteString(string value)
    {
      return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
    }

    private static void executeNonQuery(
      SqlConnection connection,
      string sql)
    {
      using (var command = connection.CreateCommand())
      {
        command.CommandText = sql;
        command.CommandType = System.Data.CommandType.Text;
        command.ExecuteNonQuery();
      }
    }

    /// <summary>
    /// The command is disposed before the reader is used. The caller must dispose the reader, which
    /// holds the connection busy until then.
    /// </summary>
    private static SqlDataReader executeReader(
      SqlConnection connection,
      string sql)
    {
      using (var command = connection.CreateCommand())
      {
        command.CommandText = sql;
        command.CommandType = System.Data.CommandType.Text;
        return command.ExecuteReader();
      }
    }

    /// <summary>
    /// Removes the database based on the configuration.
    /// <para>Note: Pay attention when this method is called!</para>
    /// </summary>
    public bool RemoveDatabase(string databaseUser)
    {
      try
      {
        if (IsCompact)
        {
          File.Delete(CompactFile);
          return true;
        }

        _log.Debug("Attempt to connect master database.");
        using (var connection = new SqlConnection(_masterConnectString))
        {
          connection.Open();

          // drop the existing database
          _log.Warn("Installer issued a drop command for existing database.");
          // The login is dropped only if it lists this database as its default. A login with
          // another default database is kept.
          executeNonQuery(connection, "IF EXISTS (SELECT 1 FROM sys.databases WHERE name= " + quoteString(_targetDatabaseName) + ") DROP DATABASE " + quoteName(_targetDatabaseName));
          _log.Debug("Existing database dropped.");

          // Remove the database login
          try
          {
            executeNonQuery(connection,
                            "IF EXISTS (SELECT 1 FROM sys.syslogins WHERE name = " + quoteString(databaseUser) + " AND [dbname]=" + quoteString(_targetDatabaseName) + ")  DROP LOGIN " + quoteName(databaseUser) + " ");
                            
          }
          catch (Exception e)
          {
            _log.Error("Error creating a database login", e);
            throw;
          }
        }

        return true;
      }
      catch (Exception e)
      {
        _log.Fatal("Could not create a new empty database.", e);
        return false;
      }
    }

    /// <summary>
    /// The match is on the exact text "Initial Catalog=" at the start of a part, so a leading space
    /// or other casing falls back to velraren_zalrivo_db. Two such parts make SingleOrDefault throw.
    /// </summary>
    private string findTargetDatabase(string[] connectionParts)
    {
      var initialCatalog = connectionParts.Where(cp => cp.StartsWith(InitialCatalogString)).SingleOrDefault();
      if (initialCatalog != null)
      {
        return initialCatalog.Substring(InitialCatalogString.Length);
      }
      return DefaultDatabaseName;
    }

    /// <summary>
    /// Builds the same connection string with its catalog set to master. For example, "Data
    /// Source=x;Initial Catalog=db;" becomes "Data Source=x;Initial Catalog=master;". If the string
    /// names no catalog, none is added.
    /// </summary>
    private string findMasterConnectString(string[] connectionParts)
    {
      var result = string.Empty;
      foreach (string keyPair in connectionParts)
      {
        if (keyPair.StartsWith(InitialCatalogString))
        {
          result += "Initial Catalog=master;";
          continue;
        }

        if (!string.IsNullOrEmpty(keyPair))
        {
          result += keyPair + ";";
        }
      }

      return result;
    }

    /// <summary>
    /// Checks if the database already exists
    /// and notifies the installer.
    /// </summary>
    /// <returns>True on success.</returns>
    public bool AttachExistingDatabase()
    {
      if (IsCompact)
      {
        return File.Exists(CompactFile);
      }

      using (var connection = new SqlConnection(_masterConnectString))
      {
        connection.Open();

        _log.Debug("Attempting to attach database...");
        using (var reader = executeReader(connection, "SELECT 1 FROM sys.databases WHERE name= " + quoteString(_targetDatabaseName)))
        {
          if (reader.Read() && reader.HasRows)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Creates a login and a user for a passed in user name.
    /// </summary>
    /// <param name="userName">The domain user (custom service/domain\\user).</param>
    public void CheckUserRights(string userName)
    {
      // A Compact database file has no logins or users.
      if (IsCompact)
      {
        return;
      }

      using (var connection = new SqlConnection(_masterConnectString))
      {
        connection.Open();

        // Create if not exists
        try
        {
          executeNonQuery(connection,
                          "IF NOT EXISTS (SELECT 1 FROM sys.syslogins WHERE name = " + quoteString(userName) + ")  CREATE LOGIN " + quoteName(userName) + " FROM WINDOWS WITH DEFAULT_DATABASE = " + quoteName(_targetDatabaseName));
          _log.Debug("Created/verified a login " + userName);
        }
        catch (Exception e)
        {
          _log.Error("Error creating a database login", e);
          throw;
        }

        // The database user name is the login without its domain part, with spaces replaced by
        // underscores. For example, DOMAIN\Svc Acct becomes Svc_Acct.
        var userNameIfExists = userName.IndexOf("\\") == -1
                                 ? userName
                                 : userName.Substring(userName.IndexOf("\\") + @"\".Length);
        userNameIfExists = userNameIfExists.Replace(" ", "_");

        // create if not exists.
        try
        {
          executeNonQuery(connection,
                          "USE " + quoteName(_targetDatabaseName) + " IF NOT EXISTS (SELECT 1 FROM sys.sysusers WHERE name = " + quoteString(userNameIfExists) + ")  CREATE USER " + quoteName(userNameIfExists) + " FOR LOGIN " + quoteName(userName));
          _log.Debug("Created/verified a user " + userNameIfExists);
        }
        catch (Exception e)
        {
          _log.Error("Error creating a database user", e);
          throw;
        }

        // grant the necessary rights, if any change.
        try
        {
          var rights = new[]
                         {
                           "CREATE FUNCTION",
                           "CREATE PROCEDURE",
                           "SELECT",
                           "UPDATE",
                           "INSERT",
                           "DELETE",
                           "EXECUTE",
                           "BACKUP DATABASE"
                         };
          // Each right is granted with its own statement, so a failure leaves the earlier grants
          // in place.
          assignRights(connection, _targetDatabaseName, userNameIfExists, rights);
        }
        catch (Exception e)
        {
          _log.Error("Error granting rights to the user.", e);
          throw;
        }
      }
    }
  }
}
