/*
 * Resets the password of the "admin" account held in the Zalrivo database. SetNewPassword opens
 * the database through InitDatabase, which reads its settings with FindConnectionString, and then
 * checks the password against the rules stored in the configuration database. If the password
 * passes, the named service is stopped if it exists, the new hash is written, the service is
 * restarted when Stop returned true, and the database is closed. Each failure is logged and
 * surfaces as an ApplicationException with no message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;

using System.IO;

using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Management.Iface;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Strings;
using System.Globalization;
using System.Threading;
using IniStream = Velraren.Zalrivo.Util.IniStream;

namespace Velraren.Zalrivo.Service
{
    public class PasswordResetUtility
    {
        #region Attributes

        protected static log4net.ILog _log = log4net.LogManager.GetLogger(typeof(PasswordResetUtility));
        protected const string SERVICE_NAME = "velraren! Administration Console";

        #endregion Attributes

        #region Properties

        private const string ADMIN_USERNAME = "admin";

        #endregion Properties

        #region Methods
        /// <summary>
        /// Validation runs before the service is touched, so a rejected password leaves the service
        /// running. If stopping fails, the error is logged and the update still proceeds.
        /// </summary>
        public void SetNewPassword(string password)
        {
            // If InitDatabase throws, the outer try is never entered, so there is nothing to
            // close.
            IZalrivoDatabase db = InitDatabase() as IZalrivoDatabase;

            try
            {
                bool validationResult = Validate(password, db.ConfigurationDatabase);
                if (!validationResult)
                {
                    _log.Error("Invalid password");
                    throw new ApplicationException();
                }

                IServiceController serviceController = null;
                // This stays false unless Stop is reached and returns true. It alone decides
                // whether the finally block below calls Start.
                bool isStarted = false;

                try
                {
                    serviceController = new ServiceController(SERVICE_NAME);

                    if (serviceController.ServiceExists)
                    {
                        isStarted = serviceController.Stop();
                    }                    
                }
                catch (Exception)
                {
                    _log.ErrorFormat("Unable to stop {0} service", SERVICE_NAME);
                }

                // UpdatePassword
                IUsersDatabase users = db.UsersDatabase;
                try
                {
                    UpdatePassword(users, password);
                }
                finally
                {
                    // A stopped service is started again even when the update fails.
                    try
                    {
                        if (isStarted)
                        {
                            serviceController.Start();
                        }
                    }
                    catch (Exception)
                    {
                        _log.ErrorFormat("Unable to start {0} service", SERVICE_NAME);
                    }
                }
            }
            finally
            {
                if (db != null)
                {
                    db.Close(); // closing is done on alias (IZalrivoDatabase)
                }
            }
        }

        /// <summary>
        /// Any failure, whether in reading settings, building the database or connecting, is logged
        /// and replaced by an ApplicationException, so the original exception is not passed on.
        /// </summary>
        private IZalrivoDatabase InitDatabase()
        {
            try
            {
                IniStreamData settings = FindConnectionString();
                // The factory hands back a factory method, which is invoked at once. The new
                // database is then connected with the connection string from the same settings.
                IZalrivoDatabase db = new ZalrivoDatabaseFactory(settings).CreateZalrivoDatabaseFactoryMethod()();
                db.Connect(settings.ConnectionString);

                return db;
            }
            catch (Exception)
            {
                _log.Error("Unable to connect to the target database.");
                throw new ApplicationException();
            }

        }

        /// <summary>
        /// The stored value is Md5Helper's hash of the password placed between a fixed prefix and a
        /// fixed suffix. For example, "abc" is hashed as prefix + "abc" + suffix, so the same two
        /// strings must be used wherever this hash is checked.
        /// </summary>
        private void UpdatePassword(IUsersDatabase usersDatabase, string password)
        {
            try
            {
                StringBuilder passwordBuilder = new StringBuilder();

                // Add start security token
                passwordBuilder.Append("(*$!#*%velraren! ZalriVo");
                passwordBuilder.Append(password);
                passwordBuilder.Append("velraren! ZALRIVO $%#@");

                string passwordResult = Md5Helper.GetHashString(passwordBuilder.ToString());

                User admin = usersDatabase.GetUser(ADMIN_USERNAME);

                // The InvalidOperationException thrown here is caught by the handler below and
                // turned into an ApplicationException, like any other failure in this method.
                if (admin == null)
                {
                    _log.Error("Administrator user account hasn't been found.");
                    throw new InvalidOperationException("Administrator user account hasn't been found.");
                }

                admin.StartTrackingAll();

                admin.PasswordHash = passwordResult;
                usersDatabase.UpdateUser(admin);

                _log.Info("Password successfully updated");
            }
            catch (Exception)
            {
                _log.Error("Unable to update password of the administrator account.");
                throw new ApplicationException();
            }

        }

        /// <summary>
        /// A null password returns false without reading the configuration. Otherwise the
        /// PasswordsConfiguration items and a ResourceManager over Strings are passed to
        /// PasswordChecker, and any non-empty error list makes the result false.
        /// </summary>
        private static bool Validate(string password, IConfigurationDatabase configurationDatabase)
        {
            try
            {
                if (password == null)
                    return false;

                PasswordsConfiguration configuration = configurationDatabase.LoadConfiguration<PasswordsConfiguration>();

                Dictionary<string, string> newConfigurationValueDict = configuration.Items();

                // Use invariant culture to check words
                CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
                // The checker runs under the invariant culture, and the previous culture is put
                // back on both the false and true return paths.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                var passwordChecker = new PasswordChecker(newConfigurationValueDict, new ResourceManager(typeof(Strings)));
                string[] errors = passwordChecker.GetErrors(password);

                if (errors.Length > 0)
                {
                    // Each error is logged on its own line, and the caller sees only the general
                    // "Invalid password" failure.
                    foreach (string error in errors)
                        _log.Error(error);

                    Thread.CurrentThread.CurrentCulture = oldCulture;
                    return false;
                }

                Thread.CurrentThread.CurrentCulture = oldCulture;

                return true;
            }
            catch (Exception)
            {
                _log.Error("Unable to validate password");
                throw new ApplicationException();
            }
        }

        /// <summary>
        /// The INI stream is built from the executing assembly. Its parsed data supplies both the
        /// factory settings and the ConnectionString used in InitDatabase.
        /// </summary>
        private static IniStreamData FindConnectionString()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var iniFile = new IniStream(assembly);

            return new IniStreamParser().Parse(iniFile.Data);
        }

        #endregion Methods
    }
}
