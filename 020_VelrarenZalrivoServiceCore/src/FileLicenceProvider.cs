using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Scheduler.Iface;

namespace Velraren.Zalrivo.Service.Core
{
    /// <summary>
    /// Licence provider that reads the licence file at the given path.
    /// </summary>
    /// <remarks>
    /// Licence files are issued signed. This build holds neither the issuer's verification key nor
    /// the layout of the signed document, so no file can be verified and none is accepted: the
    /// provider always reports the not-licensed state (not active, no features, no seats, and the
    /// edition EP that the database also gives when no edition is stored), and Validate refuses
    /// the file it read. The status tells a missing file
    /// (WaitingForTrial) from a file that was read but not accepted (Undefined).
    /// </remarks>
    public class FileLicenceProvider : ILicenceProvider
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private const string LicMgrRes = "@L0905";
        private const string LicInsertProblemSubject = "@L0948";
        private const string LicFileMissingText = "@L0978";
        private const string LicFileRefusedText = "@L1138";

        private readonly string _licenceFilePath;
        private readonly ISystemMessageManager _systemMessageManager;
        private readonly object _sync = new object();

        // The state read by the last Reload, always replaced together under _sync.
        private byte[] _rawBytes = new byte[0];
        private DateTime _licenceUpdateTime;
        private bool _fileMissing = true;
        private string _refusal;
        private Exception _readError;

        public FileLicenceProvider(string licenceFilePath, ISystemMessageManager systemMessageManager)
        {
            if (string.IsNullOrEmpty(licenceFilePath))
            {
                throw new ArgumentNullException("licenceFilePath");
            }

            if (systemMessageManager == null)
            {
                throw new ArgumentNullException("systemMessageManager");
            }

            _licenceFilePath = licenceFilePath;
            _systemMessageManager = systemMessageManager;
            Reload();
        }

        /// <summary>
        /// Reads the licence file again. A missing or unreadable file leaves no content.
        /// </summary>
        public void Reload()
        {
            var rawBytes = new byte[0];
            var fileMissing = false;
            Exception readError = null;
            string refusal;

            try
            {
                if (!File.Exists(_licenceFilePath))
                {
                    fileMissing = true;
                    refusal = "There is no licence file at " + _licenceFilePath + ".";
                }
                else
                {
                    rawBytes = File.ReadAllBytes(_licenceFilePath);
                    refusal = CheckLicence(rawBytes);
                }
            }
            catch (IOException ex)
            {
                readError = ex;
                refusal = "The licence file " + _licenceFilePath + " cannot be read.";
            }
            catch (UnauthorizedAccessException ex)
            {
                readError = ex;
                refusal = "The licence file " + _licenceFilePath + " cannot be read.";
            }

            lock (_sync)
            {
                _rawBytes = rawBytes;
                _fileMissing = fileMissing;
                _refusal = refusal;
                _readError = readError;
                _licenceUpdateTime = DateTime.UtcNow;
            }

            _log.WarnFormat("Licence file not accepted: {0}", refusal);
        }

        /// <summary>
        /// Refuses the licence read last: reports it as a system message and throws
        /// LicenseValidationException with the reason.
        /// </summary>
        public void Validate()
        {
            string refusal;
            bool fileMissing;
            Exception readError;
            lock (_sync)
            {
                refusal = _refusal;
                fileMissing = _fileMissing;
                readError = _readError;
            }

            try
            {
                _systemMessageManager.SendMessage(
                    true,
                    LicMgrRes,
                    LicInsertProblemSubject,
                    fileMissing ? LicFileMissingText : LicFileRefusedText,
                    SystemMessageLevel.Error,
                    DateTime.UtcNow);
            }
            catch (Exception ex)
            {
                // The refusal below must reach the caller even when the message cannot be stored.
                _log.Error("Unable to report the refused licence file as a system message.", ex);
            }

            throw new LicenseValidationException(refusal, readError);
        }

        public string LicenceFilePath
        {
            get { return _licenceFilePath; }
        }

        // The details below come only from an accepted licence, so none is known.
        public string LicenceIssuedBy
        {
            get { return null; }
        }

        public string CustomerName
        {
            get { return null; }
        }

        public string CustomerCompany
        {
            get { return null; }
        }

        public string CustomerNumber
        {
            get { return null; }
        }

        public IEnumerable<ProductFeature> Features
        {
            get { return new ProductFeature[0]; }
        }

        public DateTime LicenceUpdateTime
        {
            get { lock (_sync) { return _licenceUpdateTime; } }
        }

        /// <summary>
        /// The file as UTF-8 text, the encoding LicenceInstaller writes it in.
        /// </summary>
        public string Raw
        {
            get { return Encoding.UTF8.GetString(RawBytes); }
        }

        public byte[] RawBytes
        {
            get { lock (_sync) { return _rawBytes; } }
        }

        public ProductEdition Edition
        {
            get { return ProductEdition.EP; }
        }

        public SubscriptionStatus SubscriptionStatus
        {
            get { lock (_sync) { return _fileMissing ? SubscriptionStatus.WaitingForTrial : SubscriptionStatus.Undefined; } }
        }

        public int TotalFeatureCount
        {
            get { return 0; }
        }

        public int TotalInstanceCount
        {
            get { return 0; }
        }

        public bool IsActive
        {
            get { return false; }
        }

        public int ActiveLicenseType
        {
            get { return 0; }
        }

        public LicenseInfo GetLicenseInfo()
        {
            return new LicenseInfo
            {
                LicenceIssuedBy = LicenceIssuedBy,
                CustomerName = CustomerName,
                CustomerCompany = CustomerCompany,
                CustomerNumber = CustomerNumber,
                Features = Features,
                LicenceUpdateTime = LicenceUpdateTime,
                SubscriptionStatus = SubscriptionStatus,
            };
        }

        /// <summary>
        /// Gives why the content is not accepted: an empty file, or any other content, whose
        /// signature cannot be verified here.
        /// </summary>
        private static string CheckLicence(byte[] rawBytes)
        {
            if (rawBytes.Length == 0)
            {
                return "The licence file is empty.";
            }

            return "The licence file's signature cannot be verified.";
        }
    }
}
