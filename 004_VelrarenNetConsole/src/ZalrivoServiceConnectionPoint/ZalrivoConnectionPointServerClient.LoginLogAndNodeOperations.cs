/*
 * Gives callers event-based asynchronous access to a duplex WCF service: node sessions of a job,
 * product info, log file listing and packing, node updates and removals, system message sources,
 * login, localized enum texts and a dashboard status subscription. A public Async call caches
 * three delegates, packs its arguments into an object array and hands everything to
 * ClientBase.InvokeAsync. InvokeAsync runs the OnBegin adapter, which unpacks the array by index.
 * When the reply arrives, it runs the OnEnd adapter, which wraps any return value in a one-element
 * array. The completion callback is then posted with that array and any error, and it raises the
 * matching Completed event if a handler is attached. Each Async method must pack arguments in the
 * same index order that its OnBegin adapter reads them.
 */
namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    using System;
    using Velraren.Zalrivo.Model;
    
    
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        /// <summary>
        /// Every operation here has three layers. This explicit interface member forwards to the
        /// channel. The private OnBegin/OnEnd pair adapts it to the object[] shape that
        /// ClientBase.InvokeAsync expects. The public Async method and its Completed event are what
        /// callers use. The Advanced attribute hides the Begin/End pair from IntelliSense, and this
        /// class reaches it only through a cast to IZalrivoConnectionPointServer.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetNodeSessionsByJobSessionId(System.Guid jobSessionId, System.AsyncCallback callback, object asyncState) {
            // Passes the arguments straight to the channel proxy that DuplexClientBase owns. The
            // callback and asyncState come from InvokeAsync and must go through unchanged, so that
            // InvokeAsync's own completion path runs when the reply arrives.
            return base.Channel.BeginGetNodeSessionsByJobSessionId(jobSessionId, callback, asyncState);
        }
        
        /// <summary>
        /// Called from OnEndGetNodeSessionsByJobSessionId with the IAsyncResult that the Begin call
        /// returned. A service fault or communication error is thrown from this call, and
        /// InvokeAsync catches it and reports it as the event args Error instead of letting it
        /// escape.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobNodeSessionDataItem> IZalrivoConnectionPointServer.EndGetNodeSessionsByJobSessionId(System.IAsyncResult result) {
            return base.Channel.EndGetNodeSessionsByJobSessionId(result);
        }
        
        /// <summary>
        /// inValues is the array built in GetNodeSessionsByJobSessionIdAsync. Index 0 must hold a
        /// boxed Guid, because the unboxing cast below throws for any other content.
        /// </summary>
        private System.IAsyncResult OnBeginGetNodeSessionsByJobSessionId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Runs first, before any channel call, as it does at the start of every OnBegin
            // adapter in this class.
            this.VerifyCallbackEvents();
            System.Guid jobSessionId = ((System.Guid)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetNodeSessionsByJobSessionId(jobSessionId, callback, asyncState);
        }
        
        /// <summary>
        /// EndOperationDelegate must return object[], so the collection is wrapped in a one-element
        /// array. InvokeAsync stores this array as e.Results, which leaves the returned collection
        /// at index 0 for the completion handler.
        /// </summary>
        private object[] OnEndGetNodeSessionsByJobSessionId(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobNodeSessionDataItem> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetNodeSessionsByJobSessionId(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// state is the InvokeAsyncCompletedEventArgs that InvokeAsync posts, carrying Results,
        /// Error, Cancelled and the caller's userState. InvokeAsync posts it through the
        /// AsyncOperation created when the Async method was called. On a thread with a
        /// synchronization context, such as a UI thread, this handler therefore runs back on that
        /// thread.
        /// </summary>
        private void OnGetNodeSessionsByJobSessionIdCompleted(object state) {
            // If no handler is attached, the result and any error are dropped here without notice.
            // A subscriber must be attached before the reply arrives in order to see it.
            if ((this.getNodeSessionsByJobSessionIdCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is passed on whole, as returned by OnEndGetNodeSessionsByJobSessionId.
                // When the End step threw, there is no result array, so handlers should check
                // Error before reading the collection.
                this.getNodeSessionsByJobSessionIdCompleted(this, new GetNodeSessionsByJobSessionIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so UserState in the completed args is null.
        /// </summary>
        public void GetNodeSessionsByJobSessionIdAsync(System.Guid jobSessionId) {
            this.GetNodeSessionsByJobSessionIdAsync(jobSessionId, null);
        }
        
        /// <summary>
        /// The three delegates are created on the first call and kept in fields, so later calls on
        /// the same client reuse the same instances. Each operation in this class caches its
        /// delegates this way.
        /// </summary>
        public void GetNodeSessionsByJobSessionIdAsync(System.Guid jobSessionId, object userState) {
            if ((this.onBeginGetNodeSessionsByJobSessionIdDelegate == null)) {
                this.onBeginGetNodeSessionsByJobSessionIdDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetNodeSessionsByJobSessionId);
            }
            if ((this.onEndGetNodeSessionsByJobSessionIdDelegate == null)) {
                this.onEndGetNodeSessionsByJobSessionIdDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetNodeSessionsByJobSessionId);
            }
            if ((this.onGetNodeSessionsByJobSessionIdCompletedDelegate == null)) {
                this.onGetNodeSessionsByJobSessionIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNodeSessionsByJobSessionIdCompleted);
            }
            // This one-element array is the only way jobSessionId reaches
            // OnBeginGetNodeSessionsByJobSessionId. InvokeAsync returns without waiting, and the
            // collection arrives later through the completed event. userState is passed through to
            // the args unchanged, so a caller with several lookups in flight can, for example,
            // pass the Guid itself as userState to tell the replies apart.
            base.InvokeAsync(this.onBeginGetNodeSessionsByJobSessionIdDelegate, new object[] {
                        jobSessionId}, this.onEndGetNodeSessionsByJobSessionIdDelegate, this.onGetNodeSessionsByJobSessionIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no operation arguments, only the callback and state that InvokeAsync supplies.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetZalrivoProductInfo(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetZalrivoProductInfo(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the ZalrivoProductInfo from the channel as is. A fault thrown here ends up in
        /// e.Error of the completed event.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ZalrivoProductInfo IZalrivoConnectionPointServer.EndGetZalrivoProductInfo(System.IAsyncResult result) {
            return base.Channel.EndGetZalrivoProductInfo(result);
        }
        
        /// <summary>
        /// inValues is null for this operation and is never read here. Reading it would throw
        /// NullReferenceException.
        /// </summary>
        private System.IAsyncResult OnBeginGetZalrivoProductInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetZalrivoProductInfo(callback, asyncState);
        }
        
        /// <summary>
        /// Uses the same one-element packing as the node-session call, so the product info sits at
        /// index 0 of e.Results.
        /// </summary>
        private object[] OnEndGetZalrivoProductInfo(System.IAsyncResult result) {
            ZalrivoProductInfo retVal = ((IZalrivoConnectionPointServer)(this)).EndGetZalrivoProductInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetZalrivoProductInfoCompletedEventArgs from the same four parts as the other
        /// operations that return a value, and only when a handler is attached.
        /// </summary>
        private void OnGetZalrivoProductInfoCompleted(object state) {
            if ((this.getZalrivoProductInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.getZalrivoProductInfoCompleted(this, new GetZalrivoProductInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void GetZalrivoProductInfoAsync() {
            this.GetZalrivoProductInfoAsync(null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, as every Async method here does.
        /// </summary>
        public void GetZalrivoProductInfoAsync(object userState) {
            if ((this.onBeginGetZalrivoProductInfoDelegate == null)) {
                this.onBeginGetZalrivoProductInfoDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetZalrivoProductInfo);
            }
            if ((this.onEndGetZalrivoProductInfoDelegate == null)) {
                this.onEndGetZalrivoProductInfoDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetZalrivoProductInfo);
            }
            if ((this.onGetZalrivoProductInfoCompletedDelegate == null)) {
                this.onGetZalrivoProductInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZalrivoProductInfoCompleted);
            }
            // There are no arguments, so inValues is null. OnBeginGetZalrivoProductInfo never reads
            // it, and any operation that gains a parameter must start passing an array here.
            base.InvokeAsync(this.onBeginGetZalrivoProductInfoDelegate, null, this.onEndGetZalrivoProductInfoDelegate, this.onGetZalrivoProductInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Like the product-info call, takes only the callback and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetLogFiles(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLogFiles(callback, asyncState);
        }
        
        /// <summary>
        /// Returns an ObservableCollection&lt;LogFileInfo&gt;, the same type PackLogFilesAsync
        /// accepts. A list received here can therefore be handed back for packing without
        /// conversion.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<LogFileInfo> IZalrivoConnectionPointServer.EndGetLogFiles(System.IAsyncResult result) {
            return base.Channel.EndGetLogFiles(result);
        }
        
        /// <summary>
        /// inValues is null here and is left unread.
        /// </summary>
        private System.IAsyncResult OnBeginGetLogFiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetLogFiles(callback, asyncState);
        }
        
        /// <summary>
        /// Places the log file collection at index 0 of the array that becomes e.Results.
        /// </summary>
        private object[] OnEndGetLogFiles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<LogFileInfo> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetLogFiles(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetLogFilesCompleted only when a handler is attached. Otherwise the list, or the
        /// error, is discarded.
        /// </summary>
        private void OnGetLogFilesCompleted(object state) {
            if ((this.getLogFilesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.getLogFilesCompleted(this, new GetLogFilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void GetLogFilesAsync() {
            this.GetLogFilesAsync(null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate caching as the other operations.
        /// </summary>
        public void GetLogFilesAsync(object userState) {
            if ((this.onBeginGetLogFilesDelegate == null)) {
                this.onBeginGetLogFilesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetLogFiles);
            }
            if ((this.onEndGetLogFilesDelegate == null)) {
                this.onEndGetLogFilesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetLogFiles);
            }
            if ((this.onGetLogFilesCompletedDelegate == null)) {
                this.onGetLogFilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLogFilesCompleted);
            }
            // Same shape as GetZalrivoProductInfoAsync: no arguments are packed, and the LogFileInfo
            // collection arrives through GetLogFilesCompleted.
            base.InvokeAsync(this.onBeginGetLogFilesDelegate, null, this.onEndGetLogFilesDelegate, this.onGetLogFilesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes two operation arguments, the log file collection and the User, and forwards both
        /// unchanged to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginPackLogFiles(System.Collections.ObjectModel.ObservableCollection<LogFileInfo> logFiles, Velraren.Zalrivo.Model.User me, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPackLogFiles(logFiles, me, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no result, but End must still be called to finish the call. It is also
        /// where a service fault is thrown.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndPackLogFiles(System.IAsyncResult result) {
            base.Channel.EndPackLogFiles(result);
        }
        
        /// <summary>
        /// Reads logFiles at index 0 and me at index 1, matching the order packed in
        /// PackLogFilesAsync. If the two were swapped, the first cast would throw
        /// InvalidCastException. A null element passes these reference casts and reaches the
        /// channel as null.
        /// </summary>
        private System.IAsyncResult OnBeginPackLogFiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Collections.ObjectModel.ObservableCollection<LogFileInfo> logFiles = ((System.Collections.ObjectModel.ObservableCollection<LogFileInfo>)(inValues[0]));
            Velraren.Zalrivo.Model.User me = ((Velraren.Zalrivo.Model.User)(inValues[1]));
            return ((IZalrivoConnectionPointServer)(this)).BeginPackLogFiles(logFiles, me, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is nothing to pass on. InvokeAsync then has no Results, which
        /// is why the completion handler below builds a plain AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndPackLogFiles(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndPackLogFiles(result);
            return null;
        }
        
        /// <summary>
        /// The completion carries only Error, Cancelled and UserState, because the operation
        /// returns nothing.
        /// </summary>
        private void OnPackLogFilesCompleted(object state) {
            if ((this.packLogFilesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers learn of success only by Error being null and Cancelled being false.
                this.packLogFilesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void PackLogFilesAsync(System.Collections.ObjectModel.ObservableCollection<LogFileInfo> logFiles, Velraren.Zalrivo.Model.User me) {
            this.PackLogFilesAsync(logFiles, me, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use.
        /// </summary>
        public void PackLogFilesAsync(System.Collections.ObjectModel.ObservableCollection<LogFileInfo> logFiles, Velraren.Zalrivo.Model.User me, object userState) {
            if ((this.onBeginPackLogFilesDelegate == null)) {
                this.onBeginPackLogFilesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginPackLogFiles);
            }
            if ((this.onEndPackLogFilesDelegate == null)) {
                this.onEndPackLogFilesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndPackLogFiles);
            }
            if ((this.onPackLogFilesCompletedDelegate == null)) {
                this.onPackLogFilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPackLogFilesCompleted);
            }
            // The order here defines the indexes read in OnBeginPackLogFiles: logFiles goes to 0
            // and me to 1.
            base.InvokeAsync(this.onBeginPackLogFilesDelegate, new object[] {
                        logFiles,
                        me}, this.onEndPackLogFilesDelegate, this.onPackLogFilesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// UpdateNodes and RemoveNodes below have the same shape as PackLogFiles: a collection
        /// argument and no result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginUpdateNodes(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateNodes(nodes, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call and throws any service fault, which InvokeAsync turns into e.Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndUpdateNodes(System.IAsyncResult result) {
            base.Channel.EndUpdateNodes(result);
        }
        
        /// <summary>
        /// Index 0 must hold an ObservableCollection&lt;Node&gt;. A null collection passes the cast
        /// and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node>)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginUpdateNodes(nodes, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because UpdateNodes returns nothing, so e.Results stays empty.
        /// </summary>
        private object[] OnEndUpdateNodes(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndUpdateNodes(result);
            return null;
        }
        
        /// <summary>
        /// Raises UpdateNodesCompleted with only Error, Cancelled and UserState, and only when a
        /// handler is attached.
        /// </summary>
        private void OnUpdateNodesCompleted(object state) {
            if ((this.updateNodesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.updateNodesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void UpdateNodesAsync(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes) {
            this.UpdateNodesAsync(nodes, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use.
        /// </summary>
        public void UpdateNodesAsync(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, object userState) {
            if ((this.onBeginUpdateNodesDelegate == null)) {
                this.onBeginUpdateNodesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginUpdateNodes);
            }
            if ((this.onEndUpdateNodesDelegate == null)) {
                this.onEndUpdateNodesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndUpdateNodes);
            }
            if ((this.onUpdateNodesCompletedDelegate == null)) {
                this.onUpdateNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateNodesCompleted);
            }
            // Packs nodes as the single element that OnBeginUpdateNodes reads at index 0.
            base.InvokeAsync(this.onBeginUpdateNodesDelegate, new object[] {
                        nodes}, this.onEndUpdateNodesDelegate, this.onUpdateNodesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the node collection to the channel's RemoveNodes, with the same argument shape
        /// as UpdateNodes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginRemoveNodes(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveNodes(nodes, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the removal call and throws any service fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndRemoveNodes(System.IAsyncResult result) {
            base.Channel.EndRemoveNodes(result);
        }
        
        /// <summary>
        /// Reads the collection from index 0, as packed by RemoveNodesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes = ((System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node>)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginRemoveNodes(nodes, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no result.
        /// </summary>
        private object[] OnEndRemoveNodes(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndRemoveNodes(result);
            return null;
        }
        
        /// <summary>
        /// Without a handler, the outcome of the removal, including a failure, goes unreported.
        /// </summary>
        private void OnRemoveNodesCompleted(object state) {
            if ((this.removeNodesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.removeNodesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void RemoveNodesAsync(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes) {
            this.RemoveNodesAsync(nodes, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use.
        /// </summary>
        public void RemoveNodesAsync(System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> nodes, object userState) {
            if ((this.onBeginRemoveNodesDelegate == null)) {
                this.onBeginRemoveNodesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginRemoveNodes);
            }
            if ((this.onEndRemoveNodesDelegate == null)) {
                this.onEndRemoveNodesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndRemoveNodes);
            }
            if ((this.onRemoveNodesCompletedDelegate == null)) {
                this.onRemoveNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveNodesCompleted);
            }
            // Packs nodes as the single element that OnBeginRemoveNodes reads at index 0.
            base.InvokeAsync(this.onBeginRemoveNodesDelegate, new object[] {
                        nodes}, this.onEndRemoveNodesDelegate, this.onRemoveNodesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no operation arguments.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetSystemMessageSources(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemMessageSources(callback, asyncState);
        }
        
        /// <summary>
        /// Returns an ObservableCollection&lt;string&gt; from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> IZalrivoConnectionPointServer.EndGetSystemMessageSources(System.IAsyncResult result) {
            return base.Channel.EndGetSystemMessageSources(result);
        }
        
        /// <summary>
        /// inValues is null and unread.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemMessageSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetSystemMessageSources(callback, asyncState);
        }
        
        /// <summary>
        /// Puts the string collection at index 0 of e.Results.
        /// </summary>
        private object[] OnEndGetSystemMessageSources(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetSystemMessageSources(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetSystemMessageSourcesCompleted only when a handler is attached.
        /// </summary>
        private void OnGetSystemMessageSourcesCompleted(object state) {
            if ((this.getSystemMessageSourcesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.getSystemMessageSourcesCompleted(this, new GetSystemMessageSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void GetSystemMessageSourcesAsync() {
            this.GetSystemMessageSourcesAsync(null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use.
        /// </summary>
        public void GetSystemMessageSourcesAsync(object userState) {
            if ((this.onBeginGetSystemMessageSourcesDelegate == null)) {
                this.onBeginGetSystemMessageSourcesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetSystemMessageSources);
            }
            if ((this.onEndGetSystemMessageSourcesDelegate == null)) {
                this.onEndGetSystemMessageSourcesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetSystemMessageSources);
            }
            if ((this.onGetSystemMessageSourcesCompletedDelegate == null)) {
                this.onGetSystemMessageSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemMessageSourcesCompleted);
            }
            // Passes null for inValues because the operation has no arguments, the same as the
            // product-info and log-file calls.
            base.InvokeAsync(this.onBeginGetSystemMessageSourcesDelegate, null, this.onEndGetSystemMessageSourcesDelegate, this.onGetSystemMessageSourcesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both strings go to the channel exactly as given, with no check or trimming on this side.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginLogin(string userName, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(userName, password, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the LoginInfo from the channel. A rejected call that faults surfaces here and is
        /// reported through e.Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoginInfo IZalrivoConnectionPointServer.EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }
        
        /// <summary>
        /// Reads userName at index 0 and password at index 1, matching the array in LoginAsync. The
        /// string casts accept null, so a null name or password reaches the channel as null.
        /// </summary>
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            string userName = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((IZalrivoConnectionPointServer)(this)).BeginLogin(userName, password, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the LoginInfo at index 0 of e.Results.
        /// </summary>
        private object[] OnEndLogin(System.IAsyncResult result) {
            LoginInfo retVal = ((IZalrivoConnectionPointServer)(this)).EndLogin(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises LoginCompleted only when a handler is attached. Otherwise the LoginInfo, or the
        /// error, is lost.
        /// </summary>
        private void OnLoginCompleted(object state) {
            if ((this.loginCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.loginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void LoginAsync(string userName, string password) {
            this.LoginAsync(userName, password, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use.
        /// </summary>
        public void LoginAsync(string userName, string password, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            // The order here fixes the indexes read in OnBeginLogin: userName goes to 0 and
            // password to 1. Swapping them would still pass the casts, because both are strings,
            // and the two values would silently change places.
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        userName,
                        password}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The culture string is passed on without parsing into a CultureInfo. Any string, for
        /// example "de-DE" or an empty one, reaches the service unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetLocalizedEnum(string culture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLocalizedEnum(culture, callback, asyncState);
        }
        
        /// <summary>
        /// Returns an ObservableCollection&lt;EnumLocalizationInfo&gt; from the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<EnumLocalizationInfo> IZalrivoConnectionPointServer.EndGetLocalizedEnum(System.IAsyncResult result) {
            return base.Channel.EndGetLocalizedEnum(result);
        }
        
        /// <summary>
        /// Reads culture from index 0. A null value passes the cast and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetLocalizedEnum(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            string culture = ((string)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetLocalizedEnum(culture, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the collection at index 0 of e.Results.
        /// </summary>
        private object[] OnEndGetLocalizedEnum(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<EnumLocalizationInfo> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetLocalizedEnum(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetLocalizedEnumCompleted only when a handler is attached.
        /// </summary>
        private void OnGetLocalizedEnumCompleted(object state) {
            if ((this.getLocalizedEnumCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.getLocalizedEnumCompleted(this, new GetLocalizedEnumCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void GetLocalizedEnumAsync(string culture) {
            this.GetLocalizedEnumAsync(culture, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use.
        /// </summary>
        public void GetLocalizedEnumAsync(string culture, object userState) {
            if ((this.onBeginGetLocalizedEnumDelegate == null)) {
                this.onBeginGetLocalizedEnumDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetLocalizedEnum);
            }
            if ((this.onEndGetLocalizedEnumDelegate == null)) {
                this.onEndGetLocalizedEnumDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetLocalizedEnum);
            }
            if ((this.onGetLocalizedEnumCompletedDelegate == null)) {
                this.onGetLocalizedEnumCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLocalizedEnumCompleted);
            }
            // Packs culture as the single element that OnBeginGetLocalizedEnum reads.
            base.InvokeAsync(this.onBeginGetLocalizedEnumDelegate, new object[] {
                        culture}, this.onEndGetLocalizedEnumDelegate, this.onGetLocalizedEnumCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The same operation is called with true or false. Only the subscribe flag differs between
        /// the two requests.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginDashboardSubscribeSystemStatusChanged(bool subscribe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDashboardSubscribeSystemStatusChanged(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the subscription call and throws any service fault. There is no result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndDashboardSubscribeSystemStatusChanged(System.IAsyncResult result) {
            base.Channel.EndDashboardSubscribeSystemStatusChanged(result);
        }
        
        /// <summary>
        /// The flag arrives boxed in inValues. Index 0 must hold a boxed bool, because the unboxing
        /// cast below throws for anything else.
        /// </summary>
        private System.IAsyncResult OnBeginDashboardSubscribeSystemStatusChanged(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            bool subscribe = ((bool)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginDashboardSubscribeSystemStatusChanged(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is no result, so the completion uses plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndDashboardSubscribeSystemStatusChanged(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndDashboardSubscribeSystemStatusChanged(result);
            return null;
        }
        
        /// <summary>
        /// Without a handler, a failed subscribe or unsubscribe goes unreported.
        /// </summary>
        private void OnDashboardSubscribeSystemStatusChangedCompleted(object state) {
            if ((this.dashboardSubscribeSystemStatusChangedCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.dashboardSubscribeSystemStatusChangedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void DashboardSubscribeSystemStatusChangedAsync(bool subscribe) {
            this.DashboardSubscribeSystemStatusChangedAsync(subscribe, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use.
        /// </summary>
        public void DashboardSubscribeSystemStatusChangedAsync(bool subscribe, object userState) {
            if ((this.onBeginDashboardSubscribeSystemStatusChangedDelegate == null)) {
                this.onBeginDashboardSubscribeSystemStatusChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginDashboardSubscribeSystemStatusChanged);
            }
            if ((this.onEndDashboardSubscribeSystemStatusChangedDelegate == null)) {
                this.onEndDashboardSubscribeSystemStatusChangedDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndDashboardSubscribeSystemStatusChanged);
            }
            if ((this.onDashboardSubscribeSystemStatusChangedCompletedDelegate == null)) {
                this.onDashboardSubscribeSystemStatusChangedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDashboardSubscribeSystemStatusChangedCompleted);
            }
            // DashboardSubscribeSystemStatusChangedAsync(true) packs the array { true }, and
            // OnBeginDashboardSubscribeSystemStatusChanged unboxes that true from index 0 and
            // sends it to the channel.
            base.InvokeAsync(this.onBeginDashboardSubscribeSystemStatusChangedDelegate, new object[] {
                        subscribe}, this.onEndDashboardSubscribeSystemStatusChangedDelegate, this.onDashboardSubscribeSystemStatusChangedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a single Node to the channel, together with the callback and state, like the
        /// other explicit Begin members.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogUpdateNode(Velraren.Zalrivo.Model.Node updatedNode, System.AsyncCallback callback, object asyncState) {
            // Returns the channel's IAsyncResult unchanged, so that the matching End call can
            // complete it.
            return base.Channel.BeginCatalogUpdateNode(updatedNode, callback, asyncState);
        }
    }
}
