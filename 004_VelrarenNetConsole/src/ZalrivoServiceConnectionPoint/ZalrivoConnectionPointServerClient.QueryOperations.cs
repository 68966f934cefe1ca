/*
 * Runs queries against the connection-point server over a duplex channel without blocking the
 * caller, and turns notifications pushed by the server into events. Each query operation follows
 * the same chain. A public ...Async method lazily caches three delegates and passes them, with the
 * arguments packed into an object[], to ClientBase.InvokeAsync. The begin handler unpacks that
 * array by position and calls the explicit interface Begin method, which forwards to base.Channel.
 * The end handler collects the channel's outputs into a new object[], and the completed handler
 * wraps that array, any error and the user state in an operation-specific event args and raises
 * the event. The positions packed in each ...Async method must match the indices read in its begin
 * handler, and the order of outputs in each end handler is the order its event args receive.
 */
namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {

        /// <summary>
        /// Explicit interface implementation that forwards straight to the channel proxy.
        /// EditorBrowsable Advanced hides it from default IntelliSense listings. Callers reach it
        /// only through an IZalrivoConnectionPointServer reference, which is how
        /// OnBeginCatalogGetNodesWithOperatingSystemAndGroup calls it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogGetNodesWithOperatingSystemAndGroup(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCatalogGetNodesWithOperatingSystemAndGroup(callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call started by the matching Begin method and returns the node collection.
        /// When this runs under InvokeAsync, an exception thrown here is caught by ClientBase and
        /// handed to the completed handler as Error instead of reaching the caller.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> IZalrivoConnectionPointServer.EndCatalogGetNodesWithOperatingSystemAndGroup(System.IAsyncResult result) {
            return base.Channel.EndCatalogGetNodesWithOperatingSystemAndGroup(result);
        }

        /// <summary>
        /// Begin handler given to InvokeAsync. The operation takes no arguments, so inValues is
        /// null and is never read. VerifyCallbackEvents runs before the request goes out, as it
        /// does in every begin handler in this class.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogGetNodesWithOperatingSystemAndGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            // Casting this to the interface is the only way to reach the explicit implementation
            // above. The callback and asyncState come from InvokeAsync and must be passed on
            // unchanged so that it can finish the operation.
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogGetNodesWithOperatingSystemAndGroup(callback, asyncState);
        }

        private object[] OnEndCatalogGetNodesWithOperatingSystemAndGroup(System.IAsyncResult result) {
            // End handler: its return value becomes Results in the InvokeAsyncCompletedEventArgs,
            // so the node collection is element 0 of a one-element array.
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> retVal = ((IZalrivoConnectionPointServer)(this)).EndCatalogGetNodesWithOperatingSystemAndGroup(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// InvokeAsync posts this handler through the SendOrPostCallback once the call ends,
        /// normally on the synchronization context that was current when the ...Async method was
        /// called. If no handler is subscribed, the result is dropped.
        /// </summary>
        private void OnCatalogGetNodesWithOperatingSystemAndGroupCompleted(object state) {
            if ((this.CatalogGetNodesWithOperatingSystemAndGroupCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs built by InvokeAsync. Error and
                // Cancelled travel with Results so that subscribers can check them before reading
                // the collection.
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.CatalogGetNodesWithOperatingSystemAndGroupCompleted(this, new CatalogGetNodesWithOperatingSystemAndGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without user state. Because null is passed, overlapping calls cannot be told
        /// apart by UserState in the completed event.
        /// </summary>
        public void CatalogGetNodesWithOperatingSystemAndGroupAsync() {
            this.CatalogGetNodesWithOperatingSystemAndGroupAsync(null);
        }

        /// <summary>
        /// Each of the three delegates is built on the first call and reused afterwards, so later
        /// calls allocate none. The operation has no parameters, so null is passed as inValues.
        /// </summary>
        public void CatalogGetNodesWithOperatingSystemAndGroupAsync(object userState) {
            if ((this.onBeginCatalogGetNodesWithOperatingSystemAndGroupDelegate == null)) {
                this.onBeginCatalogGetNodesWithOperatingSystemAndGroupDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginCatalogGetNodesWithOperatingSystemAndGroup);
            }
            if ((this.onEndCatalogGetNodesWithOperatingSystemAndGroupDelegate == null)) {
                this.onEndCatalogGetNodesWithOperatingSystemAndGroupDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndCatalogGetNodesWithOperatingSystemAndGroup);
            }
            if ((this.onCatalogGetNodesWithOperatingSystemAndGroupCompletedDelegate == null)) {
                this.onCatalogGetNodesWithOperatingSystemAndGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogGetNodesWithOperatingSystemAndGroupCompleted);
            }
            // InvokeAsync calls the begin delegate with the inValues array, calls the end delegate
            // when the call completes, and then posts the completed delegate with the outcome.
            // userState comes back unchanged in the event args.
            base.InvokeAsync(this.onBeginCatalogGetNodesWithOperatingSystemAndGroupDelegate, null, this.onEndCatalogGetNodesWithOperatingSystemAndGroupDelegate, this.onCatalogGetNodesWithOperatingSystemAndGroupCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards the query to the channel and starts the scan-results request. remoteQuery
        /// arrives here already unpacked by OnBeginGetScanResults.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetScanResults(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScanResults(remoteQuery, callback, asyncState);
        }

        /// <summary>
        /// The service returns two values: the item collection as the return value and the query
        /// result as an out parameter. The channel's End call assigns both.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ScanResultDataItem> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetScanResults(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result) {
            return base.Channel.EndGetScanResults(out queryResult, result);
        }

        /// <summary>
        /// remoteQuery is read from index 0, which matches the one-element array built in
        /// GetScanResultsAsync. The cast throws InvalidCastException if that slot holds anything
        /// but a RemoteQuery.
        /// </summary>
        private System.IAsyncResult OnBeginGetScanResults(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.RemoteQuery remoteQuery = ((Velraren.Zalrivo.Model.RemoteQuery)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetScanResults(remoteQuery, callback, asyncState);
        }

        private object[] OnEndGetScanResults(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.RemoteQueryResult queryResult;
            // queryResult is set to its type's default value before the End call assigns it
            // through the out parameter.
            queryResult = base.GetDefaultValueForInitialization<Velraren.Zalrivo.Model.RemoteQueryResult>();
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ScanResultDataItem> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetScanResults(out queryResult, result);
            // Order matters here: queryResult sits at index 0 and the scan items at index 1. The
            // event args receive this array as it is, so swapping the two entries changes what
            // each index holds for subscribers.
            return new object[] {
                    queryResult,
                    retVal};
        }

        /// <summary>
        /// Raises GetScanResultsCompleted on the posted context. The two-element Results array from
        /// OnEndGetScanResults is passed through untouched.
        /// </summary>
        private void OnGetScanResultsCompleted(object state) {
            if ((this.GetScanResultsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetScanResultsCompleted(this, new GetScanResultsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload that passes null as user state.
        /// </summary>
        public void GetScanResultsAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery) {
            this.GetScanResultsAsync(remoteQuery, null);
        }

        /// <summary>
        /// The delegates are cached in per-operation fields, so concurrent scan queries share them.
        /// Each call still gets its own InvokeAsync operation and its own completion.
        /// </summary>
        public void GetScanResultsAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, object userState) {
            if ((this.onBeginGetScanResultsDelegate == null)) {
                this.onBeginGetScanResultsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetScanResults);
            }
            if ((this.onEndGetScanResultsDelegate == null)) {
                this.onEndGetScanResultsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetScanResults);
            }
            if ((this.onGetScanResultsCompletedDelegate == null)) {
                this.onGetScanResultsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScanResultsCompleted);
            }
            // The query is packed alone at index 0; OnBeginGetScanResults reads it back from that
            // position.
            base.InvokeAsync(this.onBeginGetScanResultsDelegate, new object[] {
                        remoteQuery}, this.onEndGetScanResultsDelegate, this.onGetScanResultsCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the provider-results request on the channel. Apart from its item type, it has the
        /// same shape as the scan-results operation.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetProviderResults(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProviderResults(remoteQuery, callback, asyncState);
        }

        /// <summary>
        /// Returns the provider items and, through the out parameter, the query result, both
        /// assigned by the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ProviderResultDataItem> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetProviderResults(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result) {
            return base.Channel.EndGetProviderResults(out queryResult, result);
        }

        /// <summary>
        /// Unpacks the single query argument from index 0, matching the array built in
        /// GetProviderResultsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetProviderResults(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.RemoteQuery remoteQuery = ((Velraren.Zalrivo.Model.RemoteQuery)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetProviderResults(remoteQuery, callback, asyncState);
        }

        /// <summary>
        /// Builds the Results array for the completed event from the out value and the returned
        /// collection.
        /// </summary>
        private object[] OnEndGetProviderResults(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.RemoteQueryResult queryResult;
            // The out variable starts at its type's default value before the End call assigns it.
            queryResult = base.GetDefaultValueForInitialization<Velraren.Zalrivo.Model.RemoteQueryResult>();
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.ProviderResultDataItem> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetProviderResults(out queryResult, result);
            // Index 0 holds the query result and index 1 the provider items, the same layout as
            // scan results. Keep this order in step with GetProviderResultsCompletedEventArgs.
            return new object[] {
                    queryResult,
                    retVal};
        }

        /// <summary>
        /// Wraps the outcome in GetProviderResultsCompletedEventArgs and raises the event if any
        /// handler is attached.
        /// </summary>
        private void OnGetProviderResultsCompleted(object state) {
            if ((this.GetProviderResultsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProviderResultsCompleted(this, new GetProviderResultsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload with no user state; it delegates to the two-argument form.
        /// </summary>
        public void GetProviderResultsAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery) {
            this.GetProviderResultsAsync(remoteQuery, null);
        }

        /// <summary>
        /// The three delegate fields are filled lazily on first use and reused by every later
        /// provider-results call on this client.
        /// </summary>
        public void GetProviderResultsAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, object userState) {
            if ((this.onBeginGetProviderResultsDelegate == null)) {
                this.onBeginGetProviderResultsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetProviderResults);
            }
            if ((this.onEndGetProviderResultsDelegate == null)) {
                this.onEndGetProviderResultsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetProviderResults);
            }
            if ((this.onGetProviderResultsCompletedDelegate == null)) {
                this.onGetProviderResultsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProviderResultsCompleted);
            }
            // A one-element argument array whose slot 0 is read by OnBeginGetProviderResults.
            base.InvokeAsync(this.onBeginGetProviderResultsDelegate, new object[] {
                        remoteQuery}, this.onEndGetProviderResultsDelegate, this.onGetProviderResultsCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the job-sessions request with the paging info and the detail flag, forwarding
        /// both unchanged to the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetJobSessions(Velraren.Zalrivo.Model.PagingInfo pagingInfo, bool includeDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetJobSessions(pagingInfo, includeDetails, callback, asyncState);
        }

        /// <summary>
        /// Returns only the session collection; this operation has no out parameter.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSession> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetJobSessions(System.IAsyncResult result) {
            return base.Channel.EndGetJobSessions(result);
        }

        /// <summary>
        /// Unpacks two arguments by position, so the order in GetJobSessionsAsync must stay the
        /// same.
        /// </summary>
        private System.IAsyncResult OnBeginGetJobSessions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.PagingInfo pagingInfo = ((Velraren.Zalrivo.Model.PagingInfo)(inValues[0]));
            // Unboxes to bool. For example, GetJobSessionsAsync(paging, true) packs { paging, true
            // }, so inValues[1] is a boxed true and this line yields true. Any other type at that
            // index throws InvalidCastException.
            bool includeDetails = ((bool)(inValues[1]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetJobSessions(pagingInfo, includeDetails, callback, asyncState);
        }

        /// <summary>
        /// Single-element Results array holding the session collection at index 0.
        /// </summary>
        private object[] OnEndGetJobSessions(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSession> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetJobSessions(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetJobSessionsCompleted with the results, error, cancellation flag and user state
        /// from InvokeAsync.
        /// </summary>
        private void OnGetJobSessionsCompleted(object state) {
            if ((this.GetJobSessionsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetJobSessionsCompleted(this, new GetJobSessionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload; the completion carries a null UserState.
        /// </summary>
        public void GetJobSessionsAsync(Velraren.Zalrivo.Model.PagingInfo pagingInfo, bool includeDetails) {
            this.GetJobSessionsAsync(pagingInfo, includeDetails, null);
        }

        /// <summary>
        /// Lazily creates and caches the begin, end and completed delegates, then starts the
        /// asynchronous call.
        /// </summary>
        public void GetJobSessionsAsync(Velraren.Zalrivo.Model.PagingInfo pagingInfo, bool includeDetails, object userState) {
            if ((this.onBeginGetJobSessionsDelegate == null)) {
                this.onBeginGetJobSessionsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetJobSessions);
            }
            if ((this.onEndGetJobSessionsDelegate == null)) {
                this.onEndGetJobSessionsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetJobSessions);
            }
            if ((this.onGetJobSessionsCompletedDelegate == null)) {
                this.onGetJobSessionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetJobSessionsCompleted);
            }
            // pagingInfo must stay at index 0 and includeDetails at index 1 to match the reads in
            // OnBeginGetJobSessions.
            base.InvokeAsync(this.onBeginGetJobSessionsDelegate, new object[] {
                        pagingInfo,
                        includeDetails}, this.onEndGetJobSessionsDelegate, this.onGetJobSessionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the login-audit query on the channel with the given query.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetLogins(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLogins(remoteQuery, callback, asyncState);
        }

        /// <summary>
        /// Returns the login audit entries, with the query result delivered through the out
        /// parameter.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LoginAuditTrail> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetLogins(out Velraren.Zalrivo.Model.RemoteQueryResult queryResult, System.IAsyncResult result) {
            return base.Channel.EndGetLogins(out queryResult, result);
        }

        /// <summary>
        /// Reads the query from index 0 of the array packed in GetLoginsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetLogins(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.RemoteQuery remoteQuery = ((Velraren.Zalrivo.Model.RemoteQuery)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetLogins(remoteQuery, callback, asyncState);
        }

        /// <summary>
        /// Produces the Results array for GetLoginsCompleted.
        /// </summary>
        private object[] OnEndGetLogins(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.RemoteQueryResult queryResult;
            // The out variable starts at its type's default value; the End call below overwrites
            // it.
            queryResult = base.GetDefaultValueForInitialization<Velraren.Zalrivo.Model.RemoteQueryResult>();
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.LoginAuditTrail> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetLogins(out queryResult, result);
            // Same two-slot layout as the other query operations: query result first, then the
            // audit entries.
            return new object[] {
                    queryResult,
                    retVal};
        }

        /// <summary>
        /// Raises GetLoginsCompleted when a handler is attached; otherwise the outcome, including
        /// any error, goes unobserved.
        /// </summary>
        private void OnGetLoginsCompleted(object state) {
            if ((this.GetLoginsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLoginsCompleted(this, new GetLoginsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without user state; it passes null as userState.
        /// </summary>
        public void GetLoginsAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery) {
            this.GetLoginsAsync(remoteQuery, null);
        }

        /// <summary>
        /// All login calls share one set of cached delegates and one GetLoginsCompleted event.
        /// </summary>
        public void GetLoginsAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, object userState) {
            if ((this.onBeginGetLoginsDelegate == null)) {
                this.onBeginGetLoginsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetLogins);
            }
            if ((this.onEndGetLoginsDelegate == null)) {
                this.onEndGetLoginsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetLogins);
            }
            if ((this.onGetLoginsCompletedDelegate == null)) {
                this.onGetLoginsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLoginsCompleted);
            }
            // The server's GetUserLogins takes the query alone; it is read back at index 0.
            base.InvokeAsync(this.onBeginGetLoginsDelegate, new object[] {
                        remoteQuery}, this.onEndGetLoginsDelegate, this.onGetLoginsCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts a lookup of one user by Guid on the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetUserById(System.Guid id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserById(id, callback, asyncState);
        }

        /// <summary>
        /// Returns a single User rather than a collection.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        Velraren.Zalrivo.Model.User Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetUserById(System.IAsyncResult result) {
            return base.Channel.EndGetUserById(result);
        }

        /// <summary>
        /// Reads the id from the argument array before calling the interface Begin method.
        /// </summary>
        private System.IAsyncResult OnBeginGetUserById(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            // Unboxes a Guid. GetUserByIdAsync takes a non-nullable Guid, so index 0 always holds
            // a boxed Guid when the call comes from that method.
            System.Guid id = ((System.Guid)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetUserById(id, callback, asyncState);
        }

        private object[] OnEndGetUserById(System.IAsyncResult result) {
            // Wraps the single user as element 0 of the Results array.
            Velraren.Zalrivo.Model.User retVal = ((IZalrivoConnectionPointServer)(this)).EndGetUserById(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetUserByIdCompleted with the outcome that InvokeAsync posted.
        /// </summary>
        private void OnGetUserByIdCompleted(object state) {
            if ((this.GetUserByIdCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserByIdCompleted(this, new GetUserByIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload with a null user state.
        /// </summary>
        public void GetUserByIdAsync(System.Guid id) {
            this.GetUserByIdAsync(id, null);
        }

        /// <summary>
        /// Caches the three delegates on first use, then hands the id to InvokeAsync.
        /// </summary>
        public void GetUserByIdAsync(System.Guid id, object userState) {
            if ((this.onBeginGetUserByIdDelegate == null)) {
                this.onBeginGetUserByIdDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetUserById);
            }
            if ((this.onEndGetUserByIdDelegate == null)) {
                this.onEndGetUserByIdDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetUserById);
            }
            if ((this.onGetUserByIdCompletedDelegate == null)) {
                this.onGetUserByIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserByIdCompleted);
            }
            // The id travels boxed at index 0 and is unboxed in OnBeginGetUserById.
            base.InvokeAsync(this.onBeginGetUserByIdDelegate, new object[] {
                        id}, this.onEndGetUserByIdDelegate, this.onGetUserByIdCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the help-steps request for the given helpClass string.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetHelpSteps(string helpClass, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHelpSteps(helpClass, callback, asyncState);
        }

        /// <summary>
        /// Returns the help-step collection from the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.HelpStep> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetHelpSteps(System.IAsyncResult result) {
            return base.Channel.EndGetHelpSteps(result);
        }

        /// <summary>
        /// Reads helpClass back from the argument array.
        /// </summary>
        private System.IAsyncResult OnBeginGetHelpSteps(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            // Casting null to string succeeds, so a null helpClass passed to GetHelpStepsAsync
            // reaches the channel as null.
            string helpClass = ((string)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetHelpSteps(helpClass, callback, asyncState);
        }

        /// <summary>
        /// Single-element Results array holding the help steps.
        /// </summary>
        private object[] OnEndGetHelpSteps(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.HelpStep> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetHelpSteps(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetHelpStepsCompleted if a handler is subscribed.
        /// </summary>
        private void OnGetHelpStepsCompleted(object state) {
            if ((this.GetHelpStepsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetHelpStepsCompleted(this, new GetHelpStepsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload that supplies a null user state.
        /// </summary>
        public void GetHelpStepsAsync(string helpClass) {
            this.GetHelpStepsAsync(helpClass, null);
        }

        /// <summary>
        /// Lazily builds and caches the delegates, then starts the call with helpClass as its only
        /// argument.
        /// </summary>
        public void GetHelpStepsAsync(string helpClass, object userState) {
            if ((this.onBeginGetHelpStepsDelegate == null)) {
                this.onBeginGetHelpStepsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetHelpSteps);
            }
            if ((this.onEndGetHelpStepsDelegate == null)) {
                this.onEndGetHelpStepsDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetHelpSteps);
            }
            if ((this.onGetHelpStepsCompletedDelegate == null)) {
                this.onGetHelpStepsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHelpStepsCompleted);
            }
            // helpClass is packed at index 0, the slot that OnBeginGetHelpSteps reads.
            base.InvokeAsync(this.onBeginGetHelpStepsDelegate, new object[] {
                        helpClass}, this.onEndGetHelpStepsDelegate, this.onGetHelpStepsCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the parameterless granularities request.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetGranularities(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGranularities(callback, asyncState);
        }

        /// <summary>
        /// Returns the granularity collection from the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Granularity> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetGranularities(System.IAsyncResult result) {
            return base.Channel.EndGetGranularities(result);
        }

        /// <summary>
        /// The operation has no arguments, so inValues, which is null here, is ignored.
        /// </summary>
        private System.IAsyncResult OnBeginGetGranularities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetGranularities(callback, asyncState);
        }

        /// <summary>
        /// Single-element Results array with the granularities at index 0.
        /// </summary>
        private object[] OnEndGetGranularities(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Granularity> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetGranularities(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetGranularitiesCompleted on the posted context.
        /// </summary>
        private void OnGetGranularitiesCompleted(object state) {
            if ((this.GetGranularitiesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGranularitiesCompleted(this, new GetGranularitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload; the completion carries a null UserState.
        /// </summary>
        public void GetGranularitiesAsync() {
            this.GetGranularitiesAsync(null);
        }

        /// <summary>
        /// As with the node catalog call, no arguments exist, so null is passed to InvokeAsync as
        /// inValues.
        /// </summary>
        public void GetGranularitiesAsync(object userState) {
            if ((this.onBeginGetGranularitiesDelegate == null)) {
                this.onBeginGetGranularitiesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetGranularities);
            }
            if ((this.onEndGetGranularitiesDelegate == null)) {
                this.onEndGetGranularitiesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetGranularities);
            }
            if ((this.onGetGranularitiesCompletedDelegate == null)) {
                this.onGetGranularitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGranularitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetGranularitiesDelegate, null, this.onEndGetGranularitiesDelegate, this.onGetGranularitiesCompletedDelegate, userState);
        }

        /// <summary>
        /// Starts the provider-status request for a granularity id and a shield id.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.BeginGetProviderStatuses(System.Guid granularityId, System.Guid shieldId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProviderStatuses(granularityId, shieldId, callback, asyncState);
        }

        /// <summary>
        /// Returns the provider status records from the channel.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.DataAdapters.ProviderStatusData> Velraren.Net.Console.ZalrivoServiceConnectionPoint.IZalrivoConnectionPointServer.EndGetProviderStatuses(System.IAsyncResult result) {
            return base.Channel.EndGetProviderStatuses(result);
        }

        /// <summary>
        /// Unpacks the two Guid arguments by position.
        /// </summary>
        private System.IAsyncResult OnBeginGetProviderStatuses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            // For example, GetProviderStatusesAsync(g, s) packs { g, s }, so this line reads g and
            // the next reads s. Both slots are Guids, so swapping the packing order would not
            // throw; it would quietly send each id in the other's place.
            System.Guid granularityId = ((System.Guid)(inValues[0]));
            System.Guid shieldId = ((System.Guid)(inValues[1]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetProviderStatuses(granularityId, shieldId, callback, asyncState);
        }

        /// <summary>
        /// Wraps the status collection as the only element of the Results array.
        /// </summary>
        private object[] OnEndGetProviderStatuses(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.DataAdapters.ProviderStatusData> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetProviderStatuses(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetProviderStatusesCompleted if a handler is attached.
        /// </summary>
        private void OnGetProviderStatusesCompleted(object state) {
            if ((this.GetProviderStatusesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProviderStatusesCompleted(this, new GetProviderStatusesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload with no user state.
        /// </summary>
        public void GetProviderStatusesAsync(System.Guid granularityId, System.Guid shieldId) {
            this.GetProviderStatusesAsync(granularityId, shieldId, null);
        }

        /// <summary>
        /// Caches the delegates on first use, then passes both ids to InvokeAsync.
        /// </summary>
        public void GetProviderStatusesAsync(System.Guid granularityId, System.Guid shieldId, object userState) {
            if ((this.onBeginGetProviderStatusesDelegate == null)) {
                this.onBeginGetProviderStatusesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.BeginOperationDelegate(this.OnBeginGetProviderStatuses);
            }
            if ((this.onEndGetProviderStatusesDelegate == null)) {
                this.onEndGetProviderStatusesDelegate = new System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.EndOperationDelegate(this.OnEndGetProviderStatuses);
            }
            if ((this.onGetProviderStatusesCompletedDelegate == null)) {
                this.onGetProviderStatusesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProviderStatusesCompleted);
            }
            // granularityId must stay at index 0 and shieldId at index 1 to match
            // OnBeginGetProviderStatuses.
            base.InvokeAsync(this.onBeginGetProviderStatusesDelegate, new object[] {
                        granularityId,
                        shieldId}, this.onEndGetProviderStatusesDelegate, this.onGetProviderStatusesCompletedDelegate, userState);
        }

        /// <summary>
        /// Dispatches a server notification. state is cast to object[] and handed whole to the
        /// event args as its results, with a null error, false for cancelled and a null user state,
        /// because no client request stands behind a push. A null state passes through as null
        /// data, and nothing is raised when the backing delegate field is null.
        /// </summary>
        private void OnDashboardSystemStatusChangedReceived(object state) {
            if ((this.dashboardSystemStatusChangedReceived != null)) {
                object[] data = ((object[])(state));
                this.dashboardSystemStatusChangedReceived(this, new DashboardSystemStatusChangedReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Same dispatch pattern for version-update notifications: the object[] payload goes
        /// unchanged to VpsVersionsUpdateReceivedEventArgs.
        /// </summary>
        private void OnVpsVersionsUpdateReceived(object state) {
            if ((this.vpsVersionsUpdateReceived != null)) {
                object[] data = ((object[])(state));
                this.vpsVersionsUpdateReceived(this, new VpsVersionsUpdateReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Raises the scheduler-job notification event with the raw payload array when a handler is
        /// attached.
        /// </summary>
        private void OnSchedulerJobChangedReceived(object state) {
            if ((this.schedulerJobChangedReceived != null)) {
                object[] data = ((object[])(state));
                this.schedulerJobChangedReceived(this, new SchedulerJobChangedReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Passes the report-response payload through to GenerateReportResponseReceivedEventArgs;
        /// the data array is not inspected here.
        /// </summary>
        private void OnGenerateReportResponseReceived(object state) {
            if ((this.generateReportResponseReceived != null)) {
                object[] data = ((object[])(state));
                this.generateReportResponseReceived(this, new GenerateReportResponseReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Raises the shutdown notification event when a handler is attached, with no error and no
        /// user state.
        /// </summary>
        private void OnServerShutdownReceived(object state) {
            if ((this.serverShutdownReceived != null)) {
                object[] data = ((object[])(state));
                // The notification carries the shutdown reason at index 0.
                this.serverShutdownReceived(this, new ServerShutdownReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Forwards the licence-response payload to its event without unpacking it.
        /// </summary>
        private void OnRequestLicenceResponseReceived(object state) {
            if ((this.requestLicenceResponseReceived != null)) {
                object[] data = ((object[])(state));
                this.requestLicenceResponseReceived(this, new RequestLicenceResponseReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Raises the catalog-nodes-changed event with the payload array as delivered.
        /// </summary>
        private void OnCatalogNodesChangedReceived(object state) {
            if ((this.catalogNodesChangedReceived != null)) {
                object[] data = ((object[])(state));
                this.catalogNodesChangedReceived(this, new CatalogNodesChangedReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Same pattern for node-group changes: the payload is cast to object[] and passed along
        /// unchanged.
        /// </summary>
        private void OnCatalogNodeGroupChangedReceived(object state) {
            if ((this.catalogNodeGroupChangedReceived != null)) {
                object[] data = ((object[])(state));
                this.catalogNodeGroupChangedReceived(this, new CatalogNodeGroupChangedReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Raises the mirror-info notification event; handlers read the values out of the data
        /// array themselves.
        /// </summary>
        private void OnMirrorInfoUpdateReceived(object state) {
            if ((this.mirrorInfoUpdateReceived != null)) {
                object[] data = ((object[])(state));
                this.mirrorInfoUpdateReceived(this, new MirrorInfoUpdateReceivedEventArgs(data, null, false, null));
            }
        }

        /// <summary>
        /// Forwards a system-message notification to its event, with a null error, false for
        /// cancelled and a null user state, like the other notification handlers.
        /// </summary>
        private void OnSystemMessageSentReceived(object state) {
            if ((this.systemMessageSentReceived != null)) {
                object[] data = ((object[])(state));
                this.systemMessageSentReceived(this, new SystemMessageSentReceivedEventArgs(data, null, false, null));
            }
        }
    }
}
