/*
 * Stores two custom logo images, one for dark and one for light backgrounds, as files at fixed
 * paths, and reads them back as byte arrays. Save writes whichever images were supplied. Then,
 * inside one configuration-database transaction, it points the existing custom-logo property at a
 * reports URL that carries a fresh lastmodified value, and commits. After that it queues a
 * background push of the property to every engine the locator returns. The two getters read only
 * the files and never touch the database, so they return null for an image that has never been
 * written.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;
using Velraren.Zalrivo.Service.Database;
using Velraren.Zalrivo.Service.Iface;
using Velraren.Zalrivo.Util;
using log4net;
using System.IO;
using Path = System.IO.Path;

namespace Velraren.Zalrivo.Service.Core
{
    public class FileCustomLogoPersistor : ICustomLogoPersistor
    {
        protected static ILog _log = LogManager.GetLogger(typeof(FileCustomLogoPersistor));

        private readonly string _darkBackgroundImagePath;
        private readonly string _lightBackgroundLogoPath;
        private readonly IConfigurationDatabase _configurationDatabase;
        private readonly ZalrivoServerConfiguration _zalrivoServerConfiguration;
        /// <summary>
        /// Used only in NotifyConnectedClients, which runs on a pool thread after the transaction
        /// has committed.
        /// </summary>
        private readonly IEngineLocator _connectedEngineLocator;
        private readonly CommonConfiguration _commonConfiguration;

        public string DarkBackgroundImagePath
        {
            get { return _darkBackgroundImagePath; }
        }

        public string LightBackgroundImagePath
        {
            get { return _lightBackgroundLogoPath; }
        }

        /// <summary>
        /// A null or empty path throws ArgumentNullException, and so does a null database, server
        /// configuration or common configuration.
        /// </summary>
        public FileCustomLogoPersistor(string darkBackgroundImagePath, string lightBackgroundLogoPath,
            IConfigurationDatabase configurationDatabase, ZalrivoServerConfiguration zalrivoServerConfiguration,
            IEngineLocator connectedEngineLocator, CommonConfiguration commonConfiguration)
        {
            if (string.IsNullOrEmpty(lightBackgroundLogoPath)) throw new ArgumentNullException("lightBackgroundLogoPath");
            if (string.IsNullOrEmpty(darkBackgroundImagePath))
                throw new ArgumentNullException("darkBackgroundImagePath");
            if (configurationDatabase == null) throw new ArgumentNullException("configurationDatabase");
            if (zalrivoServerConfiguration == null) throw new ArgumentNullException("zalrivoServerConfiguration");
            if (commonConfiguration == null) throw new ArgumentNullException("commonConfiguration");

            _darkBackgroundImagePath = darkBackgroundImagePath;
            _lightBackgroundLogoPath = lightBackgroundLogoPath;
            _configurationDatabase = configurationDatabase;
            _zalrivoServerConfiguration = zalrivoServerConfiguration;
            _connectedEngineLocator = connectedEngineLocator;
            _commonConfiguration = commonConfiguration;
        }

        public void Save(byte[] darkBackgroundImageContent, byte[] lightBackgroundImageContent)
        {
            _log.DebugFormat("Saving custom logo file. Dark background image: {0} Light background image: {1}", DarkBackgroundImagePath, LightBackgroundImagePath);

            // The property lookup, the save and the commit all share this transaction. Commit runs
            // only after both files are written and the property is saved, so an exception at any
            // earlier step skips the commit. Image files that were already written stay on disk.
            using (var transaction  = _configurationDatabase.OpenTransaction())
            {
                // The property is loaded before any file is touched, so a missing property aborts
                // Save with nothing written.
                var customLogoProperty =  _configurationDatabase.LoadProperty("avastcfg://velraren5/Common/CustomLogo", null, null, null, transaction);
                if (customLogoProperty == null) throw new InvalidOperationException("Property avastcfg://velraren5/Common/CustomLogo does not exist");

                try
                {
                    // Null or zero-length content leaves the existing file untouched, which lets a
                    // caller replace just one of the two images.
                    if (darkBackgroundImageContent != null && darkBackgroundImageContent.Length > 0)
                    {
                        SaveToFile(darkBackgroundImageContent, DarkBackgroundImagePath);
                    }
                    else
                    {
                        _log.Debug("No dark background image content provided.");
                    }

                    if (lightBackgroundImageContent != null && lightBackgroundImageContent.Length > 0)
                    {
                        SaveToFile(lightBackgroundImageContent, LightBackgroundImagePath);
                    }
                    else
                    {
                        _log.Debug("No light background image content provided.");
                    }
                }
                catch (IOException e)
                {
                    // IO errors are logged and rethrown unchanged, so the commit never happens.
                    // Other exception types pass through this block without being logged here.
                    _log.Error("Error during saving logo to the file system", e);
                    throw;
                }

                // The property value is built from the reports base URI, with customlogo.bin
                // joined onto its path through Path.Combine.
                var urlBuilder = new UriBuilder(ServiceUriHelper.ZalrivoReportsUri(_zalrivoServerConfiguration, _commonConfiguration));
                urlBuilder.Path = Path.Combine(urlBuilder.Path, "customlogo.bin");
                // Parsing an empty string gives an empty, writable collection. Its ToString
                // URL-encodes the pairs, producing the query string lastmodified followed by the
                // timestamp value.
                NameValueCollection queryMap = HttpUtility.ParseQueryString(string.Empty);
                // The file time of the current UTC moment changes on every call, so the stored URL
                // differs after each save even though the file name stays the same.
                queryMap["lastmodified"] = DateTime.UtcNow.ToFileTime().ToString();
                urlBuilder.Query = queryMap.ToString();

                customLogoProperty.PropertyValue = urlBuilder.ToString();
                _configurationDatabase.SaveProperties(new[] { customLogoProperty }, transaction);
                _configurationDatabase.InvalidateGlobalPropertiesCache();
                transaction.Commit();

                // Notification is queued after Commit, so Save returns without waiting for the
                // engines, and a failed notification cannot undo the saved logo.
                ThreadPool.Instance.QueueUserWorkItem(action => { NotifyConnectedClients(customLogoProperty); });
            }
            _log.Debug("Logo saved successfully");
        }

        public byte[] GetLightBackgroundLogo()
        {
            return LoadFromFile(_lightBackgroundLogoPath);
        }

        public byte[] GetDarkBackgroundLogo()
        {
            return LoadFromFile(_darkBackgroundImagePath);
        }

        /// <summary>
        /// Returns null rather than an empty array when the file is missing. Otherwise it allocates
        /// a buffer the size of the file and fills it with a single Read call.
        /// </summary>
        private byte[] LoadFromFile(string imagePath)
        {
            if (!File.Exists(imagePath))
            {
                return null;
            }

            // FileShare.Read blocks a concurrent write while the file is being read.
            using (var fs = new FileStream(imagePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var result = new byte[fs.Length];
                fs.Read(result, 0, (int)fs.Length);
                return result;
            }
        }

        /// <summary>
        /// GetDirectoryName returns null for a root path, which is rejected here. A missing
        /// directory is created first. FileMode.Create truncates any existing file, and
        /// FileShare.None keeps other openers out until the write finishes.
        /// </summary>
        private void SaveToFile(byte[] imageContent, string imagePath)
        {
            string directoryPath = Path.GetDirectoryName(imagePath);
            if (directoryPath == null)
            {
                throw new InvalidOperationException("Unknown logo directory path");
            }

            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            using (var fs = new FileStream(imagePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                fs.Write(imageContent, 0, imageContent.Length);
            }
        }

        /// <summary>
        /// Sends the one saved property, wrapped in a new properties set with a fresh operation
        /// context, to each engine in turn. The engine sequence is counted for the log before it is
        /// iterated.
        /// </summary>
        private void NotifyConnectedClients(NativeProperty customLogoProperty)
        {
            var engines = _connectedEngineLocator.GetEngines();
            _log.DebugFormat("{0} clients will be notified about new custom logo.", engines.Count());

            foreach (var engine in engines)
            {
                engine.NotifyGlobalProperties(new ZalrivoOperationContext(), new VelrarenProperties(new[] { customLogoProperty }));
            }
        }
    }
}
