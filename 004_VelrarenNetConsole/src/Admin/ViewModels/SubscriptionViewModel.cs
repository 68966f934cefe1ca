/*
 * Shows the current license and lets an admin upload a license file or request a trial, all
 * through asynchronous calls on the shared Zalrivo connection point. Each call follows the same
 * pattern: attach a completion handler, start the async request, and let the handler detach itself
 * so it runs once per request. A successful response replaces CurrentLicense, which also refreshes
 * the derived RemainingDaysToExpire. A successful upload instead starts a fresh license query.
 * ProcessingLicenseRequest is set while a trial request or upload is in flight and cleared on both
 * success and error paths.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{
    public class SubscriptionViewModel : ViewModelBase
    {
        #region Members

        private ICommand _insertLicenseFileCommand;
        private ICommand _requestTrialCommand;
        private LicenseInfo _currentLicense;
        private bool _processingLicenseRequest;

        public ICommand InsertLicenseFileCommand
        {
            get
            {
                // The command is created on first access and reused afterwards, so bindings always
                // see the same instance.
                if (_insertLicenseFileCommand == null)
                    _insertLicenseFileCommand = new DelegateCommand<Object>(execute => OpenLicenseFile());
                return _insertLicenseFileCommand;
            }
        }

        public ICommand RequestTrialCommand
        {
            get
            {
                if (_requestTrialCommand == null)
                    _requestTrialCommand = new DelegateCommand<Object>(exe => RequestTrial());
                return _requestTrialCommand;
            }
        }

        public LicenseInfo CurrentLicense
        {
            get { return _currentLicense; }
            set
            {
                _currentLicense = value;
                RaisePropertyChanged("CurrentLicense");
                // RemainingDaysToExpire is computed from CurrentLicense, so its change is
                // announced here too.
                RaisePropertyChanged("RemainingDaysToExpire");
            }
        }

        public int RemainingDaysToExpire
        {
            get
            {
                if (CurrentLicense == null)
                    return 0;

                // Min would throw on an empty sequence, which is why the zero-count check comes
                // first. The earliest UpdateValidThru among all features decides the result: with
                // features valid through 10 and 30 days from today, the result is 10. A date
                // already passed gives a negative number.
                return CurrentLicense.Features.Count() == 0
                           ? 0
                           : CurrentLicense.Features.Min(x => x.UpdateValidThru).Subtract(DateTime.Today).Days;
                
            }
        }

        public bool ProcessingLicenseRequest
        {
            get { return _processingLicenseRequest; }
            set
            {
                _processingLicenseRequest = value;
                RaisePropertyChanged("ProcessingLicenseRequest");
            }
        }

        #endregion

        #region Constructors
        public SubscriptionViewModel()
        {
            // The fetch starts on construction, and the result arrives later through
            // OnGetLicenseInfoCompleted.
            GetLicenseInfo();            
        }

        #endregion

        #region Private metods
        
        private void OnGetLicenseInfoCompleted(object sender, GetLicenseInfoCompletedEventArgs e)
        {
            // The handler detaches on the first completion. Because each GetLicenseInfo call
            // attaches it again, a later refresh does not produce duplicate handling.
            ZalrivoApplication.ZalrivoConnectionPoint.GetLicenseInfoCompleted -= OnGetLicenseInfoCompleted;
            if(e.Error != null)
            {
                ErrorWindow errorWindow = new ErrorWindow(e.Error);
                errorWindow.Show();
                // On error, CurrentLicense keeps its previous value.
                return;
            }
            CurrentLicense = e.Result;
            BusyIndicator.NotifyWorkDone();
        }
        
        private void RequestTrial()
        {
            // The flag is set before the request so bound views reflect the pending state until
            // the response handler clears it.
            ProcessingLicenseRequest = true;
            ZalrivoApplication.ZalrivoConnectionPoint.RequestLicenceResponseReceived += OnRequestLicenceResponseReceived;
            ZalrivoApplication.ZalrivoConnectionPoint.RequestLicenceAsync();
        }
        

        private void OnRequestLicenceResponseReceived(object sender, RequestLicenceResponseReceivedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.
                RequestLicenceResponseReceived -=OnRequestLicenceResponseReceived;
            if (e.Error != null)
            {
                // The flag is also cleared on the error path; otherwise the view would stay in the
                // processing state.
                ProcessingLicenseRequest = false;
                ErrorWindow errorWindow = new ErrorWindow(e.Error);
                errorWindow.Show();
                return;
            }
            CurrentLicense = e.licenseInfo;
            ProcessingLicenseRequest = false;
            BusyIndicator.NotifyWorkDone();   
        }

        private void OpenLicenseFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = "velraren! license files (.avastlic)|*.avastlic";
                        
            if (dlg.ShowDialog() == true)
            {
                ProcessingLicenseRequest = true;
                FileInfo fileInfo = dlg.File;
                // Files over 100000 bytes are refused before they are opened. The flag is reset
                // here because it was already set above.
                if (fileInfo.Length > 100000)
                {
                    ProcessingLicenseRequest = false;
                    MessageBox.Show("File is too big, sorry...");
                    return;
                }                
                Stream stream =  fileInfo.OpenRead();

                using(StreamReader reader = new StreamReader(stream))
                {
                    // The file is read as text and re-encoded as UTF-8. StreamReader detects a
                    // byte order mark and otherwise assumes UTF-8, so the service always receives
                    // UTF-8 bytes.
                    string result = reader.ReadToEnd();
                    System.Text.Encoding utf8Encoding = new System.Text.UTF8Encoding();
                    byte[] resultBytes = utf8Encoding.GetBytes(result);

                    // The handler is attached before the upload starts so its completion cannot be
                    // missed.
                    ZalrivoApplication.ZalrivoConnectionPoint.UploadLicenceCompleted += OnUploadLicenceCompleted;
                    ZalrivoApplication.ZalrivoConnectionPoint.UploadLicenceAsync(resultBytes);
                }
                stream.Close();
            }
        }

        private void GetLicenseInfo()
        {            
            // The busy state started here is ended by NotifyWorkDone on the success path of
            // OnGetLicenseInfoCompleted.
            BusyIndicator.NotifyWorkStarted();
            ZalrivoApplication.ZalrivoConnectionPoint.GetLicenseInfoCompleted += OnGetLicenseInfoCompleted;
            ZalrivoApplication.ZalrivoConnectionPoint.GetLicenseInfoAsync();
        }

        private void OnUploadLicenceCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            ZalrivoApplication.ZalrivoConnectionPoint.UploadLicenceCompleted -= OnUploadLicenceCompleted;
            if (e.Error != null)
            {
                ProcessingLicenseRequest = false;
                ErrorWindow errorWindow = new ErrorWindow("Unable to upload licence file.");
                errorWindow.Show();
                return;
            }
            // The upload completion carries no license, so a fresh query is issued, and its
            // handler sets CurrentLicense.
            GetLicenseInfo();
            ProcessingLicenseRequest = false;
        }

        #endregion
    }
}
