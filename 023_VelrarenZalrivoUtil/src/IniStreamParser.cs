/*
 * Reads and writes IniStreamData as three text lines in a fixed order: connection string, database
 * type, ownership flag. Parse starts from the defaults and replaces each field only after its line
 * validates, throwing ParseException at the first bad or missing line. Compose writes the same
 * three lines with the type as a number, so its output can be parsed back.
 */
using System;
using System.Linq;
using System.IO;

using log4net;


namespace Velraren.Zalrivo.Util
{
    public class IniStreamParser
    {
        protected static readonly ILog _log = LogManager.GetLogger(typeof(IniStreamParser));

        public IniStreamData Parse(Stream inputStream)
        {
            _log.Debug("Trying to read values from input stream.");

            IniStreamData result = new IniStreamData();

            // A null stream is not an error; the caller gets the full default settings.
            if (inputStream == null)
            {
                _log.Info("Missing input stream, using defaults for everything.");
                return result;
            }  

            // Disposing the reader also closes the input stream, so the caller cannot use it
            // afterwards.
            using (StreamReader sr = new StreamReader(inputStream))
            {
                string connectionString = sr.ReadLine();
                if (String.IsNullOrEmpty(connectionString))
                {
                    throw new ParseException("Unable to read valid connection string!");
                }
                _log.Debug("Connection string read.");

                result.ConnectionString = connectionString;

                string dbTypeStr = sr.ReadLine();

                DbType dbType;
                // Accepts a name in any letter case, or a number such as the one Compose writes. A
                // missing line arrives as null and fails here.
                bool parsed = Enum.TryParse<DbType>(dbTypeStr, true, out dbType);
                if (parsed)
                {
                    result.DatabaseType = dbType;
                    _log.DebugFormat("DB Type: {0}.", dbType);
                }
                else
                {
                    throw new ParseException("Unable to read DB type!");
                }

                string ownershipStr = sr.ReadLine();

                bool ownership;
                // Matches "True" or "False" in any case, the form WriteLine produces for a bool.
                parsed = Boolean.TryParse(ownershipStr, out ownership);
                if (parsed)
                {
                    result.DatabaseOwnership = ownership;
                    _log.DebugFormat("DB Ownership: {0}.", ownership);
                }
                else
                {
                    throw new ParseException("Unable to read DB ownership flag!");
                }
            }

            return result;
        }

        public void Compose(IniStreamData iniStreamData, Stream outputStream)
        {
            _log.Debug("Trying to compose values into output stream.");

            // Disposing the writer flushes the three lines and closes the output stream.
            using (StreamWriter sw = new StreamWriter(outputStream))
            {
                sw.WriteLine(iniStreamData.ConnectionString);
                _log.Debug("Written connection string.");

                sw.WriteLine((int)iniStreamData.DatabaseType);
                _log.DebugFormat("Written database type {0}.", (int)iniStreamData.DatabaseType);

                sw.WriteLine(iniStreamData.DatabaseOwnership);
                _log.DebugFormat("Written database ownership {0}.", iniStreamData.DatabaseOwnership);
            }
        }
    }
}
