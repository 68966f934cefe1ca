/*
 * Exposes a duplex WCF client's server notifications as events and wraps five server operations
 * (licence request, licence upload, licence info, report file listing and a catalog node-group
 * subscription toggle) in the event-based asynchronous pattern. Each event's add and remove
 * accessors update the event's backing delegate field with a lock-free compare-and-swap loop, so
 * handlers attached from different threads at the same moment are not lost. For each operation,
 * the public Async method lazily builds three delegates and passes them to ClientBase.InvokeAsync.
 * The OnBegin method unpacks the argument array and starts the call through the explicit interface
 * member, which forwards to base.Channel. The OnEnd method finishes that call with the same
 * IAsyncResult and packs any return value into an object array, and the OnCompleted method turns
 * the InvokeAsyncCompletedEventArgs into the operation's completed event.
 */
using System;
using System.ComponentModel;
using System.ServiceModel.Channels;


namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        
        /// <remarks/>
        public event System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> DashboardSystemStatusChangedReceived {
            // Adds a handler without a lock. The loop builds a new combined delegate from a
            // snapshot of the field and installs it only if the field still holds that snapshot.
            // Example: the field holds A, and threads adding B and C both snapshot A. One
            // CompareExchange installs A+B. The other gets A+B back, which differs from its
            // comparand A, so it loops, combines A+B with C and installs A+B+C. Neither handler is
            // lost.
            add {
                // Snapshot of the current invocation list. It may be null when there are no
                // handlers, and Delegate.Combine accepts null.
                System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> inValue = this.dashboardSystemStatusChangedReceived;
                System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Delegates are immutable, so Combine returns a new invocation list and leaves
                    // the snapshot untouched. If value is null, the snapshot comes back as it is.
                    // Adding the same handler twice gives two entries, so it will run twice.
                    System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> newValue = ((System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // CompareExchange writes newValue only if the field still equals
                    // comparandValue, and it always returns the value the field held before the
                    // call. An equal result means the swap happened; any other result is the newer
                    // list that the next pass retries against.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.dashboardSystemStatusChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removes a handler with the same compare-and-swap retry loop as the add accessor, so
            // a removal racing with an add or another removal is redone against the latest list
            // instead of overwriting it.
            remove {
                System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> inValue = this.dashboardSystemStatusChangedReceived;
                System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Delegate.Remove drops the last occurrence of value from the list. If value
                    // is not subscribed, it returns the snapshot unchanged, the swap succeeds
                    // trivially and nothing happens. Removing the only handler yields null, which
                    // leaves the event with no subscribers.
                    System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs> newValue = ((System.EventHandler<DashboardSystemStatusChangedReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.dashboardSystemStatusChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<VpsVersionsUpdateReceivedEventArgs> VpsVersionsUpdateReceived {
            // Same lock-free add pattern, applied to the backing field of the versions-update
            // notification.
            add {
                System.EventHandler<VpsVersionsUpdateReceivedEventArgs> inValue = this.vpsVersionsUpdateReceived;
                System.EventHandler<VpsVersionsUpdateReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<VpsVersionsUpdateReceivedEventArgs> newValue = ((System.EventHandler<VpsVersionsUpdateReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // The loop exits only after this exchange confirms that no other thread
                    // changed the field between the snapshot and the write.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.vpsVersionsUpdateReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Lock-free removal from the versions-update list. A handler that was never added
            // leaves the list as it was.
            remove {
                System.EventHandler<VpsVersionsUpdateReceivedEventArgs> inValue = this.vpsVersionsUpdateReceived;
                System.EventHandler<VpsVersionsUpdateReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<VpsVersionsUpdateReceivedEventArgs> newValue = ((System.EventHandler<VpsVersionsUpdateReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.vpsVersionsUpdateReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SchedulerJobChangedReceivedEventArgs> SchedulerJobChangedReceived {
            // Same compare-and-swap add loop, for the scheduler-job-changed notification's backing
            // field.
            add {
                System.EventHandler<SchedulerJobChangedReceivedEventArgs> inValue = this.schedulerJobChangedReceived;
                System.EventHandler<SchedulerJobChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<SchedulerJobChangedReceivedEventArgs> newValue = ((System.EventHandler<SchedulerJobChangedReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // A mismatch here sends the loop back to combine value with the list another
                    // thread just stored.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.schedulerJobChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removal retries like the add accessor. After the last handler goes, the field
            // becomes null.
            remove {
                System.EventHandler<SchedulerJobChangedReceivedEventArgs> inValue = this.schedulerJobChangedReceived;
                System.EventHandler<SchedulerJobChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<SchedulerJobChangedReceivedEventArgs> newValue = ((System.EventHandler<SchedulerJobChangedReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.schedulerJobChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GenerateReportResponseReceivedEventArgs> GenerateReportResponseReceived {
            // Lock-free add for the report-generation response notification, using the same retry
            // rule as the other events.
            add {
                System.EventHandler<GenerateReportResponseReceivedEventArgs> inValue = this.generateReportResponseReceived;
                System.EventHandler<GenerateReportResponseReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GenerateReportResponseReceivedEventArgs> newValue = ((System.EventHandler<GenerateReportResponseReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // The swap succeeds only against the exact snapshot read, so a concurrent
                    // subscriber's handler is never discarded.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.generateReportResponseReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Lock-free removal for the report-generation response list. Only the last matching
            // entry is removed per call.
            remove {
                System.EventHandler<GenerateReportResponseReceivedEventArgs> inValue = this.generateReportResponseReceived;
                System.EventHandler<GenerateReportResponseReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GenerateReportResponseReceivedEventArgs> newValue = ((System.EventHandler<GenerateReportResponseReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.generateReportResponseReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<ServerShutdownReceivedEventArgs> ServerShutdownReceived {
            // Lock-free add for the server-shutdown notification's backing field.
            add {
                System.EventHandler<ServerShutdownReceivedEventArgs> inValue = this.serverShutdownReceived;
                System.EventHandler<ServerShutdownReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<ServerShutdownReceivedEventArgs> newValue = ((System.EventHandler<ServerShutdownReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // The retry happens only if another thread changed the field after inValue was
                    // read.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.serverShutdownReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removes a server-shutdown handler. If the same handler was added twice, one removal
            // leaves one copy still subscribed.
            remove {
                System.EventHandler<ServerShutdownReceivedEventArgs> inValue = this.serverShutdownReceived;
                System.EventHandler<ServerShutdownReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<ServerShutdownReceivedEventArgs> newValue = ((System.EventHandler<ServerShutdownReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.serverShutdownReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RequestLicenceResponseReceivedEventArgs> RequestLicenceResponseReceived {
            // Lock-free add for the licence-request response notification. This is separate from
            // the completion event of RequestLicenceAsync further down.
            add {
                System.EventHandler<RequestLicenceResponseReceivedEventArgs> inValue = this.requestLicenceResponseReceived;
                System.EventHandler<RequestLicenceResponseReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<RequestLicenceResponseReceivedEventArgs> newValue = ((System.EventHandler<RequestLicenceResponseReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // Same compare-and-swap step: the field is written only if it still holds
                    // comparandValue.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.requestLicenceResponseReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removes a licence-request response handler with the retry loop used by every
            // accessor here.
            remove {
                System.EventHandler<RequestLicenceResponseReceivedEventArgs> inValue = this.requestLicenceResponseReceived;
                System.EventHandler<RequestLicenceResponseReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<RequestLicenceResponseReceivedEventArgs> newValue = ((System.EventHandler<RequestLicenceResponseReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.requestLicenceResponseReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<CatalogNodesChangedReceivedEventArgs> CatalogNodesChangedReceived {
            // Lock-free add for the catalog-nodes-changed notification.
            add {
                System.EventHandler<CatalogNodesChangedReceivedEventArgs> inValue = this.catalogNodesChangedReceived;
                System.EventHandler<CatalogNodesChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<CatalogNodesChangedReceivedEventArgs> newValue = ((System.EventHandler<CatalogNodesChangedReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // The returned previous value decides whether the loop retries or exits.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogNodesChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Lock-free removal for the catalog-nodes-changed list.
            remove {
                System.EventHandler<CatalogNodesChangedReceivedEventArgs> inValue = this.catalogNodesChangedReceived;
                System.EventHandler<CatalogNodesChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<CatalogNodesChangedReceivedEventArgs> newValue = ((System.EventHandler<CatalogNodesChangedReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogNodesChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> CatalogNodeGroupChangedReceived {
            // Lock-free add for the node-group-changed notification.
            // CatalogSubscribeNodeGroupChangedAsync further down sends the subscribe flag for this
            // topic to the server.
            add {
                System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> inValue = this.catalogNodeGroupChangedReceived;
                System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> newValue = ((System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // Installs the combined list only if no concurrent change slipped in after the
                    // snapshot.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogNodeGroupChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removing a handler here does not change the server-side subscription, which only
            // CatalogSubscribeNodeGroupChangedAsync sends.
            remove {
                System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> inValue = this.catalogNodeGroupChangedReceived;
                System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs> newValue = ((System.EventHandler<CatalogNodeGroupChangedReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogNodeGroupChangedReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<MirrorInfoUpdateReceivedEventArgs> MirrorInfoUpdateReceived {
            // Lock-free add for the mirror-info update notification.
            add {
                System.EventHandler<MirrorInfoUpdateReceivedEventArgs> inValue = this.mirrorInfoUpdateReceived;
                System.EventHandler<MirrorInfoUpdateReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<MirrorInfoUpdateReceivedEventArgs> newValue = ((System.EventHandler<MirrorInfoUpdateReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // A failed exchange returns the newer list, and the next pass combines value
                    // with it.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.mirrorInfoUpdateReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Lock-free removal for the mirror-info update list.
            remove {
                System.EventHandler<MirrorInfoUpdateReceivedEventArgs> inValue = this.mirrorInfoUpdateReceived;
                System.EventHandler<MirrorInfoUpdateReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<MirrorInfoUpdateReceivedEventArgs> newValue = ((System.EventHandler<MirrorInfoUpdateReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.mirrorInfoUpdateReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SystemMessageSentReceivedEventArgs> SystemMessageSentReceived {
            // Lock-free add for the system-message notification, following the same snapshot,
            // combine and swap steps.
            add {
                System.EventHandler<SystemMessageSentReceivedEventArgs> inValue = this.systemMessageSentReceived;
                System.EventHandler<SystemMessageSentReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<SystemMessageSentReceivedEventArgs> newValue = ((System.EventHandler<SystemMessageSentReceivedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // The loop ends once the field is confirmed to have held the snapshot at the
                    // moment of the write.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.systemMessageSentReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Lock-free removal for the system-message list. Removing an absent handler is a
            // no-op.
            remove {
                System.EventHandler<SystemMessageSentReceivedEventArgs> inValue = this.systemMessageSentReceived;
                System.EventHandler<SystemMessageSentReceivedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<SystemMessageSentReceivedEventArgs> newValue = ((System.EventHandler<SystemMessageSentReceivedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.systemMessageSentReceived, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted {
            // Event for completion of an asynchronous channel open, typed with the plain
            // AsyncCompletedEventArgs. Its accessors use the same compare-and-swap loop.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.openCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // Same exchange rule as the notification events: write only if unchanged since
                    // the snapshot.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.openCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removes an open-completed handler. The list becomes null when the last one is
            // removed.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.openCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.openCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted {
            // Event for completion of an asynchronous channel close. It is maintained with the
            // same lock-free add and remove loops.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.closeCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // Retries until the combined list is stored over an unchanged field.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.closeCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removes a close-completed handler with the same retry loop.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.closeCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.closeCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginRequestLicence(System.AsyncCallback callback, object asyncState) {
            // This explicit interface member is reachable only through an
            // IZalrivoConnectionPointServer reference. It hands the callback and state straight to
            // the channel proxy, which starts the server call.
            return base.Channel.BeginRequestLicence(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndRequestLicence(System.IAsyncResult result) {
            // Must receive the IAsyncResult returned by BeginRequestLicence. Any server or
            // communication fault surfaces as an exception here, and InvokeAsync catches it and
            // reports it as Error.
            base.Channel.EndRequestLicence(result);
        }
        
        /// <summary>
        /// Begin delegate that InvokeAsync calls. inValues is ignored because the operation takes
        /// no arguments, and callback and asyncState come from InvokeAsync so it can run the End
        /// step when the call finishes.
        /// </summary>
        private System.IAsyncResult OnBeginRequestLicence(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Runs before the channel is touched, as on every begin path in this file, so anything
            // it throws aborts the call before the request is sent.
            VerifyCallbackEvents();
            // The cast to the interface is needed to reach the explicitly implemented Begin
            // member, since it is not callable through the class type.
            return ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).BeginRequestLicence(callback, asyncState);
        }
        
        /// <summary>
        /// End delegate. The operation has no return value, so it returns null, and that null
        /// becomes e.Results in the completion callback.
        /// </summary>
        private object[] OnEndRequestLicence(System.IAsyncResult result) {
            ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).EndRequestLicence(result);
            return null;
        }
        
        /// <summary>
        /// Completion callback that InvokeAsync posts with an InvokeAsyncCompletedEventArgs as
        /// state. If no handler is attached, the result, including any Error, is dropped silently.
        /// </summary>
        private void OnRequestLicenceCompleted(object state) {
            if ((this.requestLicenceCompleted != null)) {
                // The cast assumes state is always the InvokeAsyncCompletedEventArgs that
                // ClientBase.InvokeAsync supplies. Any other object would throw
                // InvalidCastException.
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // Rewraps the outcome as a plain AsyncCompletedEventArgs. Results is left out
                // because the operation returns nothing, and UserState is the object given to
                // RequestLicenceAsync.
                this.requestLicenceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RequestLicenceAsync() {
            // Convenience overload that passes a null userState, so handlers cannot tell
            // concurrent calls apart by UserState.
            this.RequestLicenceAsync(null);
        }
        
        /// <remarks/>
        public void RequestLicenceAsync(object userState) {
            // The begin, end and completed delegates are created on first use and cached in
            // fields, so later calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginRequestLicenceDelegate == null)) {
                this.onBeginRequestLicenceDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginRequestLicence);
            }
            // The cached end delegate is paired with the begin delegate above, and InvokeAsync
            // calls it when the channel signals completion.
            if ((this.onEndRequestLicenceDelegate == null)) {
                this.onEndRequestLicenceDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndRequestLicence);
            }
            // SendOrPostCallback is the shape InvokeAsync needs to post the completion through an
            // AsyncOperation, so the handler runs on the synchronization context current when this
            // method was called.
            if ((this.onRequestLicenceCompletedDelegate == null)) {
                this.onRequestLicenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRequestLicenceCompleted);
            }
            // Passes null as the argument array because the operation has no parameters, and
            // OnBeginRequestLicence never reads it.
            base.InvokeAsync(this.onBeginRequestLicenceDelegate, null, this.onEndRequestLicenceDelegate, this.onRequestLicenceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginUploadLicence(byte[] licenceFile, System.AsyncCallback callback, object asyncState) {
            // Forwards the licence bytes to the channel proxy unchanged. The array is neither
            // validated nor copied here.
            return base.Channel.BeginUploadLicence(licenceFile, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndUploadLicence(System.IAsyncResult result) {
            // Finishes the upload. It throws here if the server or transport failed, and that
            // exception is reported as Error.
            base.Channel.EndUploadLicence(result);
        }
        
        /// <summary>
        /// Begin delegate for the upload. It expects inValues to be the one-element array built in
        /// UploadLicenceAsync.
        /// </summary>
        private System.IAsyncResult OnBeginUploadLicence(object[] inValues, System.AsyncCallback callback, object asyncState) {
            VerifyCallbackEvents();
            // Index 0 matches the position at which UploadLicenceAsync stored the argument. A null
            // licenceFile passes through the cast as null.
            byte[] licenceFile = ((byte[])(inValues[0]));
            return ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).BeginUploadLicence(licenceFile, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the upload has no return value, so e.Results is null for this
        /// operation.
        /// </summary>
        private object[] OnEndUploadLicence(System.IAsyncResult result) {
            ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).EndUploadLicence(result);
            return null;
        }
        
        /// <summary>
        /// Raises the upload completed event only when a handler is attached. Error and Cancelled
        /// are forwarded as InvokeAsync reported them.
        /// </summary>
        private void OnUploadLicenceCompleted(object state) {
            if ((this.uploadLicenceCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.uploadLicenceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UploadLicenceAsync(byte[] licenceFile) {
            // Overload without userState, which defaults to null.
            this.UploadLicenceAsync(licenceFile, null);
        }
        
        /// <remarks/>
        public void UploadLicenceAsync(byte[] licenceFile, object userState) {
            // Delegates are built lazily on the first upload and reused afterwards. No lock guards
            // this, so two first calls racing may each create one.
            if ((this.onBeginUploadLicenceDelegate == null)) {
                this.onBeginUploadLicenceDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginUploadLicence);
            }
            if ((this.onEndUploadLicenceDelegate == null)) {
                this.onEndUploadLicenceDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndUploadLicence);
            }
            if ((this.onUploadLicenceCompletedDelegate == null)) {
                this.onUploadLicenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadLicenceCompleted);
            }
            // Boxes the argument into a one-element array. OnBeginUploadLicence reads it back by
            // position, so the order here and there must stay the same.
            base.InvokeAsync(this.onBeginUploadLicenceDelegate, new object[] {
                        licenceFile}, this.onEndUploadLicenceDelegate, this.onUploadLicenceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetLicenseInfo(System.AsyncCallback callback, object asyncState) {
            // Starts the licence-info query on the channel proxy.
            return base.Channel.BeginGetLicenseInfo(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velraren.Zalrivo.Model.LicenseInfo Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetLicenseInfo(System.IAsyncResult result) {
            // Returns the LicenseInfo that the server sent back, or throws if the call failed.
            return base.Channel.EndGetLicenseInfo(result);
        }
        
        /// <summary>
        /// Begin delegate for the licence-info query. There are no inputs, so inValues is not read.
        /// </summary>
        private System.IAsyncResult OnBeginGetLicenseInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            VerifyCallbackEvents();
            return ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).BeginGetLicenseInfo(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single return value in a one-element array. That array becomes e.Results and
        /// is handed to GetLicenseInfoCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetLicenseInfo(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.LicenseInfo retVal = ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).EndGetLicenseInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Typed completion callback. Unlike the void operations, it passes e.Results along so
        /// handlers can read the returned LicenseInfo.
        /// </summary>
        private void OnGetLicenseInfoCompleted(object state) {
            if ((this.getLicenseInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // If the call failed, e.Error carries the exception and the Results from
                // InvokeAsync are not a returned LicenseInfo.
                this.getLicenseInfoCompleted(this, new GetLicenseInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetLicenseInfoAsync() {
            // Overload without userState.
            this.GetLicenseInfoAsync(null);
        }
        
        /// <remarks/>
        public void GetLicenseInfoAsync(object userState) {
            // Same lazy creation of the three cached delegates as the other operations.
            if ((this.onBeginGetLicenseInfoDelegate == null)) {
                this.onBeginGetLicenseInfoDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetLicenseInfo);
            }
            if ((this.onEndGetLicenseInfoDelegate == null)) {
                this.onEndGetLicenseInfoDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetLicenseInfo);
            }
            if ((this.onGetLicenseInfoCompletedDelegate == null)) {
                this.onGetLicenseInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLicenseInfoCompleted);
            }
            // No argument array is sent, since the query takes no parameters.
            base.InvokeAsync(this.onBeginGetLicenseInfoDelegate, null, this.onEndGetLicenseInfoDelegate, this.onGetLicenseInfoCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetReportFiles(System.AsyncCallback callback, object asyncState) {
            // Starts the report-file listing on the channel proxy.
            return base.Channel.BeginGetReportFiles(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ReportFile> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetReportFiles(System.IAsyncResult result) {
            // Returns the ObservableCollection of ReportFile that the server sent back for this
            // IAsyncResult.
            return base.Channel.EndGetReportFiles(result);
        }
        
        /// <summary>
        /// Begin delegate for the report-file listing. It takes no inputs.
        /// </summary>
        private System.IAsyncResult OnBeginGetReportFiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            VerifyCallbackEvents();
            return ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).BeginGetReportFiles(callback, asyncState);
        }
        
        /// <summary>
        /// Packs the returned collection as element 0 of the results array passed to
        /// GetReportFilesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetReportFiles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ReportFile> retVal = ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).EndGetReportFiles(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Typed completion callback for the listing. It is skipped entirely when nothing is
        /// subscribed.
        /// </summary>
        private void OnGetReportFilesCompleted(object state) {
            if ((this.getReportFilesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // Forwards Results together with Error, Cancelled and UserState, so handlers
                // should check Error before using the collection.
                this.getReportFilesCompleted(this, new GetReportFilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetReportFilesAsync() {
            // Overload without userState.
            this.GetReportFilesAsync(null);
        }
        
        /// <remarks/>
        public void GetReportFilesAsync(object userState) {
            // Lazily creates and caches the begin delegate for report-file listing.
            if ((this.onBeginGetReportFilesDelegate == null)) {
                this.onBeginGetReportFilesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetReportFiles);
            }
            if ((this.onEndGetReportFilesDelegate == null)) {
                this.onEndGetReportFilesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetReportFiles);
            }
            if ((this.onGetReportFilesCompletedDelegate == null)) {
                this.onGetReportFilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportFilesCompleted);
            }
            // Starts the listing through InvokeAsync. The call returns at once, and the outcome
            // arrives only through the completed event.
            base.InvokeAsync(this.onBeginGetReportFilesDelegate, null, this.onEndGetReportFilesDelegate, this.onGetReportFilesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginCatalogSubscribeNodeGroupChanged(bool subscribe, System.AsyncCallback callback, object asyncState) {
            // Sends the subscribe flag to the server: true to subscribe to node-group changes,
            // false to unsubscribe.
            return base.Channel.BeginCatalogSubscribeNodeGroupChanged(subscribe, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndCatalogSubscribeNodeGroupChanged(System.IAsyncResult result) {
            // Completes the subscription request and throws if it failed.
            base.Channel.EndCatalogSubscribeNodeGroupChanged(result);
        }
        
        /// <summary>
        /// Begin delegate for the subscription toggle. It expects a one-element array whose entry
        /// is a boxed bool.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogSubscribeNodeGroupChanged(object[] inValues, System.AsyncCallback callback, object asyncState) {
            VerifyCallbackEvents();
            // Unboxing requires the element to be a bool. A null or any other type would throw
            // before the request is sent.
            bool subscribe = ((bool)(inValues[0]));
            return ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).BeginCatalogSubscribeNodeGroupChanged(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the toggle returns nothing to the caller.
        /// </summary>
        private object[] OnEndCatalogSubscribeNodeGroupChanged(System.IAsyncResult result) {
            ((Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer)(this)).EndCatalogSubscribeNodeGroupChanged(result);
            return null;
        }
        
        /// <summary>
        /// Completion callback for the toggle, raised only when a handler is attached.
        /// </summary>
        private void OnCatalogSubscribeNodeGroupChangedCompleted(object state) {
            if ((this.catalogSubscribeNodeGroupChangedCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // Reports only Error, Cancelled and UserState, since there is no result to carry.
                this.catalogSubscribeNodeGroupChangedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CatalogSubscribeNodeGroupChangedAsync(bool subscribe) {
            // Overload that sends the flag with a null userState.
            this.CatalogSubscribeNodeGroupChangedAsync(subscribe, null);
        }
        
        /// <remarks/>
        public void CatalogSubscribeNodeGroupChangedAsync(bool subscribe, object userState) {
            // Lazily creates the cached begin delegate for the toggle.
            if ((this.onBeginCatalogSubscribeNodeGroupChangedDelegate == null)) {
                this.onBeginCatalogSubscribeNodeGroupChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginCatalogSubscribeNodeGroupChanged);
            }
            if ((this.onEndCatalogSubscribeNodeGroupChangedDelegate == null)) {
                this.onEndCatalogSubscribeNodeGroupChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndCatalogSubscribeNodeGroupChanged);
            }
            if ((this.onCatalogSubscribeNodeGroupChangedCompletedDelegate == null)) {
                this.onCatalogSubscribeNodeGroupChangedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogSubscribeNodeGroupChangedCompleted);
            }
            // Boxes subscribe as element 0, the position that
            // OnBeginCatalogSubscribeNodeGroupChanged unboxes, then starts the call through
            // InvokeAsync.
            base.InvokeAsync(this.onBeginCatalogSubscribeNodeGroupChangedDelegate, new object[] {
                        subscribe}, this.onEndCatalogSubscribeNodeGroupChangedDelegate, this.onCatalogSubscribeNodeGroupChangedCompletedDelegate, userState);
        }
    }
}
