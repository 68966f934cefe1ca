/*
 * Keeps the latest mirror information from the shared Zalrivo connection point available for
 * binding. The constructor attaches the update handler and asks the connection point to start the
 * admin mirror-info subscription. Disposing detaches the handler and asks the connection point to
 * stop that subscription, so each instance must be disposed to release its handler.
 */
using System;
using Velraren.Net.Console.Controls;
using Velraren.Net.Console.Infrastructure.Common;
using Velraren.Net.Console.ZalrivoServiceConnectionPoint;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{

    /// <summary>
    /// Viewmodel for displaying mirror info
    /// </summary>
    public class MirrorViewModel : ViewModelBase
    {
        #region Members

        private MirrorInfo _mirrorInfo;

        public MirrorInfo MirrorInfo
        {
            get
            {
                return _mirrorInfo;
            }
            set
            {
                _mirrorInfo = value;
                // Notifies bindings so any view showing mirror details refreshes on each update.
                RaisePropertyChanged("MirrorInfo");
            }
        }

        #endregion
        #region Constructors


        public MirrorViewModel()
        {
            ZalrivoApplication.ZalrivoConnectionPoint.MirrorInfoUpdateReceived += OnMirrorInfoUpdateReceived;
            ZalrivoApplication.ZalrivoConnectionPoint.AdminSubscribeMirrorInfoAsync(true);
        }

        private void OnMirrorInfoUpdateReceived(object sender, MirrorInfoUpdateReceivedEventArgs e)
        {
            // An error does not end handling: the error window is shown, and any info carried by
            // the same update is still applied below.
            if (e.Error != null)
            {
                ErrorWindow errorWindow = new ErrorWindow(e.Error);
                errorWindow.Show();
            }
            if (e.info != null)
            {
                MirrorInfo = e.info;                          
            }
        }
        #endregion

        #region ViewModelBase Members

        /// <summary>
        /// Invoked when this object is being removed from the application
        /// and will be subject to garbage collection.
        /// </summary>
        /// <param name="disposing">true if being called by Dispose()</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching the handler stops later updates from reaching this instance. The false
                // argument asks the connection point to end the subscription started in the
                // constructor.
                ZalrivoApplication.ZalrivoConnectionPoint.MirrorInfoUpdateReceived -= OnMirrorInfoUpdateReceived;
                ZalrivoApplication.ZalrivoConnectionPoint.AdminSubscribeMirrorInfoAsync(false);
            }
            base.Dispose(disposing);
        }

        #endregion
    }

}
