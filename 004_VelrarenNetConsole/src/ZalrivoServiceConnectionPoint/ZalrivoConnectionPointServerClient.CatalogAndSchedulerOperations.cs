/*
 * Exposes the catalog and scheduler operations of a duplex service contract in two forms: explicit
 * Begin/End interface methods that forward straight to the channel, and event-based XxxAsync
 * methods. Each XxxAsync call builds three delegates on first use and hands them to
 * ClientBase.InvokeAsync. InvokeAsync runs the OnBegin helper, then calls the OnEnd helper when
 * the operation finishes to pack any return value into an object array. It then posts the
 * OnCompleted helper to the synchronization context captured at the call. That helper wraps the
 * outcome in AsyncCompletedEventArgs or a typed subclass and raises the matching event if a
 * handler is attached.
 */
namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    using System;
    
    
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        /// <summary>
        /// Explicit interface member, so it is reachable only through an
        /// IZalrivoConnectionPointServer reference, and the Advanced setting hides it from default
        /// IntelliSense listings. It completes the node update by passing the IAsyncResult from the
        /// matching Begin call to the channel, which throws any fault the operation raised.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndCatalogUpdateNode(System.IAsyncResult result) {
            base.Channel.EndCatalogUpdateNode(result);
        }
        
        /// <summary>
        /// Begin delegate handed to InvokeAsync. inValues is the one-element array built in
        /// CatalogUpdateNodeAsync, so index 0 holds whatever node the caller passed, null included.
        /// The call goes through an interface cast because the Begin method is implemented
        /// explicitly and is not visible on this class directly.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogUpdateNode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Called first on every event-based path in this class, before the channel is touched,
            // so it runs once per XxxAsync call.
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.Node updatedNode = ((Velraren.Zalrivo.Model.Node)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogUpdateNode(updatedNode, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate that InvokeAsync calls once the operation finishes. The operation returns
        /// nothing, so this returns null and the completed args carry no results. An exception
        /// thrown by the End call is caught by InvokeAsync and surfaces as Error on the completed
        /// event instead of propagating to the caller.
        /// </summary>
        private object[] OnEndCatalogUpdateNode(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndCatalogUpdateNode(result);
            return null;
        }
        
        /// <summary>
        /// Completion callback that InvokeAsync posts to the synchronization context captured when
        /// CatalogUpdateNodeAsync ran, so a call made on a UI thread raises its event on that
        /// thread. state is the InvokeAsyncCompletedEventArgs that InvokeAsync built.
        /// </summary>
        private void OnCatalogUpdateNodeCompleted(object state) {
            // With no handler attached, the outcome and any error are dropped silently.
            if ((this.catalogUpdateNodeCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // Rewraps only Error, Cancelled and UserState in a plain AsyncCompletedEventArgs,
                // since there are no results to expose. Handlers must check Error to learn whether
                // the update went through.
                this.catalogUpdateNodeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so handlers see null in UserState and
        /// cannot tell overlapping calls apart by it.
        /// </summary>
        public void CatalogUpdateNodeAsync(Velraren.Zalrivo.Model.Node updatedNode) {
            this.CatalogUpdateNodeAsync(updatedNode, null);
        }
        
        /// <summary>
        /// Event-based entry point that returns at once; the outcome arrives later through the
        /// node-update completed event. userState is carried unchanged to the handler's UserState.
        /// </summary>
        public void CatalogUpdateNodeAsync(Velraren.Zalrivo.Model.Node updatedNode, object userState) {
            // The begin, end and completion delegates are created on the first call and kept in
            // fields, so later calls reuse the same instances rather than allocating new ones.
            if ((this.onBeginCatalogUpdateNodeDelegate == null)) {
                this.onBeginCatalogUpdateNodeDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginCatalogUpdateNode);
            }
            if ((this.onEndCatalogUpdateNodeDelegate == null)) {
                this.onEndCatalogUpdateNodeDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndCatalogUpdateNode);
            }
            if ((this.onCatalogUpdateNodeCompletedDelegate == null)) {
                this.onCatalogUpdateNodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogUpdateNodeCompleted);
            }
            // The argument is packed into a one-element array whose position must match the index
            // read in OnBeginCatalogUpdateNode. Adding a parameter here means adding the matching
            // read there, in the same order.
            base.InvokeAsync(this.onBeginCatalogUpdateNodeDelegate, new object[] {
                        updatedNode}, this.onEndCatalogUpdateNodeDelegate, this.onCatalogUpdateNodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Starts a node-group update directly on the channel. The caller owns the returned
        /// IAsyncResult and must pass it to EndCatalogUpdateNodeGroup to finish the call and
        /// observe any fault.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogUpdateNodeGroup(Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCatalogUpdateNodeGroup(updatedNodeGroup, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndCatalogUpdateNodeGroup(System.IAsyncResult result) {
            base.Channel.EndCatalogUpdateNodeGroup(result);
        }
        
        /// <summary>
        /// Unpacks the group from index 0 of the array built in CatalogUpdateNodeGroupAsync and
        /// starts the call through the explicit interface method, the same pattern as the node
        /// update.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogUpdateNodeGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup = ((Velraren.Zalrivo.Model.NodeGroup)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogUpdateNodeGroup(updatedNodeGroup, callback, asyncState);
        }
        
        /// <summary>
        /// There is no return value, so null goes back to InvokeAsync and the completed event
        /// carries no results.
        /// </summary>
        private object[] OnEndCatalogUpdateNodeGroup(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndCatalogUpdateNodeGroup(result);
            return null;
        }
        
        /// <summary>
        /// Raised on the context captured at the Async call, and skipped entirely when no handler
        /// is registered.
        /// </summary>
        private void OnCatalogUpdateNodeGroupCompleted(object state) {
            if ((this.catalogUpdateNodeGroupCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.catalogUpdateNodeGroupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState to the two-argument overload.
        /// </summary>
        public void CatalogUpdateNodeGroupAsync(Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup) {
            this.CatalogUpdateNodeGroupAsync(updatedNodeGroup, null);
        }
        
        /// <summary>
        /// Creates and caches the begin, end and completion delegates for node-group updates on
        /// first use, each bound to this instance's helpers, then starts the call.
        /// </summary>
        public void CatalogUpdateNodeGroupAsync(Velraren.Zalrivo.Model.NodeGroup updatedNodeGroup, object userState) {
            if ((this.onBeginCatalogUpdateNodeGroupDelegate == null)) {
                this.onBeginCatalogUpdateNodeGroupDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginCatalogUpdateNodeGroup);
            }
            if ((this.onEndCatalogUpdateNodeGroupDelegate == null)) {
                this.onEndCatalogUpdateNodeGroupDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndCatalogUpdateNodeGroup);
            }
            if ((this.onCatalogUpdateNodeGroupCompletedDelegate == null)) {
                this.onCatalogUpdateNodeGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogUpdateNodeGroupCompleted);
            }
            base.InvokeAsync(this.onBeginCatalogUpdateNodeGroupDelegate, new object[] {
                        updatedNodeGroup}, this.onEndCatalogUpdateNodeGroupDelegate, this.onCatalogUpdateNodeGroupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Starts a subscription change on the channel, forwarding the bool unchanged. The call
        /// itself returns no value.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogSubscribeNodeChanged(bool subscribe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCatalogSubscribeNodeChanged(subscribe, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndCatalogSubscribeNodeChanged(System.IAsyncResult result) {
            base.Channel.EndCatalogSubscribeNodeChanged(result);
        }
        
        /// <summary>
        /// inValues[0] holds the boxed bool built in CatalogSubscribeNodeChangedAsync, and the cast
        /// unboxes it. For example, CatalogSubscribeNodeChangedAsync(false) packs {false}, and this
        /// helper forwards subscribe = false.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogSubscribeNodeChanged(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            bool subscribe = ((bool)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogSubscribeNodeChanged(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the subscription call and returns null, since there is no result to pass on.
        /// </summary>
        private object[] OnEndCatalogSubscribeNodeChanged(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndCatalogSubscribeNodeChanged(result);
            return null;
        }
        
        /// <summary>
        /// A plain AsyncCompletedEventArgs is enough because the call returns nothing. A failed
        /// subscription change shows up only in Error.
        /// </summary>
        private void OnCatalogSubscribeNodeChangedCompleted(object state) {
            if ((this.catalogSubscribeNodeChangedCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.catalogSubscribeNodeChangedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Omits userState, which then reaches the handler as null.
        /// </summary>
        public void CatalogSubscribeNodeChangedAsync(bool subscribe) {
            this.CatalogSubscribeNodeChangedAsync(subscribe, null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate caching as the other Async methods, and boxes the bool into
        /// the argument array passed to InvokeAsync.
        /// </summary>
        public void CatalogSubscribeNodeChangedAsync(bool subscribe, object userState) {
            if ((this.onBeginCatalogSubscribeNodeChangedDelegate == null)) {
                this.onBeginCatalogSubscribeNodeChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginCatalogSubscribeNodeChanged);
            }
            if ((this.onEndCatalogSubscribeNodeChangedDelegate == null)) {
                this.onEndCatalogSubscribeNodeChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndCatalogSubscribeNodeChanged);
            }
            if ((this.onCatalogSubscribeNodeChangedCompletedDelegate == null)) {
                this.onCatalogSubscribeNodeChangedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogSubscribeNodeChangedCompleted);
            }
            base.InvokeAsync(this.onBeginCatalogSubscribeNodeChangedDelegate, new object[] {
                        subscribe}, this.onEndCatalogSubscribeNodeChangedDelegate, this.onCatalogSubscribeNodeChangedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Requests every node group with no input; the collection comes back from the End
        /// counterpart.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogGetNodeGroups(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCatalogGetNodeGroups(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.NodeGroup> IZalrivoConnectionPointServer.EndCatalogGetNodeGroups(System.IAsyncResult result) {
            return base.Channel.EndCatalogGetNodeGroups(result);
        }
        
        /// <summary>
        /// inValues is null here because CatalogGetNodeGroupsAsync passes null, so it must not be
        /// indexed.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogGetNodeGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogGetNodeGroups(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned collection as the single element of the results array. The typed
        /// completed args receive that array as Results, so the collection lives at index 0.
        /// </summary>
        private object[] OnEndCatalogGetNodeGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.NodeGroup> retVal = ((IZalrivoConnectionPointServer)(this)).EndCatalogGetNodeGroups(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the void operations, this builds a CatalogGetNodeGroupsCompletedEventArgs from
        /// e.Results so handlers can reach the collection. If the End call threw, Error is set and
        /// Results is null.
        /// </summary>
        private void OnCatalogGetNodeGroupsCompleted(object state) {
            if ((this.catalogGetNodeGroupsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.catalogGetNodeGroupsCompleted(this, new CatalogGetNodeGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the node-group query with a null userState.
        /// </summary>
        public void CatalogGetNodeGroupsAsync() {
            this.CatalogGetNodeGroupsAsync(null);
        }
        
        /// <summary>
        /// Passes null instead of an argument array because the operation takes no inputs and the
        /// begin helper never reads them.
        /// </summary>
        public void CatalogGetNodeGroupsAsync(object userState) {
            if ((this.onBeginCatalogGetNodeGroupsDelegate == null)) {
                this.onBeginCatalogGetNodeGroupsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginCatalogGetNodeGroups);
            }
            if ((this.onEndCatalogGetNodeGroupsDelegate == null)) {
                this.onEndCatalogGetNodeGroupsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndCatalogGetNodeGroups);
            }
            if ((this.onCatalogGetNodeGroupsCompletedDelegate == null)) {
                this.onCatalogGetNodeGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogGetNodeGroupsCompleted);
            }
            // Returns immediately, and the collection is delivered only through the completed
            // event.
            base.InvokeAsync(this.onBeginCatalogGetNodeGroupsDelegate, null, this.onEndCatalogGetNodeGroupsDelegate, this.onCatalogGetNodeGroupsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches the shield list directly from the channel; it must be paired with EndGetShields.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetShields(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetShields(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection read from the reply, and throws if the call faulted.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Shield> IZalrivoConnectionPointServer.EndGetShields(System.IAsyncResult result) {
            return base.Channel.EndGetShields(result);
        }
        
        /// <summary>
        /// The operation takes no inputs, so inValues is ignored and only the callback and state
        /// from InvokeAsync are forwarded.
        /// </summary>
        private System.IAsyncResult OnBeginGetShields(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetShields(callback, asyncState);
        }
        
        /// <summary>
        /// Packs the shield collection as element 0 of the results array for
        /// GetShieldsCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetShields(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Shield> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetShields(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds the typed args from e.Results and raises the shields event on the captured
        /// context, but only when a handler is attached.
        /// </summary>
        private void OnGetShieldsCompleted(object state) {
            if ((this.getShieldsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.getShieldsCompleted(this, new GetShieldsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// userState defaults to null.
        /// </summary>
        public void GetShieldsAsync() {
            this.GetShieldsAsync(null);
        }
        
        /// <summary>
        /// Passes a null argument array because the shields query takes no parameters. The
        /// delegates are created once and then reused.
        /// </summary>
        public void GetShieldsAsync(object userState) {
            if ((this.onBeginGetShieldsDelegate == null)) {
                this.onBeginGetShieldsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetShields);
            }
            if ((this.onEndGetShieldsDelegate == null)) {
                this.onEndGetShieldsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetShields);
            }
            if ((this.onGetShieldsCompletedDelegate == null)) {
                this.onGetShieldsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetShieldsCompleted);
            }
            base.InvokeAsync(this.onBeginGetShieldsDelegate, null, this.onEndGetShieldsDelegate, this.onGetShieldsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins the operating-system list request on the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetOperatingSystems(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOperatingSystems(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.OperatingSystem> IZalrivoConnectionPointServer.EndGetOperatingSystems(System.IAsyncResult result) {
            return base.Channel.EndGetOperatingSystems(result);
        }
        
        /// <summary>
        /// Ignores inValues, which GetOperatingSystemsAsync passes as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetOperatingSystems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetOperatingSystems(callback, asyncState);
        }
        
        /// <summary>
        /// Returns a one-element results array holding the collection.
        /// </summary>
        private object[] OnEndGetOperatingSystems(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.OperatingSystem> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetOperatingSystems(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The typed completion args give handlers access to the list; on failure Error is set and
        /// Results is null.
        /// </summary>
        private void OnGetOperatingSystemsCompleted(object state) {
            if ((this.getOperatingSystemsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.getOperatingSystemsCompleted(this, new GetOperatingSystemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetOperatingSystemsAsync() {
            this.GetOperatingSystemsAsync(null);
        }
        
        /// <summary>
        /// Same three-delegate setup as the other parameterless queries, with null inputs.
        /// </summary>
        public void GetOperatingSystemsAsync(object userState) {
            if ((this.onBeginGetOperatingSystemsDelegate == null)) {
                this.onBeginGetOperatingSystemsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetOperatingSystems);
            }
            if ((this.onEndGetOperatingSystemsDelegate == null)) {
                this.onEndGetOperatingSystemsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetOperatingSystems);
            }
            if ((this.onGetOperatingSystemsCompletedDelegate == null)) {
                this.onGetOperatingSystemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOperatingSystemsCompleted);
            }
            base.InvokeAsync(this.onBeginGetOperatingSystemsDelegate, null, this.onEndGetOperatingSystemsDelegate, this.onGetOperatingSystemsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the job to be saved and begins the call; the bool outcome is read by
        /// EndSchedulerSaveJob.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerSaveJob(Velraren.Zalrivo.Model.Job savedJob, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerSaveJob(savedJob, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the bool from the service reply. A faulted call throws here rather than
        /// returning false.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IZalrivoConnectionPointServer.EndSchedulerSaveJob(System.IAsyncResult result) {
            return base.Channel.EndSchedulerSaveJob(result);
        }
        
        /// <summary>
        /// Unpacks the job from index 0 of the array built in SchedulerSaveJobAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerSaveJob(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.Job savedJob = ((Velraren.Zalrivo.Model.Job)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerSaveJob(savedJob, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the bool as the single results element, so SchedulerSaveJobCompletedEventArgs
        /// receives {retVal}. For example, a reply of true becomes new object[] { true }.
        /// </summary>
        private object[] OnEndSchedulerSaveJob(System.IAsyncResult result) {
            bool retVal = ((IZalrivoConnectionPointServer)(this)).EndSchedulerSaveJob(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the save-job event with typed args built from the results. Handlers should test
        /// Error first, since Results is null when the End call threw.
        /// </summary>
        private void OnSchedulerSaveJobCompleted(object state) {
            if ((this.schedulerSaveJobCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.schedulerSaveJobCompleted(this, new SchedulerSaveJobCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SchedulerSaveJobAsync(Velraren.Zalrivo.Model.Job savedJob) {
            this.SchedulerSaveJobAsync(savedJob, null);
        }
        
        /// <summary>
        /// Caches the save-job delegates on first use and packs the job into a one-element array,
        /// matching the index OnBeginSchedulerSaveJob reads.
        /// </summary>
        public void SchedulerSaveJobAsync(Velraren.Zalrivo.Model.Job savedJob, object userState) {
            if ((this.onBeginSchedulerSaveJobDelegate == null)) {
                this.onBeginSchedulerSaveJobDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginSchedulerSaveJob);
            }
            if ((this.onEndSchedulerSaveJobDelegate == null)) {
                this.onEndSchedulerSaveJobDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndSchedulerSaveJob);
            }
            if ((this.onSchedulerSaveJobCompletedDelegate == null)) {
                this.onSchedulerSaveJobCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerSaveJobCompleted);
            }
            base.InvokeAsync(this.onBeginSchedulerSaveJobDelegate, new object[] {
                        savedJob}, this.onEndSchedulerSaveJobDelegate, this.onSchedulerSaveJobCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins a delete for the given job; as with save, the reply is a bool read by the End
        /// method.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerDeleteJob(Velraren.Zalrivo.Model.Job deletedJob, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerDeleteJob(deletedJob, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IZalrivoConnectionPointServer.EndSchedulerDeleteJob(System.IAsyncResult result) {
            return base.Channel.EndSchedulerDeleteJob(result);
        }
        
        /// <summary>
        /// Index 0 holds the job passed to SchedulerDeleteJobAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerDeleteJob(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.Job deletedJob = ((Velraren.Zalrivo.Model.Job)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerDeleteJob(deletedJob, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the bool reply as {retVal} for the typed completed args.
        /// </summary>
        private object[] OnEndSchedulerDeleteJob(System.IAsyncResult result) {
            bool retVal = ((IZalrivoConnectionPointServer)(this)).EndSchedulerDeleteJob(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Fires only when a handler is attached; otherwise the delete outcome is discarded.
        /// </summary>
        private void OnSchedulerDeleteJobCompleted(object state) {
            if ((this.schedulerDeleteJobCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.schedulerDeleteJobCompleted(this, new SchedulerDeleteJobCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SchedulerDeleteJobAsync(Velraren.Zalrivo.Model.Job deletedJob) {
            this.SchedulerDeleteJobAsync(deletedJob, null);
        }
        
        /// <summary>
        /// Same caching and argument packing as SchedulerSaveJobAsync, bound to the delete helpers.
        /// </summary>
        public void SchedulerDeleteJobAsync(Velraren.Zalrivo.Model.Job deletedJob, object userState) {
            if ((this.onBeginSchedulerDeleteJobDelegate == null)) {
                this.onBeginSchedulerDeleteJobDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginSchedulerDeleteJob);
            }
            if ((this.onEndSchedulerDeleteJobDelegate == null)) {
                this.onEndSchedulerDeleteJobDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndSchedulerDeleteJob);
            }
            if ((this.onSchedulerDeleteJobCompletedDelegate == null)) {
                this.onSchedulerDeleteJobCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerDeleteJobCompleted);
            }
            base.InvokeAsync(this.onBeginSchedulerDeleteJobDelegate, new object[] {
                        deletedJob}, this.onEndSchedulerDeleteJobDelegate, this.onSchedulerDeleteJobCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begins a change to the job-change subscription, forwarding the bool unchanged.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerSubscribeJobsChanged(bool subscribe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerSubscribeJobsChanged(subscribe, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndSchedulerSubscribeJobsChanged(System.IAsyncResult result) {
            base.Channel.EndSchedulerSubscribeJobsChanged(result);
        }
        
        /// <summary>
        /// Unboxes the bool from index 0 of the array built in SchedulerSubscribeJobsChangedAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerSubscribeJobsChanged(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            bool subscribe = ((bool)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerSubscribeJobsChanged(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// The operation is void, so the results are null.
        /// </summary>
        private object[] OnEndSchedulerSubscribeJobsChanged(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndSchedulerSubscribeJobsChanged(result);
            return null;
        }
        
        /// <summary>
        /// Only error, cancellation and user state reach handlers, since the call has no result.
        /// </summary>
        private void OnSchedulerSubscribeJobsChangedCompleted(object state) {
            if ((this.schedulerSubscribeJobsChangedCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.schedulerSubscribeJobsChangedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// userState is null.
        /// </summary>
        public void SchedulerSubscribeJobsChangedAsync(bool subscribe) {
            this.SchedulerSubscribeJobsChangedAsync(subscribe, null);
        }
        
        /// <summary>
        /// Boxes the bool into the argument array; the delegates are created on first use.
        /// </summary>
        public void SchedulerSubscribeJobsChangedAsync(bool subscribe, object userState) {
            if ((this.onBeginSchedulerSubscribeJobsChangedDelegate == null)) {
                this.onBeginSchedulerSubscribeJobsChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginSchedulerSubscribeJobsChanged);
            }
            if ((this.onEndSchedulerSubscribeJobsChangedDelegate == null)) {
                this.onEndSchedulerSubscribeJobsChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndSchedulerSubscribeJobsChanged);
            }
            if ((this.onSchedulerSubscribeJobsChangedCompletedDelegate == null)) {
                this.onSchedulerSubscribeJobsChangedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerSubscribeJobsChangedCompleted);
            }
            base.InvokeAsync(this.onBeginSchedulerSubscribeJobsChangedDelegate, new object[] {
                        subscribe}, this.onEndSchedulerSubscribeJobsChangedDelegate, this.onSchedulerSubscribeJobsChangedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Requests the job type family names, which the End method returns as a collection of
        /// strings.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerGetJobTypeFamilies(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerGetJobTypeFamilies(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> IZalrivoConnectionPointServer.EndSchedulerGetJobTypeFamilies(System.IAsyncResult result) {
            return base.Channel.EndSchedulerGetJobTypeFamilies(result);
        }
        
        /// <summary>
        /// The operation is parameterless, so inValues is not read.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerGetJobTypeFamilies(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerGetJobTypeFamilies(callback, asyncState);
        }
        
        /// <summary>
        /// Places the string collection at index 0 of the results.
        /// </summary>
        private object[] OnEndSchedulerGetJobTypeFamilies(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((IZalrivoConnectionPointServer)(this)).EndSchedulerGetJobTypeFamilies(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The typed args expose the names from e.Results; when Error is set, Results is null.
        /// </summary>
        private void OnSchedulerGetJobTypeFamiliesCompleted(object state) {
            if ((this.schedulerGetJobTypeFamiliesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.schedulerGetJobTypeFamiliesCompleted(this, new SchedulerGetJobTypeFamiliesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SchedulerGetJobTypeFamiliesAsync() {
            this.SchedulerGetJobTypeFamiliesAsync(null);
        }
        
        /// <summary>
        /// Passes null inputs because the operation takes none; the delegates are built once and
        /// reused on every later call.
        /// </summary>
        public void SchedulerGetJobTypeFamiliesAsync(object userState) {
            if ((this.onBeginSchedulerGetJobTypeFamiliesDelegate == null)) {
                this.onBeginSchedulerGetJobTypeFamiliesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginSchedulerGetJobTypeFamilies);
            }
            if ((this.onEndSchedulerGetJobTypeFamiliesDelegate == null)) {
                this.onEndSchedulerGetJobTypeFamiliesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndSchedulerGetJobTypeFamilies);
            }
            if ((this.onSchedulerGetJobTypeFamiliesCompletedDelegate == null)) {
                this.onSchedulerGetJobTypeFamiliesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerGetJobTypeFamiliesCompleted);
            }
            base.InvokeAsync(this.onBeginSchedulerGetJobTypeFamiliesDelegate, null, this.onEndSchedulerGetJobTypeFamiliesDelegate, this.onSchedulerGetJobTypeFamiliesCompletedDelegate, userState);
        }
    }
}
