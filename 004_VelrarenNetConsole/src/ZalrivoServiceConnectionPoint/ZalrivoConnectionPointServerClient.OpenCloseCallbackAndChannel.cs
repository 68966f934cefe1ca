/*
 * Implements the asynchronous open and close of a duplex service proxy, along with the typed
 * channel and callback objects behind it. OpenAsync and CloseAsync build Begin, End and completion
 * delegates on first use and hand them to ClientBase.InvokeAsync. InvokeAsync runs the Begin step,
 * finishes with the End step, then posts the matching completion method, which raises
 * openCompleted or closeCompleted when one is set. Each OpenAsync call first runs
 * VerifyCallbackEvents through OnBeginOpen, which refuses to open when useGeneratedCallback is
 * false and any Received event field holds a handler. CreateChannel supplies the nested channel,
 * which turns each contract call into BeginInvoke or EndInvoke with an operation name and an
 * argument array, while the nested callback object packs each server notice into an object array
 * for its proxy.
 */
#pragma warning disable 1591

namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    using System;
    using System.Windows;
    using System.ComponentModel;
    using System.ServiceModel.Channels;
    using System.Collections.ObjectModel;
    using Velraren.Zalrivo.Model;
    using Velraren.Zalrivo.Management.Iface;
    using System.ServiceModel;
    using System.ServiceModel.Dispatcher;
    
    
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        
        /// <summary>
        /// Checks, before the channel opens, that event subscriptions and the callback source do
        /// not conflict. It returns silently when useGeneratedCallback is true. Otherwise it throws
        /// if any field of the Received events is non-null.
        /// </summary>
        private void VerifyCallbackEvents()
        {
            // With the generated callback in use, any combination of those fields is accepted,
            // including all null.
            if ((this.useGeneratedCallback != false))
            {
                // Leaving here lets OnBeginOpen go straight on to BeginOpen. The ten event fields
                // are not read at all on this path.
                return;
            }
            // The test only looks for non-null fields, so a single subscription among the ten
            // fields is enough to reject the open. Removing every subscription before opening
            // avoids the exception.
            if (((this.dashboardSystemStatusChangedReceived != null)
                        || ((this.vpsVersionsUpdateReceived != null)
                        || ((this.schedulerJobChangedReceived != null)
                        || ((this.generateReportResponseReceived != null)
                        || ((this.serverShutdownReceived != null)
                        || ((this.requestLicenceResponseReceived != null)
                        || ((this.catalogNodesChangedReceived != null)
                        || ((this.catalogNodeGroupChangedReceived != null)
                        || ((this.mirrorInfoUpdateReceived != null)
                        || (this.systemMessageSentReceived != null)))))))))))
            {
                // InvalidOperationException is thrown from inside the open sequence, so it stops
                // the open before BeginOpen is reached.
                throw new System.InvalidOperationException("Callback events cannot be used when the callback InstanceContext is specif" +
                        "ied. Please choose between specifying the callback InstanceContext or subscribi" +
                        "ng to the callback events.");
            }
        }
        
        #region Implementation of System.ServiceModel.ICommunicationObject
        /// <summary>
        /// Begin half of the asynchronous open. It matches ClientBase's BeginOperationDelegate so
        /// that InvokeAsync can drive it. inValues is ignored because opening takes no arguments.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The conflict check runs on every open attempt, before any communication starts.
            this.VerifyCallbackEvents();
            // The cast reaches BeginOpen through the ICommunicationObject interface on this proxy
            // rather than through a member of this class.
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// End half of the asynchronous open. It finishes the interface's EndOpen, so a failed open
        /// surfaces as an exception here.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result)
        {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            // Null stands for "no out values". The completion callback reads only Error, Cancelled
            // and UserState, never a results array.
            return null;
        }
        
        /// <summary>
        /// Completion callback that InvokeAsync posts after OnEndOpen returns or throws. state
        /// always carries the InvokeAsyncCompletedEventArgs built by ClientBase.
        /// </summary>
        private void OnOpenCompleted(object state)
        {
            // With openCompleted null, the outcome of the open is not reported through this path,
            // and that includes any error.
            if ((this.openCompleted != null))
            {
                // The cast depends on InvokeAsync always passing its own completion args as state.
                // Calling this method with any other state object would throw
                // InvalidCastException.
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // The results array is dropped because the open has no results. Only the error,
                // the cancel flag and the caller's userState reach the handler.
                this.openCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as OpenAsync(null), so a handler sees a null UserState.
        /// </summary>
        public void OpenAsync()
        {
            // Both calls made through this overload carry a null UserState, so an openCompleted
            // handler cannot tell two of them apart by state.
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Starts the open without blocking the calling thread. userState is handed back unchanged
        /// in the completion args so that a caller can tell overlapping calls apart.
        /// </summary>
        public void OpenAsync(object userState)
        {
            // The three delegates are created on first use and then reused for the life of the
            // proxy, so repeated opens allocate no new delegates.
            if ((this.onBeginOpenDelegate == null))
            {
                // InvokeAsync calls this delegate with the null inValues passed below, plus its
                // own AsyncCallback and state. That is why OnBeginOpen must accept an object array
                // it never reads.
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginOpen);
            }
            // InvokeAsync runs this delegate once the Begin result completes. An exception from
            // OnEndOpen is not thrown to the OpenAsync caller but becomes the Error of the
            // completion args.
            if ((this.onEndOpenDelegate == null))
            {
                // Wraps OnEndOpen. Its null return is the results array that InvokeAsync would
                // otherwise hand on.
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndOpen);
            }
            // Kept separate from the close delegates, so an open in flight and a close each reach
            // their own completion target.
            if ((this.onOpenCompletedDelegate == null))
            {
                // The SendOrPostCallback shape is what a post through a synchronization context
                // needs. OnOpenCompleted receives InvokeAsync's completion args as its object
                // state.
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            // Null inValues matches OnBeginOpen, which takes no arguments. ClientBase posts
            // onOpenCompletedDelegate through the synchronization context captured when this call
            // starts, so a call started on the UI thread completes on the UI thread.
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin half of the asynchronous close. It mirrors OnBeginOpen but runs no callback check,
        /// because closing never depends on how callbacks were set up.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The cast reaches BeginClose through the ICommunicationObject interface on this
            // proxy.
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// End half of the asynchronous close. A failed close is rethrown here and then carried to
        /// the completion callback as Error.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result)
        {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            // Null, as in OnEndOpen, because a close has no out values.
            return null;
        }
        
        /// <summary>
        /// Completion callback for CloseAsync. It has the same state contract as OnOpenCompleted.
        /// </summary>
        private void OnCloseCompleted(object state)
        {
            // With closeCompleted null, the outcome of the close is not reported through this path,
            // and that includes any error.
            if ((this.closeCompleted != null))
            {
                // Same cast as in OnOpenCompleted. state must be the args object that InvokeAsync
                // built, or this line throws InvalidCastException.
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // A failed close reaches the handler as Error rather than as a thrown exception.
                // The caller's userState from CloseAsync comes back as UserState.
                this.closeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as CloseAsync(null).
        /// </summary>
        public void CloseAsync()
        {
            // Handlers of closeCompleted see a null UserState for every close started through this
            // overload.
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Closes without blocking. The delegates are cached on first use, exactly as in OpenAsync.
        /// </summary>
        public void CloseAsync(object userState)
        {
            // These three fields are separate from the open delegates. A close started while an
            // open is pending still routes to OnBeginClose, OnEndClose and OnCloseCompleted.
            if ((this.onBeginCloseDelegate == null))
            {
                // Wraps OnBeginClose, which does not call VerifyCallbackEvents. A close is
                // therefore attempted even in a setup that would have blocked an open.
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null))
            {
                // Wraps OnEndClose. Its EndClose call is the point where a close failure turns
                // into the Error of the completion args.
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null))
            {
                // Points at OnCloseCompleted, which raises closeCompleted only while that field is
                // non-null.
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            // Completion is posted through the captured synchronization context, as it is for
            // OpenAsync.
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        #endregion
        
        /// <summary>
        /// Every service call on this proxy goes through the channel returned here. That channel
        /// names each operation by string, so those strings must match the contract's operation
        /// names exactly.
        /// </summary>
        protected override IZalrivoConnectionPointServer CreateChannel()
        {
            // Each call of this override builds a fresh channel object bound to this proxy. Its
            // BeginInvoke and EndInvoke calls then go through this client.
            return new ZalrivoConnectionPointServerClientChannel(this);
        }
        
        /// <summary>
        /// Receives the server's push notices and forwards each one to the proxy as an object
        /// array. No handling happens here beyond packing the arguments.
        /// </summary>
        private class ZalrivoConnectionPointServerClientCallback : IZalrivoConnectionPointServerCallback
        {
            /// <summary>
            /// Stays null until Initialize runs. Any notice that arrives before then throws
            /// NullReferenceException on the forwarding call.
            /// </summary>
            private ZalrivoConnectionPointServerClient proxy;

            /// <summary>
            /// Must be called with the owning proxy before the channel can deliver callbacks.
            /// Calling it again redirects all later notices to the new proxy.
            /// </summary>
            public void Initialize(ZalrivoConnectionPointServerClient proxy)
            {
                // The field is overwritten with no check. Passing null puts the object back into
                // its uninitialised state, so later notices fail on the forwarding call.
                this.proxy = proxy;
            }

            /// <summary>
            /// Runs when the server pushes a status change. This method neither copies nor inspects
            /// the collection; the same reference goes into the array.
            /// </summary>
            public void DashboardSystemStatusChanged(System.Collections.ObjectModel.ObservableCollection<SystemStatusDataItem> updatedStatus)
            {
                // Array slot 0 is the only argument, so the receiving method gets the collection
                // at index 0.
                object[] args = new object[] {
                        updatedStatus};
                // Forwarding happens on whatever thread delivered the notice. Nothing here
                // switches threads, so any thread marshalling is the receiving method's job.
                this.proxy.OnDashboardSystemStatusChangedReceived(args);
            }

            /// <summary>
            /// Server push for version changes. A null collection is packed and forwarded like any
            /// other value.
            /// </summary>
            public void VpsVersionsUpdate(System.Collections.ObjectModel.ObservableCollection<VpsVersionDataItem> updatedVersions)
            {
                // One element, the updated version list, at index 0.
                object[] args = new object[] {
                        updatedVersions};
                // An exception thrown by the receiving method is not caught here and leaves this
                // callback method.
                this.proxy.OnVpsVersionsUpdateReceived(args);
            }

            /// <summary>
            /// Two-argument notice. Both values go into one object array, so their static types are
            /// lost until the receiver casts them back.
            /// </summary>
            public void SchedulerJobChanged(Velraren.Zalrivo.Model.Job updatedJob, Velraren.Zalrivo.Model.JobChangeType changeType)
            {
                // Elements keep the callback's parameter order: index 0 is the job and index 1 is
                // the change type. Swapping them would hand a JobChangeType where a Job is
                // expected.
                object[] args = new object[] {
                        updatedJob,
                        changeType};
                // The receiver has to read index 0 and index 1 and cast each to its own type.
                // Changing the order here without changing the receiver breaks those casts.
                this.proxy.OnSchedulerJobChangedReceived(args);
            }

            /// <summary>
            /// Server push that carries a single report file object.
            /// </summary>
            public void GenerateReportResponse(Velraren.Zalrivo.Model.ReportFile reportFile)
            {
                // One element, the report file, at index 0.
                object[] args = new object[] {
                        reportFile};
                // Same forwarding pattern as the other notices: one array and one call, with no
                // return value to check.
                this.proxy.OnGenerateReportResponseReceived(args);
            }

            /// <summary>
            /// Server push announcing a shutdown, with the reason as its only argument.
            /// </summary>
            public void ServerShutdown(Velraren.Zalrivo.Model.ShutdownReason shutdownReason)
            {
                // One element, the reason the server gives for going away, at index 0.
                object[] args = new object[] {
                        shutdownReason};
                // The reason object is passed on unchanged. This method does not close or touch
                // the proxy's channel itself.
                this.proxy.OnServerShutdownReceived(args);
            }

            /// <summary>
            /// Server push that delivers licence information.
            /// </summary>
            public void RequestLicenceResponse(Velraren.Zalrivo.Model.LicenseInfo licenseInfo)
            {
                // One element, the licence info, at index 0.
                object[] args = new object[] {
                        licenseInfo};
                // Forwards the licence info in a one-element array, exactly as the other
                // single-argument notices do.
                this.proxy.OnRequestLicenceResponseReceived(args);
            }

            /// <summary>
            /// Node collection plus change kind. Their order in the array follows the callback's
            /// parameter list.
            /// </summary>
            public void CatalogNodesChanged(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> updatedNodes, Velraren.Zalrivo.Model.ComputerCatalogChange changeType)
            {
                // Index 0 is the node collection and index 1 is the change kind, in parameter
                // order.
                object[] args = new object[] {
                        updatedNodes,
                        changeType};
                // The receiver gets both values in a single array call, never as two separate
                // calls.
                this.proxy.OnCatalogNodesChangedReceived(args);
            }

            /// <summary>
            /// Like CatalogNodesChanged, but the first value is a single group rather than a
            /// collection of nodes.
            /// </summary>
            public void CatalogNodeGroupChanged(Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup, Velraren.Zalrivo.Model.ComputerCatalogChange changeType)
            {
                // Index 0 is the group and index 1 is the change kind, in parameter order.
                object[] args = new object[] {
                        updatedNodeGroup,
                        changeType};
                // Index 0 holds a NodeGroup here, not a collection. A receiver shared with
                // CatalogNodesChanged would have to tell the two apart.
                this.proxy.OnCatalogNodeGroupChangedReceived(args);
            }

            /// <summary>
            /// Server push for mirror info, with one argument.
            /// </summary>
            public void MirrorInfoUpdate(MirrorInfo info)
            {
                // One element, the mirror info, at index 0.
                object[] args = new object[] {
                        info};
                // One-element array forwarded to the mirror-info receiver.
                this.proxy.OnMirrorInfoUpdateReceived(args);
            }

            /// <summary>
            /// Server push that carries one system message.
            /// </summary>
            public void SystemMessageSent(Velraren.Zalrivo.Model.SystemMessage updatedMessage)
            {
                // One element, the message, at index 0.
                object[] args = new object[] {
                        updatedMessage};
                // Last of the ten forwarding methods. Each notice in this class has its own
                // receiving method on the proxy.
                this.proxy.OnSystemMessageSentReceived(args);
            }
        }
        
        /// <summary>
        /// Proxy channel that turns each typed contract method into a BeginInvoke/EndInvoke pair
        /// keyed by operation name. Each Begin array lists the inputs in contract order. Each End
        /// array has exactly one slot per out parameter.
        /// </summary>
        private class ZalrivoConnectionPointServerClientChannel : System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.ChannelBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer
        {
            /// <summary>
            /// The duplex client is passed to the base so that calls go through its channel and its
            /// callback setup.
            /// </summary>
            public ZalrivoConnectionPointServerClientChannel(System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer> client) : 
                    base(client)
            {
            }

            /// <summary>
            /// Only starts the call. The callback given here runs when the reply or a failure
            /// arrives, and asyncState comes back as the returned IAsyncResult's AsyncState.
            /// </summary>
            public System.IAsyncResult BeginRequestLicence(System.AsyncCallback callback, object asyncState)
            {
                // No inputs, so an empty array. The operation name string is what selects the
                // server operation.
                object[] _args = new object[0];
                // The returned IAsyncResult must be handed to the matching End method to collect
                // the outcome or the fault.
                System.IAsyncResult _result = base.BeginInvoke("RequestLicence", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns nothing, so completing the call is its only job. It still has to be called
            /// to collect the outcome and to observe a fault.
            /// </summary>
            public void EndRequestLicence(System.IAsyncResult result)
            {
                // Zero slots because RequestLicence has no out parameters. A fault from the server
                // is rethrown from EndInvoke.
                object[] _args = new object[0];
                base.EndInvoke("RequestLicence", _args, result);
            }

            /// <summary>
            /// Sends the licence file contents as one byte array argument. The array is not copied
            /// or checked before it goes into the argument slot.
            /// </summary>
            public System.IAsyncResult BeginUploadLicence(byte[] licenceFile, System.AsyncCallback callback, object asyncState)
            {
                // One slot for the single input. The byte array is passed as given, so null is
                // sent as null.
                object[] _args = new object[1];
                _args[0] = licenceFile;
                System.IAsyncResult _result = base.BeginInvoke("UploadLicence", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes UploadLicence with no result value. A rejected upload can surface only as
            /// an exception from EndInvoke.
            /// </summary>
            public void EndUploadLicence(System.IAsyncResult result)
            {
                // Zero slots because UploadLicence has no out parameters.
                object[] _args = new object[0];
                base.EndInvoke("UploadLicence", _args, result);
            }

            /// <summary>
            /// No inputs. The licence data is returned only through EndGetLicenseInfo.
            /// </summary>
            public System.IAsyncResult BeginGetLicenseInfo(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetLicenseInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Pairs with BeginGetLicenseInfo. The object EndInvoke returns is cast straight to
            /// LicenseInfo.
            /// </summary>
            public Velraren.Zalrivo.Model.LicenseInfo EndGetLicenseInfo(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                // A reference cast, so a null reply comes back as null instead of throwing.
                Velraren.Zalrivo.Model.LicenseInfo _result = ((Velraren.Zalrivo.Model.LicenseInfo)(base.EndInvoke("GetLicenseInfo", _args, result)));
                return _result;
            }

            /// <summary>
            /// Starts a request for the list of report files, which takes no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetReportFiles(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetReportFiles", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetReportFiles. The reply object is cast directly to the collection type,
            /// with no conversion.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ReportFile> EndGetReportFiles(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                // A null reply is returned as null. Callers must not assume an empty collection.
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ReportFile> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ReportFile>)(base.EndInvoke("GetReportFiles", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The same operation takes the subscribe flag for both directions. This call only
            /// sends the request; notices arrive through the callback object.
            /// </summary>
            public System.IAsyncResult BeginCatalogSubscribeNodeGroupChanged(bool subscribe, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The flag is boxed into slot 0. The same operation both subscribes and
                // unsubscribes, depending on its value.
                _args[0] = subscribe;
                System.IAsyncResult _result = base.BeginInvoke("CatalogSubscribeNodeGroupChanged", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the subscription request. A fault rethrown here means the subscription
            /// state requested by the flag may not be in effect.
            /// </summary>
            public void EndCatalogSubscribeNodeGroupChanged(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("CatalogSubscribeNodeGroupChanged", _args, result);
            }
            
            /// <summary>
            /// Starts the network group query, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetNetworkGroups(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetNetworkGroups", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a collection of plain strings. As with the other collection results, a null
            /// reply comes back as null.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<string> EndGetNetworkGroups(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("GetNetworkGroups", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends one boolean input.
            /// </summary>
            public System.IAsyncResult BeginCatalogGetNodes(bool onlyManaged, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // onlyManaged is boxed into slot 0. Both true and false are sent unchanged.
                _args[0] = onlyManaged;
                System.IAsyncResult _result = base.BeginInvoke("CatalogGetNodes", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes CatalogGetNodes. The node collection is cast from EndInvoke's return
            /// value.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> EndCatalogGetNodes(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node>)(base.EndInvoke("CatalogGetNodes", _args, result)));
                return _result;
            }

            /// <summary>
            /// Starts a query for every system message, with no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetAllSystemMessages(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAllSystemMessages", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Same result type as EndGetUnreadSystemMessages. The two are told apart only by the
            /// operation name string.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> EndGetAllSystemMessages(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage>)(base.EndInvoke("GetAllSystemMessages", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Unlike GetAllSystemMessages, this Ext variant takes a RemoteQuery and reports a
            /// query outcome through an out parameter on the End side.
            /// </summary>
            public System.IAsyncResult BeginGetAllSystemMessageExt(RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // remoteQuery goes in slot 0 as the only input.
                _args[0] = remoteQuery;
                System.IAsyncResult _result = base.BeginInvoke("GetAllSystemMessageExt", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the messages and also the query outcome through the out parameter. The out
            /// value is set only after EndInvoke succeeds, and a fault leaves the method by
            /// exception before it is assigned.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> EndGetAllSystemMessageExt(out RemoteQueryResult remoteQueryResult, System.IAsyncResult result)
            {
                // One slot because this operation has one out parameter. EndInvoke fills the slot,
                // so its size must equal the number of out parameters.
                object[] _args = new object[1];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage>)(base.EndInvoke("GetAllSystemMessageExt", _args, result)));
                // Read only after EndInvoke has filled the slot. A null value in slot 0 gives a
                // null remoteQueryResult.
                remoteQueryResult = ((RemoteQueryResult)(_args[0]));
                return _result;
            }
            
            /// <summary>
            /// Starts the unread-message query, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetUnreadSystemMessages(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetUnreadSystemMessages", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetUnreadSystemMessages and casts the reply to a message collection.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> EndGetUnreadSystemMessages(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage>)(base.EndInvoke("GetUnreadSystemMessages", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The whole message object is sent in slot 0, not an id.
            /// </summary>
            public System.IAsyncResult BeginMarkSystemMessageAsRead(Velraren.Zalrivo.Model.SystemMessage systemMessage, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = systemMessage;
                System.IAsyncResult _result = base.BeginInvoke("MarkSystemMessageAsRead", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// No result to return. EndInvoke is still needed to see whether the server accepted
            /// the call.
            /// </summary>
            public void EndMarkSystemMessageAsRead(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("MarkSystemMessageAsRead", _args, result);
            }
            
            /// <summary>
            /// One boolean input, in the same shape as the other subscribe operations.
            /// </summary>
            public System.IAsyncResult BeginSubscribeSystemMessagesChanged(bool subscribe, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The flag is boxed into slot 0. Passing false sends an unsubscribe through the
                // same operation.
                _args[0] = subscribe;
                System.IAsyncResult _result = base.BeginInvoke("SubscribeSystemMessagesChanged", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the subscription change. Any notice that follows reaches the client
            /// through the callback object, not through this method.
            /// </summary>
            public void EndSubscribeSystemMessagesChanged(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("SubscribeSystemMessagesChanged", _args, result);
            }
            
            /// <summary>
            /// Starts a job run identified only by its Guid.
            /// </summary>
            public System.IAsyncResult BeginRunJob(System.Guid jobId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The Guid is boxed. An empty Guid is sent like any other value.
                _args[0] = jobId;
                System.IAsyncResult _result = base.BeginInvoke("RunJob", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returning normally means the call completed. The job's own progress is not reported
            /// through this method.
            /// </summary>
            public void EndRunJob(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("RunJob", _args, result);
            }
            
            /// <summary>
            /// Mirror of BeginRunJob: the same boxed Guid in slot 0 under a different operation
            /// name.
            /// </summary>
            public System.IAsyncResult BeginStopJob(System.Guid jobId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = jobId;
                System.IAsyncResult _result = base.BeginInvoke("StopJob", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes StopJob, with no result value.
            /// </summary>
            public void EndStopJob(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("StopJob", _args, result);
            }
            
            /// <summary>
            /// Query-style input, in the same shape as BeginGetAllSystemMessageExt.
            /// </summary>
            public System.IAsyncResult BeginGetJobSessionsHistory(RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // remoteQuery is the single input in slot 0.
                _args[0] = remoteQuery;
                System.IAsyncResult _result = base.BeginInvoke("GetJobSessionsHistory", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Same shape as EndGetAllSystemMessageExt: the history rows are the return value and
            /// the query outcome comes through the out parameter.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSessionDataItem> EndGetJobSessionsHistory(out RemoteQueryResult remoteQueryResult, System.IAsyncResult result)
            {
                // One slot for the single out parameter, filled by EndInvoke.
                object[] _args = new object[1];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSessionDataItem> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSessionDataItem>)(base.EndInvoke("GetJobSessionsHistory", _args, result)));
                // Assigned after EndInvoke returns, so it reflects the reply of the call
                // identified by result.
                remoteQueryResult = ((RemoteQueryResult)(_args[0]));
                return _result;
            }
            
            /// <summary>
            /// Takes a job session id and returns the node sessions on the End side.
            /// </summary>
            public System.IAsyncResult BeginGetNodeSessionsByJobSessionId(System.Guid jobSessionId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The job session id is boxed into slot 0.
                _args[0] = jobSessionId;
                System.IAsyncResult _result = base.BeginInvoke("GetNodeSessionsByJobSessionId", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetNodeSessionsByJobSessionId. A null reply is returned as null.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobNodeSessionDataItem> EndGetNodeSessionsByJobSessionId(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobNodeSessionDataItem> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobNodeSessionDataItem>)(base.EndInvoke("GetNodeSessionsByJobSessionId", _args, result)));
                return _result;
            }

            /// <summary>
            /// Starts the product info request, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetZalrivoProductInfo(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetZalrivoProductInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetZalrivoProductInfo. The single object result is cast with a reference
            /// cast, so null passes through.
            /// </summary>
            public ZalrivoProductInfo EndGetZalrivoProductInfo(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                ZalrivoProductInfo _result = ((ZalrivoProductInfo)(base.EndInvoke("GetZalrivoProductInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the log file listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetLogFiles(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetLogFiles", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The LogFileInfo items returned here are the kind BeginPackLogFiles takes as its
            /// first argument.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<LogFileInfo> EndGetLogFiles(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<LogFileInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<LogFileInfo>)(base.EndInvoke("GetLogFiles", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Two inputs: the log files to pack and a User object, sent as given.
            /// </summary>
            public System.IAsyncResult BeginPackLogFiles(System.Collections.ObjectModel.ObservableCollection<LogFileInfo> logFiles, Velraren.Zalrivo.Model.User me, System.AsyncCallback callback, object asyncState)
            {
                // Two slots in contract order: the log file list first, then the user. Reversing
                // them would send each value as the wrong parameter.
                object[] _args = new object[2];
                _args[0] = logFiles;
                _args[1] = me;
                System.IAsyncResult _result = base.BeginInvoke("PackLogFiles", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes PackLogFiles, with no result value.
            /// </summary>
            public void EndPackLogFiles(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("PackLogFiles", _args, result);
            }

            /// <summary>
            /// Batch update: the whole node collection is one argument.
            /// </summary>
            public System.IAsyncResult BeginUpdateNodes(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The whole collection goes as one argument in slot 0. An empty collection is sent
                // as is.
                _args[0] = nodes;
                System.IAsyncResult _result = base.BeginInvoke("UpdateNodes", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes UpdateNodes. Per-node results are not returned.
            /// </summary>
            public void EndUpdateNodes(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("UpdateNodes", _args, result);
            }
            
            /// <summary>
            /// Batch removal that takes the same argument shape as BeginUpdateNodes.
            /// </summary>
            public System.IAsyncResult BeginRemoveNodes(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // As in UpdateNodes, the collection travels as a single argument in slot 0.
                _args[0] = nodes;
                System.IAsyncResult _result = base.BeginInvoke("RemoveNodes", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes RemoveNodes, with no result value.
            /// </summary>
            public void EndRemoveNodes(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("RemoveNodes", _args, result);
            }
            
            /// <summary>
            /// Starts the query for message source names, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetSystemMessageSources(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSystemMessageSources", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the source names as a string collection. A null reply stays null.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<string> EndGetSystemMessageSources(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("GetSystemMessageSources", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the login call with the two credential strings.
            /// </summary>
            public System.IAsyncResult BeginLogin(string userName, string password, System.AsyncCallback callback, object asyncState)
            {
                // userName goes in slot 0 and password in slot 1, following the contract order.
                // Both are sent as the given strings.
                object[] _args = new object[2];
                _args[0] = userName;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("Login", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes Login. A server fault surfaces here as an exception, not as a null
            /// LoginInfo.
            /// </summary>
            public LoginInfo EndLogin(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                // A reference cast, so a null reply yields a null LoginInfo.
                LoginInfo _result = ((LoginInfo)(base.EndInvoke("Login", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// One string input.
            /// </summary>
            public System.IAsyncResult BeginGetLocalizedEnum(string culture, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The culture string is sent as given, with no validation at this point.
                _args[0] = culture;
                System.IAsyncResult _result = base.BeginInvoke("GetLocalizedEnum", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetLocalizedEnum and returns a collection of EnumLocalizationInfo.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<EnumLocalizationInfo> EndGetLocalizedEnum(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<EnumLocalizationInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<EnumLocalizationInfo>)(base.EndInvoke("GetLocalizedEnum", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Boolean flag in slot 0, in the same shape as the catalog and scheduler subscribe
            /// calls.
            /// </summary>
            public System.IAsyncResult BeginDashboardSubscribeSystemStatusChanged(bool subscribe, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The flag is boxed into slot 0. False unsubscribes.
                _args[0] = subscribe;
                System.IAsyncResult _result = base.BeginInvoke("DashboardSubscribeSystemStatusChanged", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the dashboard subscription. DashboardSystemStatusChanged notices arrive
            /// through the callback object.
            /// </summary>
            public void EndDashboardSubscribeSystemStatusChanged(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("DashboardSubscribeSystemStatusChanged", _args, result);
            }
            
            /// <summary>
            /// Single-node counterpart of BeginUpdateNodes: one Node object in slot 0.
            /// </summary>
            public System.IAsyncResult BeginCatalogUpdateNode(Velraren.Zalrivo.Model.Node updatedNode, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = updatedNode;
                System.IAsyncResult _result = base.BeginInvoke("CatalogUpdateNode", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes CatalogUpdateNode, with no result value.
            /// </summary>
            public void EndCatalogUpdateNode(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("CatalogUpdateNode", _args, result);
            }
            
            /// <summary>
            /// Sends one NodeGroup object in slot 0.
            /// </summary>
            public System.IAsyncResult BeginCatalogUpdateNodeGroup(Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = updatedNodeGroup;
                System.IAsyncResult _result = base.BeginInvoke("CatalogUpdateNodeGroup", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes CatalogUpdateNodeGroup, with no result value.
            /// </summary>
            public void EndCatalogUpdateNodeGroup(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("CatalogUpdateNodeGroup", _args, result);
            }
            
            /// <summary>
            /// Boolean flag in slot 0. It is kept apart from CatalogSubscribeNodeGroupChanged,
            /// which has its own operation name.
            /// </summary>
            public System.IAsyncResult BeginCatalogSubscribeNodeChanged(bool subscribe, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The flag is boxed into slot 0. False unsubscribes.
                _args[0] = subscribe;
                System.IAsyncResult _result = base.BeginInvoke("CatalogSubscribeNodeChanged", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the node subscription change.
            /// </summary>
            public void EndCatalogSubscribeNodeChanged(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("CatalogSubscribeNodeChanged", _args, result);
            }
            
            /// <summary>
            /// Starts the node group listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginCatalogGetNodeGroups(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("CatalogGetNodeGroups", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes CatalogGetNodeGroups and casts the reply to a NodeGroup collection.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.NodeGroup> EndCatalogGetNodeGroups(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.NodeGroup> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.NodeGroup>)(base.EndInvoke("CatalogGetNodeGroups", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the shield listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetShields(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetShields", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetShields. A null reply is returned as null.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Shield> EndGetShields(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Shield> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Shield>)(base.EndInvoke("GetShields", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the operating system listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetOperatingSystems(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetOperatingSystems", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The element type is the model's OperatingSystem type, written out in full so it is
            /// not read as any other type of that name.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.OperatingSystem> EndGetOperatingSystems(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.OperatingSystem> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.OperatingSystem>)(base.EndInvoke("GetOperatingSystems", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the Job object to be saved in slot 0.
            /// </summary>
            public System.IAsyncResult BeginSchedulerSaveJob(Velraren.Zalrivo.Model.Job savedJob, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = savedJob;
                System.IAsyncResult _result = base.BeginInvoke("SchedulerSaveJob", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the server's boolean result.
            /// </summary>
            public bool EndSchedulerSaveJob(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                // Unboxing to bool, so a null reply throws NullReferenceException here rather than
                // returning false.
                bool _result = ((bool)(base.EndInvoke("SchedulerSaveJob", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same input shape as BeginSchedulerSaveJob, under the delete operation name.
            /// </summary>
            public System.IAsyncResult BeginSchedulerDeleteJob(Velraren.Zalrivo.Model.Job deletedJob, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = deletedJob;
                System.IAsyncResult _result = base.BeginInvoke("SchedulerDeleteJob", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the server's boolean result for the delete.
            /// </summary>
            public bool EndSchedulerDeleteJob(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                // Unboxing to bool, as in EndSchedulerSaveJob, so a null reply throws here.
                bool _result = ((bool)(base.EndInvoke("SchedulerDeleteJob", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Boolean flag in slot 0, in the same shape as the other subscribe operations.
            /// </summary>
            public System.IAsyncResult BeginSchedulerSubscribeJobsChanged(bool subscribe, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The flag is boxed into slot 0. False unsubscribes.
                _args[0] = subscribe;
                System.IAsyncResult _result = base.BeginInvoke("SchedulerSubscribeJobsChanged", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the jobs subscription change. SchedulerJobChanged notices arrive through
            /// the callback object.
            /// </summary>
            public void EndSchedulerSubscribeJobsChanged(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("SchedulerSubscribeJobsChanged", _args, result);
            }
            
            /// <summary>
            /// Starts the job type family listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginSchedulerGetJobTypeFamilies(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("SchedulerGetJobTypeFamilies", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The returned family strings are the kind of value BeginSchedulerGetJobTypes takes as
            /// its input.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<string> EndSchedulerGetJobTypeFamilies(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("SchedulerGetJobTypeFamilies", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Narrows the job types by one family string.
            /// </summary>
            public System.IAsyncResult BeginSchedulerGetJobTypes(string family, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // The family string goes in slot 0. A null string is sent as null.
                _args[0] = family;
                System.IAsyncResult _result = base.BeginInvoke("SchedulerGetJobTypes", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes SchedulerGetJobTypes and returns TaskType items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> EndSchedulerGetJobTypes(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType>)(base.EndInvoke("SchedulerGetJobTypes", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the configuration class listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginAdminConfigurationGetClasses(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("AdminConfigurationGetClasses", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The returned class names are the kind of value the configuration data calls take in
            /// slot 0.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<string> EndAdminConfigurationGetClasses(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("AdminConfigurationGetClasses", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// One string input that names the configuration class to read.
            /// </summary>
            public System.IAsyncResult BeginAdminConfigurationGetClassData(string configurationClass, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = configurationClass;
                System.IAsyncResult _result = base.BeginInvoke("AdminConfigurationGetClassData", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// A null reply comes back as a null dictionary rather than an empty one.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> EndAdminConfigurationGetClassData(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.Generic.Dictionary<string, string> _result = ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("AdminConfigurationGetClassData", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Write counterpart of AdminConfigurationGetClassData, taking the same class name plus
            /// a dictionary.
            /// </summary>
            public System.IAsyncResult BeginAdminSaveConfiguration(string configurationClass, System.Collections.Generic.Dictionary<string, string> configurationData, System.AsyncCallback callback, object asyncState)
            {
                // The configuration class name goes in slot 0 and its key/value data in slot 1, in
                // contract order.
                object[] _args = new object[2];
                _args[0] = configurationClass;
                _args[1] = configurationData;
                System.IAsyncResult _result = base.BeginInvoke("AdminSaveConfiguration", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes AdminSaveConfiguration, with no result value.
            /// </summary>
            public void EndAdminSaveConfiguration(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("AdminSaveConfiguration", _args, result);
            }
            
            /// <summary>
            /// Sends the subscribe flag for mirror info notices.
            /// </summary>
            public System.IAsyncResult BeginAdminSubscribeMirrorInfo(bool subscribe, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                // Boxed into slot 0 in the same way as the other subscribe flags.
                _args[0] = subscribe;
                System.IAsyncResult _result = base.BeginInvoke("AdminSubscribeMirrorInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes the mirror info subscription. MirrorInfoUpdate notices arrive through the
            /// callback object.
            /// </summary>
            public void EndAdminSubscribeMirrorInfo(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("AdminSubscribeMirrorInfo", _args, result);
            }
            
            /// <summary>
            /// Same result type as SchedulerGetJobTypes, but takes no family filter.
            /// </summary>
            public System.IAsyncResult BeginSchedulerGetAllJobTypes(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("SchedulerGetAllJobTypes", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes SchedulerGetAllJobTypes and casts the reply to a TaskType collection.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> EndSchedulerGetAllJobTypes(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType>)(base.EndInvoke("SchedulerGetAllJobTypes", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Three inputs in contract order: report name at index 0, format at index 1 and
            /// language code at index 2.
            /// </summary>
            public System.IAsyncResult BeginGenerateReport(string reportName, Velraren.Zalrivo.Model.ReportFormat format, string languageCode, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = reportName;
                _args[1] = format;
                _args[2] = languageCode;
                System.IAsyncResult _result = base.BeginInvoke("GenerateReport", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns no value. The callback interface has a separate GenerateReportResponse
            /// notice that carries a ReportFile.
            /// </summary>
            public void EndGenerateReport(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("GenerateReport", _args, result);
            }
            
            /// <summary>
            /// Starts the report listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetReports(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetReports", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetReports and returns Report items, a different type from the ReportFile
            /// items of GetReportFiles.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Report> EndGetReports(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Report> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Report>)(base.EndInvoke("GetReports", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends the NodeGroup object itself to be deleted, not its id.
            /// </summary>
            public System.IAsyncResult BeginCatalogDeleteNodeGroup(Velraren.Zalrivo.Model.NodeGroup nodeGroup, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = nodeGroup;
                System.IAsyncResult _result = base.BeginInvoke("CatalogDeleteNodeGroup", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes CatalogDeleteNodeGroup, with no result value.
            /// </summary>
            public void EndCatalogDeleteNodeGroup(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("CatalogDeleteNodeGroup", _args, result);
            }
            
            /// <summary>
            /// Sends one Node object in slot 0.
            /// </summary>
            public System.IAsyncResult BeginCatalogDeleteNode(Velraren.Zalrivo.Model.Node node, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = node;
                System.IAsyncResult _result = base.BeginInvoke("CatalogDeleteNode", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes CatalogDeleteNode, with no result value.
            /// </summary>
            public void EndCatalogDeleteNode(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("CatalogDeleteNode", _args, result);
            }
            
            /// <summary>
            /// Starts the domain name query, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginActiveDirectoryGetDomains(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ActiveDirectoryGetDomains", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns plain domain name strings. A null reply stays null.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<string> EndActiveDirectoryGetDomains(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<string> _result = ((System.Collections.ObjectModel.ObservableCollection<string>)(base.EndInvoke("ActiveDirectoryGetDomains", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the directory user query, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginActiveDirectoryGetUsers(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ActiveDirectoryGetUsers", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ActiveDirectoryGetUsers. The item type comes from the interface namespace,
            /// not the model namespace.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo> EndActiveDirectoryGetUsers(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo>)(base.EndInvoke("ActiveDirectoryGetUsers", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the listing of the application's own users, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetUsers(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetUsers", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns model User objects, unlike ActiveDirectoryGetUsers, which returns ADUserInfo
            /// items.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.User> EndGetUsers(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.User> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.User>)(base.EndInvoke("GetUsers", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Sends one User object in slot 0.
            /// </summary>
            public System.IAsyncResult BeginSaveUser(Velraren.Zalrivo.Model.User user, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = user;
                System.IAsyncResult _result = base.BeginInvoke("SaveUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the server's boolean result for the save.
            /// </summary>
            public bool EndSaveUser(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                // Unboxed exactly as in EndSchedulerSaveJob, so a null reply throws instead of
                // reading as false.
                bool _result = ((bool)(base.EndInvoke("SaveUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same input shape as BeginSaveUser, under the delete operation name.
            /// </summary>
            public System.IAsyncResult BeginDeleteUser(Velraren.Zalrivo.Model.User user, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = user;
                System.IAsyncResult _result = base.BeginInvoke("DeleteUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns no value, unlike EndSaveUser, so the outcome is known only from whether
            /// EndInvoke throws.
            /// </summary>
            public void EndDeleteUser(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                base.EndInvoke("DeleteUser", _args, result);
            }
            
            /// <summary>
            /// Starts the current user request, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetCurrentUser(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentUser", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetCurrentUser. The reply is reference-cast, so null stays null.
            /// </summary>
            public Velraren.Zalrivo.Model.User EndGetCurrentUser(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Velraren.Zalrivo.Model.User _result = ((Velraren.Zalrivo.Model.User)(base.EndInvoke("GetCurrentUser", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Looks up a node by its boxed Guid.
            /// </summary>
            public System.IAsyncResult BeginGetNodeById(System.Guid id, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetNodeById", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Node, or null when the reply is null.
            /// </summary>
            public Velraren.Zalrivo.Model.Node EndGetNodeById(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Velraren.Zalrivo.Model.Node _result = ((Velraren.Zalrivo.Model.Node)(base.EndInvoke("GetNodeById", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same Guid lookup shape as GetNodeById, but for node groups.
            /// </summary>
            public System.IAsyncResult BeginGetNodeGroupById(System.Guid id, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetNodeGroupById", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetNodeGroupById with a reference cast to NodeGroup.
            /// </summary>
            public Velraren.Zalrivo.Model.NodeGroup EndGetNodeGroupById(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Velraren.Zalrivo.Model.NodeGroup _result = ((Velraren.Zalrivo.Model.NodeGroup)(base.EndInvoke("GetNodeGroupById", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the listing of all jobs, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginSchedulerGetAllJobs(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("SchedulerGetAllJobs", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes SchedulerGetAllJobs and casts the reply to a Job collection.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Job> EndSchedulerGetAllJobs(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Job> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Job>)(base.EndInvoke("SchedulerGetAllJobs", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Looks up one job by its boxed Guid.
            /// </summary>
            public System.IAsyncResult BeginSchedulerGetJobById(System.Guid id, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("SchedulerGetJobById", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single Job, or null when the reply is null.
            /// </summary>
            public Velraren.Zalrivo.Model.Job EndSchedulerGetJobById(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Velraren.Zalrivo.Model.Job _result = ((Velraren.Zalrivo.Model.Job)(base.EndInvoke("SchedulerGetJobById", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Takes no inputs, unlike CatalogGetNodes, which takes the onlyManaged flag.
            /// </summary>
            public System.IAsyncResult BeginCatalogGetNodesWithOperatingSystemAndGroup(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("CatalogGetNodesWithOperatingSystemAndGroup", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Same result type as EndCatalogGetNodes, under its own operation name.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> EndCatalogGetNodesWithOperatingSystemAndGroup(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node>)(base.EndInvoke("CatalogGetNodesWithOperatingSystemAndGroup", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// RemoteQuery in slot 0, the same input shape as the other query-driven operations.
            /// </summary>
            public System.IAsyncResult BeginGetScanResults(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = remoteQuery;
                System.IAsyncResult _result = base.BeginInvoke("GetScanResults", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The collection is the return value, and the query outcome comes from slot 0 once
            /// EndInvoke has filled it.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ScanResultDataItem> EndGetScanResults(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ScanResultDataItem> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ScanResultDataItem>)(base.EndInvoke("GetScanResults", _args, result)));
                // A reference cast, so a null slot gives a null queryResult.
                queryResult = ((Velraren.Zalrivo.Model.RemoteQueryResult)(_args[0]));
                return _result;
            }
            
            /// <summary>
            /// Query input in slot 0, with the same shape as BeginGetScanResults.
            /// </summary>
            public System.IAsyncResult BeginGetProviderResults(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = remoteQuery;
                System.IAsyncResult _result = base.BeginInvoke("GetProviderResults", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Rows come back as the return value and the query outcome through the out parameter,
            /// as in EndGetScanResults.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ProviderResultDataItem> EndGetProviderResults(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ProviderResultDataItem> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ProviderResultDataItem>)(base.EndInvoke("GetProviderResults", _args, result)));
                // Read after EndInvoke returns. On a fault this line is never reached.
                queryResult = ((Velraren.Zalrivo.Model.RemoteQueryResult)(_args[0]));
                return _result;
            }
            
            /// <summary>
            /// Two inputs: the paging object at index 0 and the boxed includeDetails flag at index
            /// 1.
            /// </summary>
            public System.IAsyncResult BeginGetJobSessions(Velraren.Zalrivo.Model.PagingInfo pagingInfo, bool includeDetails, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = pagingInfo;
                _args[1] = includeDetails;
                System.IAsyncResult _result = base.BeginInvoke("GetJobSessions", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Has no out parameter, so its End array is empty even though Begin sends two inputs.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSession> EndGetJobSessions(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSession> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSession>)(base.EndInvoke("GetJobSessions", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Query input in slot 0. The operation string used here and in EndGetLogins must stay
            /// the same.
            /// </summary>
            public System.IAsyncResult BeginGetLogins(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = remoteQuery;
                System.IAsyncResult _result = base.BeginInvoke("GetUserLogins", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The out parameter is filled from slot 0 after EndInvoke, as in the other query
            /// results.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LoginAuditTrail> EndGetLogins(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result)
            {
                object[] _args = new object[1];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LoginAuditTrail> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LoginAuditTrail>)(base.EndInvoke("GetUserLogins", _args, result)));
                queryResult = ((Velraren.Zalrivo.Model.RemoteQueryResult)(_args[0]));
                return _result;
            }
            
            /// <summary>
            /// Looks up one user by its boxed Guid.
            /// </summary>
            public System.IAsyncResult BeginGetUserById(System.Guid id, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetUserById", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns a single User, or null when the reply is null.
            /// </summary>
            public Velraren.Zalrivo.Model.User EndGetUserById(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                Velraren.Zalrivo.Model.User _result = ((Velraren.Zalrivo.Model.User)(base.EndInvoke("GetUserById", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// One string input that selects the help steps to fetch.
            /// </summary>
            public System.IAsyncResult BeginGetHelpSteps(string helpClass, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[1];
                _args[0] = helpClass;
                System.IAsyncResult _result = base.BeginInvoke("GetHelpSteps", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes GetHelpSteps and casts the reply to a HelpStep collection.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.HelpStep> EndGetHelpSteps(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.HelpStep> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.HelpStep>)(base.EndInvoke("GetHelpSteps", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts the granularity listing, which has no inputs.
            /// </summary>
            public System.IAsyncResult BeginGetGranularities(System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetGranularities", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The returned Granularity items go with the granularityId that
            /// BeginGetProviderStatuses takes.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Granularity> EndGetGranularities(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Granularity> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Granularity>)(base.EndInvoke("GetGranularities", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Two Guid inputs, each boxed: granularity at index 0 and shield at index 1. Swapping
            /// them sends each id as the other parameter.
            /// </summary>
            public System.IAsyncResult BeginGetProviderStatuses(System.Guid granularityId, System.Guid shieldId, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[2];
                _args[0] = granularityId;
                _args[1] = shieldId;
                System.IAsyncResult _result = base.BeginInvoke("GetProviderStatuses", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The item type comes from the model's DataAdapters namespace. A null reply is
            /// returned as null.
            /// </summary>
            public System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.DataAdapters.ProviderStatusData> EndGetProviderStatuses(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.DataAdapters.ProviderStatusData> _result = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.DataAdapters.ProviderStatusData>)(base.EndInvoke("GetProviderStatuses", _args, result)));
                return _result;
            }
        }
    }
}
#pragma warning restore 1591
