/*
 * Installs a licence file by recording its bytes in the configuration database with a UTC
 * timestamp and then writing them as text to the configured licence file location, after moving
 * any existing file there to a ".bak" backup. InsertLocalLicenceFile reads a file from disk and
 * passes its bytes to UploadLicenceFile, reporting failures through the system message manager
 * instead of throwing. RequestDemoLicence has a native function in sbcutil.dll write a demo
 * licence for an edition's product code into a temporary file, then installs that file through
 * InsertLocalLicenceFile.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel.Channels;
using Velraren.Zalrivo.Model;
using log4net;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Zalrivo.Service.Core.LicenceUtil {
    public class LicenceInstaller {
        private static readonly ILog _log = LogManager.GetLogger( MethodInfo.GetCurrentMethod( ).DeclaringType );
        /// <summary>
        /// Both constants are passed as the second and third arguments of every SendMessage call in
        /// this class.
        /// </summary>
        private const string LicMgrRes = "@L0905";
        private const string LicInsertProblemSubject = "@L0948";
        private readonly ZalrivoServerConfiguration _configuration;
        private readonly Service.Database.IZalrivoDatabase _database;
        private readonly ISystemMessageManager _systemMessageManager;

        /// <summary>
        /// RequestDemoLicence treats a return of zero as success and passes any other value on as
        /// an error code.
        /// </summary>
        [DllImport( "sbcutil.dll", EntryPoint = "zalrivoRequestDemoLicenseFile", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall )]
        public static extern uint RequestDemoLicenseFile( [MarshalAs( UnmanagedType.LPTStr ), In] string pszExecutables,
                                                          [MarshalAs( UnmanagedType.LPTStr ), In]string pszData );

        /// <summary>
        /// Only the configuration is checked, so a null database or message manager fails with a
        /// NullReferenceException only when it is first used.
        /// </summary>
        public LicenceInstaller( ZalrivoServerConfiguration configuration, Database.IZalrivoDatabase database, ISystemMessageManager systemMessageManager ) {
            if( configuration == null ) {
                throw new ArgumentNullException( "configuration" );
            }
            _configuration = configuration;
            _database = database;
            _systemMessageManager = systemMessageManager;
        }

        public void UploadLicenceFile( byte[] licenceFile ) {
            // Empty arrays are rejected with the same ArgumentNullException as null ones.
            if( licenceFile == null || licenceFile.Length == 0 ) {
                throw new ArgumentNullException( "licenceFile", "No content for the licence file." );
            }

            if( string.IsNullOrEmpty( _configuration.LicenceFileLocation ) ) {
                _log.Error( "Licence file location not set" );
            }

            // For example, "lic.dat" is moved to "lic.dat.bak". Any older backup is deleted first
            // because File.Move throws if the destination already exists.
            if( File.Exists( _configuration.LicenceFileLocation ) ) {
                _log.WarnFormat( "Overwriting existing licence file. ({0}:{1})", Environment.MachineName, _configuration.LicenceFileLocation );
                string backupLocation = _configuration.LicenceFileLocation + ".bak";
                if( File.Exists( backupLocation ) ) {
                    File.Delete( backupLocation );
                }
                File.Move( _configuration.LicenceFileLocation, backupLocation );
            }

            DateTime insertTime = DateTime.UtcNow;
            // A false result is only logged, because reusing a licence file is a valid operation,
            // and the file is still written.
            if( !_database.ConfigurationDatabase.SaveUpdateLicenceInfo( insertTime, licenceFile ) ) {
                _log.Info( "This license file has already been used before (valid operation)." );
            }

            // The StreamWriter creates or overwrites the file. The bytes are decoded as UTF-8 and
            // written back out with the writer's default UTF-8 encoding.
            using( StreamWriter sw = new StreamWriter( _configuration.LicenceFileLocation ) ) {
                UTF8Encoding enc = new UTF8Encoding();
                string str = enc.GetString( licenceFile );
                sw.Write( str );
                sw.Flush();
            }
        }

        /// <summary>
        /// A null or empty path returns without any message.
        /// </summary>
        public void InsertLocalLicenceFile( string source ) {
            if( string.IsNullOrEmpty( source ) ) {
                return;
            }

            if( !File.Exists( source ) ) {
                _systemMessageManager.SendMessage(
                    false,
                    LicMgrRes,
                    LicInsertProblemSubject,
                    "@L0978",
                    SystemMessageLevel.Error,
                    DateTime.UtcNow
                    );
            }

            // An exception from reading the file or from UploadLicenceFile is logged and reported
            // as a message, never rethrown. For example, an empty file gives ReadBytes(0), which
            // returns an empty array, so UploadLicenceFile throws and that exception is caught
            // here.
            try {
                byte[] content;
                using( FileStream fs = new FileStream( source, FileMode.Open ) ) {
                    using( BinaryReader br = new BinaryReader( fs ) ) {
                        content = br.ReadBytes( (int)fs.Length );
                    }
                }

                UploadLicenceFile( content );
            } catch( Exception ex ) {
                _log.Error( "Unexpected error while loading new license file.", ex );

                _systemMessageManager.SendMessage(
                    false,
                    LicMgrRes,
                    LicInsertProblemSubject,
                    "@L1138",
                    SystemMessageLevel.Error,
                    DateTime.UtcNow
                    );
            }
        }

        public bool RequestDemoLicence( ProductEdition edition ) {
            // GetTempFileName creates an empty file and returns its path, which the native call
            // then writes into.
            var tempLicenceFile = System.IO.Path.GetTempFileName( );
            var args = edition.ProductCode;
            uint zalrivoResult = RequestDemoLicenseFile( args, tempLicenceFile );
            // On a nonzero result, the code is included in the message and the log, and nothing is
            // installed.
            if( zalrivoResult != 0 ) {
                _systemMessageManager.SendMessage( LicMgrRes, "@L1290", "@L1291", SystemMessageLevel.Error, DateTime.UtcNow, DateTime.UtcNow, zalrivoResult );
                _log.WarnFormat( "RequestDemoLicenseFile returned {0}. ", zalrivoResult );
                return false;
            }
            // The method returns true whenever the native call succeeds, even if installing the
            // file fails, because InsertLocalLicenceFile reports its errors as messages and does
            // not throw.
            InsertLocalLicenceFile( tempLicenceFile );
            return true;
        }

    }
}
