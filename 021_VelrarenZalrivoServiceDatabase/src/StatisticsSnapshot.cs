using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Collects usage statistics as key=value lines. Each setter calls Dictionary.Add, so assigning
    /// the same property twice throws ArgumentException.
    /// </summary>
    public class StatisticsSnapshot
    {
        private const string KeyValDelimiter = "=";

        // statistics constants
        private const string KeyVER = "VER";
        private const string KeyLLS = "LLS";
        private const string KeyDBV = "DBV";
        private const string KeyTLC = "TLC";
        private const string KeyCLA24 = "CLA24";
        private const string KeyCLA30 = "CLA30";
        private const string KeyCLS24 = "CLS24";
        private const string KeyCLS30 = "CLS30";
        private const string KeyUUL24 = "UUL24";
        private const string KeyUUL30 = "UUL30";
        private const string KeyTCC = "TCC";
        private const string KeyNGC = "NGC";
        private const string KeyUGC = "UGC";
        private const string KeyUMC = "UMC";
        private const string KeyDJC = "DJC";
        private const string KeyUDJ = "UDJ";
        private const string KeyALN = "ALN";
        private const string KeyCUP = "CUP";
        private const string KeySUP = "SUP";
        private const string KeyLIC = "LIC";
        private const string KeyCNO = "CNO";
        private const string KeyZalrivoID = "SBCID";

        /// <summary>
        /// Hidden list of key value pairs inside statistics snapshot.
        /// </summary>
        private readonly Dictionary<string, string> _data;

        /// <summary>
        /// Create a new instance of statistics snapshot. It will automatically set version attribute.
        /// </summary>
        public StatisticsSnapshot()
        {
            // The program version is written in the constructor, so VER is always present and
            // always the first key.
            _data = new Dictionary<string, string>();

            var version = Assembly.GetExecutingAssembly().GetName().Version;
            ProgramVersion = version.ToString();
        }

        /// <summary>
        /// Last login into STS time.
        /// </summary>
        public System.DateTime LastLoginTime
        {
            // Written in the sortable "u" format, for example "2020-01-31 14:05:00Z". The value is
            // not converted to UTC, only formatted.
            set { _data.Add( KeyLLS, value.ToString( "u" ) ); }
        }

        public string CustomerNumber
        {
            set { _data.Add( KeyCNO, value ); }
        }

        public string LicenceId
        {
            set { _data.Add( KeyLIC, value ); }
        }

        /// <summary>
        /// Program version.
        /// </summary>
        private string ProgramVersion
        {
            set { _data.Add( KeyVER, value ); }
        }

        /// <summary>
        /// Current database structure version.
        /// </summary>
        public int DatabaseVersion
        {
            set { _data.Add( KeyDBV, value.ToString() ); }
        }

        /// <summary>
        /// Current number of computers having the agent code in the license. Includes even those not managed any more.
        /// </summary>
        public int TotalLicenseCount
        {
            set { _data.Add( KeyTLC, value.ToString() ); }
        }

        /// <summary>
        /// Number of login attempts during last 24 hours.
        /// </summary>
        public int ComputerLoginAttemptsDay
        {
            set { _data.Add( KeyCLA24, value.ToString() ); }
        }

        /// <summary>
        /// Number of login attempts during last 30 days.
        /// </summary>
        public int ComputerLoginAttemptsMonth
        {
            set { _data.Add( KeyCLA30, value.ToString() ); }
        }

        /// <summary>
        /// Number of successfull logins during last 30 days.
        /// </summary>
        public int ComputerSuccessLoginMonth
        {
            set { _data.Add( KeyCLS30, value.ToString() ); }
        }

        /// <summary>
        /// Number of successfull logins during last 24 hours.
        /// </summary>
        public int ComputerSuccessLoginDay
        {
            set { _data.Add( KeyCLS24, value.ToString() ); }
        }

        /// <summary>
        /// User logins during last 24 hours.
        /// </summary>
        public int UserLoginsDay
        {
            set { _data.Add( KeyUUL24, value.ToString() ); }
        }

        /// <summary>
        /// Number of user logins during last 30 days.
        /// </summary>
        public int UserLoginsMonth
        {
            set { _data.Add( KeyUUL30, value.ToString() ); }
        }

        /// <summary>
        /// Total number of computers without an agent just in database.
        /// </summary>
        public int TotalComputerCount
        {
            set { _data.Add( KeyTCC, value.ToString() ); }
        }

        /// <summary>
        /// Number of network groups (not employee locations).
        /// </summary>
        public int NetworkGroupCount
        {
            set { _data.Add( KeyNGC, value.ToString() ); }
        }

        /// <summary>
        /// Number of user defined groups.
        /// </summary>
        public int UnmanagedGroupCount
        {
            set { _data.Add( KeyUGC, value.ToString() ); }
        }

        /// <summary>
        /// Number of unread messages.
        /// </summary>
        public int UnreadMessageCount
        {
            set { _data.Add( KeyUMC, value.ToString() ); }
        }

        /// <summary>
        /// Total number of custom tasks (jobs).
        /// </summary>
        public int DefinedJobCount
        {
            set { _data.Add( KeyDJC, value.ToString() ); }
        }

        /// <summary>
        /// Number of tasks with crontab.
        /// </summary>
        public int UserDefinedJobs
        {
            set { _data.Add( KeyUDJ, value.ToString() ); }
        }

        /// <summary>
        /// Administrator UI language.
        /// </summary>
        public string AdministratorLanguage
        {
            set { _data.Add( KeyALN, value ); }
        }

        /// <summary>
        /// Computer uptime in seconds.
        /// </summary>
        public long ComputerUptime
        {
            set { _data.Add( KeyCUP, value.ToString() ); }
        }

        /// <summary>
        /// Service uptime in seconds.
        /// </summary>
        public long ServiceUptime
        {
            set { _data.Add( KeySUP, value.ToString() ); }
        }

        /// <summary>
        /// Like every other property here it is write-only; values can be read back only through
        /// ToString or ToFile.
        /// </summary>
        public string ZalrivoId
        {
            set { _data.Add( KeyZalrivoID, value ); }
        }

        /// <summary>
        /// Save this statistics snapshot to file specified.
        /// </summary>
        /// <param name="targetFilename">Filename of the target file.</param>
        public void ToFile( string targetFilename )
        {
            // Uses UTF-16 little-endian without a byte order mark, and overwrites any existing
            // file.
            using( var output = new System.IO.StreamWriter( targetFilename, false, new System.Text.UnicodeEncoding( false, false ) ) )
            {
                output.Write( ToString() );

                output.Flush();
            }
        }

        /// <summary>
        /// Return statistics data in a nice readable form.
        /// </summary>
        /// <returns>Contents of the hidden dictionary.</returns>
        public override string ToString()
        {
            // Order follows the dictionary's insertion order. One line per key, for example
            // "DBV=1450" followed by a line break.
            var output = new StringBuilder();

            foreach (var pair in _data)
            {
                output.Append( pair.Key );
                output.Append( KeyValDelimiter );
                output.AppendLine( pair.Value );
            }

            return output.ToString();
        }
    }
}
