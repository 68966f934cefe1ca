/*
 * Gives each queued message its own numbered file under a per-store folder, and turns payloads
 * into those files and back. The constructor resumes numbering after the highest numeric file name
 * already in the folder. NextFileName then hands out names by incrementing the shared _counter, so
 * file names follow the order of saving. Every Save method claims a name, creates the file
 * exclusively and lets QueueDataStore write the bytes, returning the path or an empty string on
 * any error. The Load methods open an existing path read-only, let QueueDataStore parse it and let
 * any exception reach the caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Velraren.Net.Util;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Util;
using log4net;

namespace Velraren.Zalrivo.Service.Core.EngineAdapters
{
    internal class DataStoreFileWrapper
    {
        /// <summary>
        /// Logger named after the declaring type; only the Save methods write to it, and only on
        /// failure.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly string _storeFolder;

        /// <summary>
        /// Handles the byte-level format; this class only picks file names and opens the streams.
        /// </summary>
        private IQueueDataStore _queueDataStore = new QueueDataStore();
        // This number is only for preserving ordering of messages in queue.
        private int _counter;

        public DataStoreFileWrapper(string storeName)
        {
            // The folder is ProgramData, then messages, then storeName; Path.Combine adds the last
            // separator.
            _storeFolder = Path.Combine(ProductPaths.Instance.ProgramData + Path.DirectorySeparatorChar + "messages", storeName);
            _counter = 0;

            if (Directory.Exists(_storeFolder))
            {
                var files = Directory.GetFiles(_storeFolder);

                try
                {
                    // Only names that parse wholly as an integer count. For example, 00003.msg and
                    // 00007.msg give a maximum of 7, so _counter becomes 8 and the next file,
                    // after NextFileName pre-increments, is 00009.msg. Max throws
                    // InvalidOperationException when no name parses.
                    _counter = files.Where(f => { int i; return int.TryParse(Path.GetFileNameWithoutExtension(f), out i); }).Select(f => int.Parse(Path.GetFileNameWithoutExtension(f))).Max() + 1;
                }
                catch (InvalidOperationException)
                {
                    // empty queue - there are no files. So counter = count of files + 1 will work
                    _counter = files.Length + 1;
                }
            }
            else
            {
                // A new folder keeps _counter at 0, so the first file saved is 00001.msg.
                Directory.CreateDirectory(_storeFolder);
            }
        }


        /// <summary>
        /// Writes the proxy settings into a new message file and returns its path; if naming,
        /// creating or writing fails, it logs the exception and returns an empty string instead of
        /// rethrowing.
        /// </summary>
        public string SaveProxyData(string oemId, int type, string address, int port, string login, string password, int useNtlm)
        {
            string filePath;

            try
            {
                filePath = NextFileName;

                // CreateNew throws if the name already exists, and FileShare.None blocks other
                // opens while writing. A failed attempt has still used up its number, so the next
                // call tries the following one.
                using (var stream = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None))
                {
                    _queueDataStore.SaveProxyData(stream, oemId, type, address, port, login, password, useNtlm);
                }
            }
            catch (Exception ex)
            {
                _log.Error("Error while saving proxy data to file.", ex);
                return string.Empty;
            }

            return filePath;
        }

        protected string NextFileName
        {
            // Pre-increments before formatting, so every read of this property advances the
            // counter. The number is zero-padded to five digits, e.g. counter 12 gives 00012.msg;
            // values above 99999 simply get more digits.
            get { return string.Format("{0}\\{1:00000}.msg", _storeFolder, ++_counter); }
        }

        /// <summary>
        /// Same pattern as SaveProxyData for a single int; here the exception object is not passed
        /// to the log.
        /// </summary>
        public string SaveTaskFlags(int flags)
        {
            string filePath;

            try
            {
                filePath = NextFileName;

                using (var stream = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None))
                {
                    _queueDataStore.SaveTaskFlags(stream, flags);
                }
            }
            catch (Exception)
            {
                _log.Error("Error while saving task flags");
                return string.Empty;
            }

            return filePath;
        }

        /// <summary>
        /// Stores the license text in a new message file; returns the path, or an empty string on
        /// error.
        /// </summary>
        public string SaveLicenseData(string license)
        {
            string filePath;

            try
            {
                filePath = NextFileName;

                using (var stream = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None))
                {
                    _queueDataStore.SaveLicenseFile(stream, license);
                }
            }
            catch (Exception)
            {
                _log.Error("Error while saving license.");
                return string.Empty;
            }

            return filePath;
        }

        /// <summary>
        /// Saves task properties into a new message file.
        /// </summary>
        /// <param name="properties">Task properties.</param>
        /// <returns>Path to the created file, or an empty string on failure.</returns>
        public string SaveTaskData(VelrarenProperties properties)
        {
            string filePath;

            try
            {
                filePath = NextFileName;

                using (var stream = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None))
                {
                    _queueDataStore.SaveTaskData(stream, properties);
                }
            }
            catch (Exception)
            {
                _log.Error("Error while saving license.");
                return string.Empty;
            }

            return filePath;
        }

        /// <summary>
        /// Reads back a file written by SaveTaskFlags; a missing file or one shorter than four
        /// bytes throws to the caller, since nothing here catches.
        /// </summary>
        public int LoadFlags(string data)
        {
            int f = 0;

            using (var stream = new FileStream(data, FileMode.Open, FileAccess.Read))
            {
                _queueDataStore.LoadTaskFlags(stream, ref f);
            }

            return f;
        }

        /// <summary>
        /// Reads license file contents into a string.
        /// </summary>
        /// <param name="data">Path to license file.</param>
        /// <returns>A string with file content.</returns>
        public string LoadLicense(string data)
        {
            // Stays empty only until LoadLicenseFile assigns the decoded text.
            string license = string.Empty;

            using (var file2Stream = new FileStream(data, FileMode.Open, FileAccess.Read))
            {
                _queueDataStore.LoadLicenseFile(file2Stream, ref license);
            }

            return license;
        }

        /// <summary>
        /// Reads task properties from a message file.
        /// </summary>
        /// <param name="data">Path to message file.</param>
        /// <returns>Loaded task properties.</returns>
        public VelrarenProperties LoadTaskData(string data)
        {
            // LoadTaskData replaces this null with a newly built instance.
            VelrarenProperties properties = null;

            using (var fileStream = new FileStream(data, FileMode.Open, FileAccess.Read))
            {
                _queueDataStore.LoadTaskData(fileStream, ref properties);
            }

            return properties;
        }

        /// <summary>
        /// Loads proxy parameters from .msg file
        /// </summary>
        /// <param name="data">file name</param>
        /// <returns>Proxy data</returns>
        public ProxyData LoadProxyData(string data)
        {
            // The fields are passed by ref so QueueDataStore fills this instance directly, in the
            // order SaveProxyData wrote them.
            ProxyData pd = new ProxyData();

            using (var stream = new FileStream(data, FileMode.Open, FileAccess.Read))
            {
                _queueDataStore.LoadProxyData(stream, ref pd.OemId, ref pd.TypeInt, ref pd.Address, ref pd.Port, ref pd.Login, ref pd.Password, ref pd.UseNTLM);
            }

            return pd;
        }

    }

    /// <summary>
    /// Plain holder for the values read by LoadProxyData; TypeInt and UseNTLM keep the int form in
    /// which they were stored.
    /// </summary>
    internal class ProxyData
    {
        public string OemId;
        public int TypeInt;
        public string Address;
        public int Port;
        public string Login;
        public string Password;
        public int UseNTLM;
    }
}
