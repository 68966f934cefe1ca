/*
 * Gives callers two ways to call the server's operations for network groups, the node catalog,
 * system messages, jobs and job session history: explicit Begin/End interface methods that forward
 * unchanged to the channel proxy, and event-based XxxAsync methods. Each XxxAsync call packs its
 * arguments into an object array, creates its three delegates on first use and caches them in
 * fields, then hands everything to ClientBase.InvokeAsync. InvokeAsync runs the OnBegin helper,
 * which unpacks the array and calls the interface Begin method. It then runs the OnEnd helper,
 * which calls the interface End method and packs the outputs into an array. Finally it posts the
 * OnCompleted helper, which wraps the outcome in event args and raises the operation's completed
 * event field if a handler is attached. The cached delegate fields and the event fields belong to
 * the client instance and are shared by every call of the same operation.
 */
namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    using System.ServiceModel;
    using Velraren.Zalrivo.Model;
    using System.Collections.ObjectModel;
    
    
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        
        /// <summary>
        /// This is an explicit interface implementation, so it can only be reached through an
        /// IZalrivoConnectionPointServer reference, which is why the OnBegin and OnEnd helpers cast
        /// this before calling it. It forwards unchanged to the channel proxy, which starts the
        /// request and returns the IAsyncResult that must later go to EndGetNetworkGroups. The
        /// Advanced browsable state keeps it out of default IntelliSense lists, so callers see the
        /// event-based pair first.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetNetworkGroups(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNetworkGroups(callback, asyncState);
        }
        
        /// <summary>
        /// Needs the IAsyncResult from the matching Begin call on the same channel. The collection
        /// is whatever the channel deserialized, and a service fault or communication failure
        /// surfaces here as an exception rather than at Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> IZalrivoConnectionPointServer.EndGetNetworkGroups(System.IAsyncResult result) {
            return base.Channel.EndGetNetworkGroups(result);
        }
        
        /// <summary>
        /// The signature matches BeginOperationDelegate so InvokeAsync can call it. inValues is
        /// ignored because the operation takes no arguments, and GetNetworkGroupsAsync passes null
        /// for it. VerifyCallbackEvents is called on every request before the Begin call is made.
        /// </summary>
        private System.IAsyncResult OnBeginGetNetworkGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetNetworkGroups(callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync expects the outputs as an object array, and here the only slot, index 0,
        /// holds the group names. This array becomes e.Results in OnGetNetworkGroupsCompleted. If
        /// EndGetNetworkGroups throws, no array is returned and InvokeAsync reports the exception
        /// through e.Error instead.
        /// </summary>
        private object[] OnEndGetNetworkGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetNetworkGroups(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this as a SendOrPostCallback once the call finishes, with state
        /// holding an InvokeAsyncCompletedEventArgs. Because of the null test on the event field,
        /// if nothing is subscribed the results, any error and the userState are not delivered
        /// anywhere. Results, Error, Cancelled and UserState are handed unchanged to the typed args
        /// for the handlers.
        /// </summary>
        private void OnGetNetworkGroupsCompleted(object state) {
            if ((this.getNetworkGroupsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getNetworkGroupsCompleted(this, new GetNetworkGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This overload passes no userState, so completion handlers see UserState as null.
        /// </summary>
        public void GetNetworkGroupsAsync() {
            this.GetNetworkGroupsAsync(null);
        }
        
        /// <summary>
        /// Each delegate is built on the first call and kept in its field, and later calls reuse
        /// the same instances. The second argument to InvokeAsync is the input array, and it is
        /// null here because OnBeginGetNetworkGroups reads nothing from it. Example:
        /// GetNetworkGroupsAsync("tag") runs OnBegin, then OnEnd, which returns {groups}, and then
        /// raises the completed event with Results {groups} and UserState "tag".
        /// </summary>
        public void GetNetworkGroupsAsync(object userState) {
            if ((this.onBeginGetNetworkGroupsDelegate == null)) {
                this.onBeginGetNetworkGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetNetworkGroups);
            }
            if ((this.onEndGetNetworkGroupsDelegate == null)) {
                this.onEndGetNetworkGroupsDelegate = new EndOperationDelegate(this.OnEndGetNetworkGroups);
            }
            if ((this.onGetNetworkGroupsCompletedDelegate == null)) {
                this.onGetNetworkGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkGroupsCompleted);
            }
            // Returns once the request has been started; the results arrive only through the
            // completed event.
            base.InvokeAsync(this.onBeginGetNetworkGroupsDelegate, null, this.onEndGetNetworkGroupsDelegate, this.onGetNetworkGroupsCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards onlyManaged to the channel unchanged, so both true and false reach the server
        /// as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogGetNodes(bool onlyManaged, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCatalogGetNodes(onlyManaged, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the node collection for the request started by BeginCatalogGetNodes; pass in
        /// that call's IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> IZalrivoConnectionPointServer.EndCatalogGetNodes(System.IAsyncResult result) {
            return base.Channel.EndCatalogGetNodes(result);
        }
        
        /// <summary>
        /// Slot 0 is the onlyManaged flag packed by CatalogGetNodesAsync (the server's parameter).
        /// </summary>
        private System.IAsyncResult OnBeginCatalogGetNodes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            bool onlyManaged = ((bool)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogGetNodes(onlyManaged, callback, asyncState);
        }
        
        /// <summary>
        /// The only output is the node collection, so the returned array holds it alone at slot 0,
        /// which the completion args receive as Results.
        /// </summary>
        private object[] OnEndCatalogGetNodes(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Node> retVal = ((IZalrivoConnectionPointServer)(this)).EndCatalogGetNodes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Follows the same pattern as the other completion handlers: if no handler is attached to
        /// the catalog event field, it does nothing at all.
        /// </summary>
        private void OnCatalogGetNodesCompleted(object state) {
            if ((this.catalogGetNodesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.catalogGetNodesCompleted(this, new CatalogGetNodesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell overlapping catalog requests apart by
        /// UserState.
        /// </summary>
        public void CatalogGetNodesAsync(bool onlyManaged) {
            this.CatalogGetNodesAsync(onlyManaged, null);
        }
        
        /// <summary>
        /// The one-element array built here is exactly what OnBeginCatalogGetNodes unpacks at index
        /// 0, so adding a parameter means changing both sides in the same order. Example:
        /// CatalogGetNodesAsync(true, 7) sends inValues {true}. The begin helper then calls
        /// BeginCatalogGetNodes(true, ...), and the completed event carries Results {nodes} with
        /// UserState 7.
        /// </summary>
        public void CatalogGetNodesAsync(bool onlyManaged, object userState) {
            if ((this.onBeginCatalogGetNodesDelegate == null)) {
                this.onBeginCatalogGetNodesDelegate = new BeginOperationDelegate(this.OnBeginCatalogGetNodes);
            }
            if ((this.onEndCatalogGetNodesDelegate == null)) {
                this.onEndCatalogGetNodesDelegate = new EndOperationDelegate(this.OnEndCatalogGetNodes);
            }
            if ((this.onCatalogGetNodesCompletedDelegate == null)) {
                this.onCatalogGetNodesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogGetNodesCompleted);
            }
            base.InvokeAsync(this.onBeginCatalogGetNodesDelegate, new object[] {
                        onlyManaged}, this.onEndCatalogGetNodesDelegate, this.onCatalogGetNodesCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes nothing beyond the callback and state, and forwards both to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetAllSystemMessages(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllSystemMessages(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> IZalrivoConnectionPointServer.EndGetAllSystemMessages(System.IAsyncResult result) {
            return base.Channel.EndGetAllSystemMessages(result);
        }
        
        /// <summary>
        /// inValues is null for this operation (GetAllSystemMessagesAsync passes null) and is never
        /// read.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllSystemMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetAllSystemMessages(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the message collection in a one-slot array for InvokeAsync. It becomes e.Results
        /// in the completion handler.
        /// </summary>
        private object[] OnEndGetAllSystemMessages(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetAllSystemMessages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllSystemMessagesCompleted(object state) {
            if ((this.getAllSystemMessagesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getAllSystemMessagesCompleted(this, new GetAllSystemMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState on to the full overload.
        /// </summary>
        public void GetAllSystemMessagesAsync() {
            this.GetAllSystemMessagesAsync(null);
        }
        
        /// <summary>
        /// Passes null as the input array, which matches the parameterless begin helper. As with
        /// the other operations, the three delegates are created once per client instance.
        /// </summary>
        public void GetAllSystemMessagesAsync(object userState) {
            if ((this.onBeginGetAllSystemMessagesDelegate == null)) {
                this.onBeginGetAllSystemMessagesDelegate = new BeginOperationDelegate(this.OnBeginGetAllSystemMessages);
            }
            if ((this.onEndGetAllSystemMessagesDelegate == null)) {
                this.onEndGetAllSystemMessagesDelegate = new EndOperationDelegate(this.OnEndGetAllSystemMessages);
            }
            if ((this.onGetAllSystemMessagesCompletedDelegate == null)) {
                this.onGetAllSystemMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllSystemMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllSystemMessagesDelegate, null, this.onEndGetAllSystemMessagesDelegate, this.onGetAllSystemMessagesCompletedDelegate, userState);
        }

        /// <summary>
        /// This variant takes a RemoteQuery. Unlike GetAllSystemMessages, it also returns a second
        /// output, an out RemoteQueryResult, next to the message collection.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetAllSystemMessageExt(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllSystemMessageExt(remoteQuery, callback, asyncState);
        }
        
        /// <summary>
        /// In the asynchronous pattern, the service operation's out parameters move onto End,
        /// placed before the IAsyncResult. Neither output is available until End returns.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> IZalrivoConnectionPointServer.EndGetAllSystemMessageExt(out Velraren.Zalrivo.Model.RemoteQueryResult remoteQueryResult, System.IAsyncResult result) {
            return base.Channel.EndGetAllSystemMessageExt(out remoteQueryResult, result);
        }
        
        /// <summary>
        /// inValues[0] is the RemoteQuery passed to GetAllSystemMessageExtAsync. A null query
        /// passes the reference cast without error and is forwarded as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllSystemMessageExt(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.RemoteQuery remoteQuery = ((Velraren.Zalrivo.Model.RemoteQuery)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetAllSystemMessageExt(remoteQuery, callback, asyncState);
        }
        
        /// <summary>
        /// remoteQueryResult starts at the type's default from GetDefaultValueForInitialization and
        /// is then overwritten through the out argument of End. The array holds remoteQueryResult
        /// at slot 0 and the collection at slot 1, and the completion args receive this order as
        /// Results, so the two must agree.
        /// </summary>
        private object[] OnEndGetAllSystemMessageExt(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.RemoteQueryResult remoteQueryResult = this.GetDefaultValueForInitialization<Velraren.Zalrivo.Model.RemoteQueryResult>();
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetAllSystemMessageExt(out remoteQueryResult, result);
            return new object[] {
                    remoteQueryResult,
                    retVal};
        }
        
        /// <summary>
        /// Hands the two-slot Results array through unchanged, so the event args get the query
        /// result and the messages together.
        /// </summary>
        private void OnGetAllSystemMessageExtCompleted(object state) {
            if ((this.getAllSystemMessageExtCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getAllSystemMessageExtCompleted(this, new GetAllSystemMessageExtCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState on to the full overload.
        /// </summary>
        public void GetAllSystemMessageExtAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery) {
            this.GetAllSystemMessageExtAsync(remoteQuery, null);
        }
        
        /// <summary>
        /// Example: GetAllSystemMessageExtAsync(q, s) sends inValues {q}. On success, the completed
        /// event carries Results {queryResult, messages} and UserState s. If End throws, Error is
        /// set instead.
        /// </summary>
        public void GetAllSystemMessageExtAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, object userState) {
            if ((this.onBeginGetAllSystemMessageExtDelegate == null)) {
                this.onBeginGetAllSystemMessageExtDelegate = new BeginOperationDelegate(this.OnBeginGetAllSystemMessageExt);
            }
            if ((this.onEndGetAllSystemMessageExtDelegate == null)) {
                this.onEndGetAllSystemMessageExtDelegate = new EndOperationDelegate(this.OnEndGetAllSystemMessageExt);
            }
            if ((this.onGetAllSystemMessageExtCompletedDelegate == null)) {
                this.onGetAllSystemMessageExtCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllSystemMessageExtCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllSystemMessageExtDelegate, new object[] {
                        remoteQuery}, this.onEndGetAllSystemMessageExtDelegate, this.onGetAllSystemMessageExtCompletedDelegate, userState);
        }

        /// <summary>
        /// Unread messages use the same parameterless shape as GetAllSystemMessages and forward to
        /// the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetUnreadSystemMessages(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnreadSystemMessages(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> IZalrivoConnectionPointServer.EndGetUnreadSystemMessages(System.IAsyncResult result) {
            return base.Channel.EndGetUnreadSystemMessages(result);
        }
        
        /// <summary>
        /// inValues is null for this operation and is not read.
        /// </summary>
        private System.IAsyncResult OnBeginGetUnreadSystemMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetUnreadSystemMessages(callback, asyncState);
        }
        
        /// <summary>
        /// Slot 0 holds the unread message collection, the operation's only output.
        /// </summary>
        private object[] OnEndGetUnreadSystemMessages(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.SystemMessage> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetUnreadSystemMessages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUnreadSystemMessagesCompleted(object state) {
            if ((this.getUnreadSystemMessagesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getUnreadSystemMessagesCompleted(this, new GetUnreadSystemMessagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState on to the full overload.
        /// </summary>
        public void GetUnreadSystemMessagesAsync() {
            this.GetUnreadSystemMessagesAsync(null);
        }
        
        /// <summary>
        /// Sends no input array, because the begin helper takes nothing from it.
        /// </summary>
        public void GetUnreadSystemMessagesAsync(object userState) {
            if ((this.onBeginGetUnreadSystemMessagesDelegate == null)) {
                this.onBeginGetUnreadSystemMessagesDelegate = new BeginOperationDelegate(this.OnBeginGetUnreadSystemMessages);
            }
            if ((this.onEndGetUnreadSystemMessagesDelegate == null)) {
                this.onEndGetUnreadSystemMessagesDelegate = new EndOperationDelegate(this.OnEndGetUnreadSystemMessages);
            }
            if ((this.onGetUnreadSystemMessagesCompletedDelegate == null)) {
                this.onGetUnreadSystemMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUnreadSystemMessagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetUnreadSystemMessagesDelegate, null, this.onEndGetUnreadSystemMessagesDelegate, this.onGetUnreadSystemMessagesCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends the whole SystemMessage object to the channel rather than an identifier.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginMarkSystemMessageAsRead(Velraren.Zalrivo.Model.SystemMessage systemMessage, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMarkSystemMessageAsRead(systemMessage, callback, asyncState);
        }
        
        /// <summary>
        /// Returns nothing, but it still has to be called: it completes the request and throws any
        /// fault the server returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndMarkSystemMessageAsRead(System.IAsyncResult result) {
            base.Channel.EndMarkSystemMessageAsRead(result);
        }
        
        /// <summary>
        /// Casts slot 0 back to SystemMessage. A null message passes the cast and is forwarded as
        /// null.
        /// </summary>
        private System.IAsyncResult OnBeginMarkSystemMessageAsRead(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.SystemMessage systemMessage = ((Velraren.Zalrivo.Model.SystemMessage)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginMarkSystemMessageAsRead(systemMessage, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no outputs. The completion handler for this
        /// operation never reads Results.
        /// </summary>
        private object[] OnEndMarkSystemMessageAsRead(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndMarkSystemMessageAsRead(result);
            return null;
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs, which carries only Error, Cancelled and
        /// UserState, because there is no result to hand back.
        /// </summary>
        private void OnMarkSystemMessageAsReadCompleted(object state) {
            if ((this.markSystemMessageAsReadCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.markSystemMessageAsReadCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MarkSystemMessageAsReadAsync(Velraren.Zalrivo.Model.SystemMessage systemMessage) {
            this.MarkSystemMessageAsReadAsync(systemMessage, null);
        }
        
        /// <summary>
        /// Example: MarkSystemMessageAsReadAsync(msg) sends inValues {msg}, and OnEnd returns null.
        /// On success, handlers get a null Error, and a null UserState from the one-argument
        /// overload.
        /// </summary>
        public void MarkSystemMessageAsReadAsync(Velraren.Zalrivo.Model.SystemMessage systemMessage, object userState) {
            if ((this.onBeginMarkSystemMessageAsReadDelegate == null)) {
                this.onBeginMarkSystemMessageAsReadDelegate = new BeginOperationDelegate(this.OnBeginMarkSystemMessageAsRead);
            }
            if ((this.onEndMarkSystemMessageAsReadDelegate == null)) {
                this.onEndMarkSystemMessageAsReadDelegate = new EndOperationDelegate(this.OnEndMarkSystemMessageAsRead);
            }
            if ((this.onMarkSystemMessageAsReadCompletedDelegate == null)) {
                this.onMarkSystemMessageAsReadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMarkSystemMessageAsReadCompleted);
            }
            base.InvokeAsync(this.onBeginMarkSystemMessageAsReadDelegate, new object[] {
                        systemMessage}, this.onEndMarkSystemMessageAsReadDelegate, this.onMarkSystemMessageAsReadCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards the subscribe flag to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSubscribeSystemMessagesChanged(bool subscribe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSubscribeSystemMessagesChanged(subscribe, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndSubscribeSystemMessagesChanged(System.IAsyncResult result) {
            base.Channel.EndSubscribeSystemMessagesChanged(result);
        }
        
        /// <summary>
        /// Unboxes slot 0 to bool. The array always holds the bool that
        /// SubscribeSystemMessagesChangedAsync boxed, so the unboxing never meets null.
        /// </summary>
        private System.IAsyncResult OnBeginSubscribeSystemMessagesChanged(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            bool subscribe = ((bool)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginSubscribeSystemMessagesChanged(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// Has no outputs and returns null to InvokeAsync. A fault from End reaches handlers only
        /// through e.Error.
        /// </summary>
        private object[] OnEndSubscribeSystemMessagesChanged(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndSubscribeSystemMessagesChanged(result);
            return null;
        }
        
        /// <summary>
        /// Raises the event only when a handler is attached. Handlers learn only whether the
        /// request completed, failed or was cancelled.
        /// </summary>
        private void OnSubscribeSystemMessagesChangedCompleted(object state) {
            if ((this.subscribeSystemMessagesChangedCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.subscribeSystemMessagesChangedCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SubscribeSystemMessagesChangedAsync(bool subscribe) {
            this.SubscribeSystemMessagesChangedAsync(subscribe, null);
        }
        
        /// <summary>
        /// The flag is boxed into a one-element array, which OnBeginSubscribeSystemMessagesChanged
        /// unboxes at index 0.
        /// </summary>
        public void SubscribeSystemMessagesChangedAsync(bool subscribe, object userState) {
            if ((this.onBeginSubscribeSystemMessagesChangedDelegate == null)) {
                this.onBeginSubscribeSystemMessagesChangedDelegate = new BeginOperationDelegate(this.OnBeginSubscribeSystemMessagesChanged);
            }
            if ((this.onEndSubscribeSystemMessagesChangedDelegate == null)) {
                this.onEndSubscribeSystemMessagesChangedDelegate = new EndOperationDelegate(this.OnEndSubscribeSystemMessagesChanged);
            }
            if ((this.onSubscribeSystemMessagesChangedCompletedDelegate == null)) {
                this.onSubscribeSystemMessagesChangedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSubscribeSystemMessagesChangedCompleted);
            }
            base.InvokeAsync(this.onBeginSubscribeSystemMessagesChangedDelegate, new object[] {
                        subscribe}, this.onEndSubscribeSystemMessagesChangedDelegate, this.onSubscribeSystemMessagesChangedCompletedDelegate, userState);
        }

        /// <summary>
        /// Identifies the job by a Guid and forwards it to the channel as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginRunJob(System.Guid jobId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRunJob(jobId, callback, asyncState);
        }
        
        /// <summary>
        /// Has no return value; it completes the request and rethrows any fault from it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndRunJob(System.IAsyncResult result) {
            base.Channel.EndRunJob(result);
        }
        
        /// <summary>
        /// RunJobAsync boxed the Guid and it is unboxed here. Because Guid is a value type, the
        /// array slot is never null.
        /// </summary>
        private System.IAsyncResult OnBeginRunJob(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Guid jobId = ((System.Guid)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginRunJob(jobId, callback, asyncState);
        }
        
        /// <summary>
        /// RunJob has no outputs, so the array is null, and its completion handler reports only
        /// error, cancellation and user state.
        /// </summary>
        private object[] OnEndRunJob(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndRunJob(result);
            return null;
        }
        
        /// <summary>
        /// The args carry only whether EndRunJob returned or threw. Nothing about the job itself
        /// comes back through this event.
        /// </summary>
        private void OnRunJobCompleted(object state) {
            if ((this.runJobCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.runJobCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RunJobAsync(System.Guid jobId) {
            this.RunJobAsync(jobId, null);
        }
        
        /// <summary>
        /// Example: RunJobAsync(id, s) sends {id}, and the begin helper calls BeginRunJob(id, ...).
        /// The runJobCompleted handlers then receive any Error from EndRunJob, with UserState s.
        /// </summary>
        public void RunJobAsync(System.Guid jobId, object userState) {
            if ((this.onBeginRunJobDelegate == null)) {
                this.onBeginRunJobDelegate = new BeginOperationDelegate(this.OnBeginRunJob);
            }
            if ((this.onEndRunJobDelegate == null)) {
                this.onEndRunJobDelegate = new EndOperationDelegate(this.OnEndRunJob);
            }
            if ((this.onRunJobCompletedDelegate == null)) {
                this.onRunJobCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRunJobCompleted);
            }
            base.InvokeAsync(this.onBeginRunJobDelegate, new object[] {
                        jobId}, this.onEndRunJobDelegate, this.onRunJobCompletedDelegate, userState);
        }

        /// <summary>
        /// Mirrors BeginRunJob, with the same Guid argument forwarded unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginStopJob(System.Guid jobId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopJob(jobId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndStopJob(System.IAsyncResult result) {
            base.Channel.EndStopJob(result);
        }
        
        /// <summary>
        /// Unboxes the Guid that StopJobAsync placed at slot 0.
        /// </summary>
        private System.IAsyncResult OnBeginStopJob(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Guid jobId = ((System.Guid)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginStopJob(jobId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because stopping a job has no outputs.
        /// </summary>
        private object[] OnEndStopJob(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndStopJob(result);
            return null;
        }
        
        private void OnStopJobCompleted(object state) {
            if ((this.stopJobCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.stopJobCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StopJobAsync(System.Guid jobId) {
            this.StopJobAsync(jobId, null);
        }
        
        /// <summary>
        /// StopJob has its own three cached delegates, separate from RunJob's, so run and stop
        /// completions go to different events even for the same job Guid.
        /// </summary>
        public void StopJobAsync(System.Guid jobId, object userState) {
            if ((this.onBeginStopJobDelegate == null)) {
                this.onBeginStopJobDelegate = new BeginOperationDelegate(this.OnBeginStopJob);
            }
            if ((this.onEndStopJobDelegate == null)) {
                this.onEndStopJobDelegate = new EndOperationDelegate(this.OnEndStopJob);
            }
            if ((this.onStopJobCompletedDelegate == null)) {
                this.onStopJobCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopJobCompleted);
            }
            base.InvokeAsync(this.onBeginStopJobDelegate, new object[] {
                        jobId}, this.onEndStopJobDelegate, this.onStopJobCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes the same RemoteQuery input type as GetAllSystemMessageExt and forwards it
        /// unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetJobSessionsHistory(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetJobSessionsHistory(remoteQuery, callback, asyncState);
        }
        
        /// <summary>
        /// Like EndGetAllSystemMessageExt, it returns the session items and sets a
        /// RemoteQueryResult through out, both filled only when End completes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSessionDataItem> IZalrivoConnectionPointServer.EndGetJobSessionsHistory(out Velraren.Zalrivo.Model.RemoteQueryResult remoteQueryResult, System.IAsyncResult result) {
            return base.Channel.EndGetJobSessionsHistory(out remoteQueryResult, result);
        }
        
        /// <summary>
        /// Unpacks the RemoteQuery from slot 0 of the array built by GetJobSessionsHistoryAsync. A
        /// null query passes the cast and is forwarded as null.
        /// </summary>
        private System.IAsyncResult OnBeginGetJobSessionsHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.RemoteQuery remoteQuery = ((Velraren.Zalrivo.Model.RemoteQuery)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetJobSessionsHistory(remoteQuery, callback, asyncState);
        }
        
        /// <summary>
        /// Uses the same two-output packing as OnEndGetAllSystemMessageExt: slot 0 holds the
        /// RemoteQueryResult and slot 1 the JobSessionDataItem collection.
        /// GetJobSessionsHistoryCompletedEventArgs receives this array as Results, so the order
        /// must not change on one side only.
        /// </summary>
        private object[] OnEndGetJobSessionsHistory(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.RemoteQueryResult remoteQueryResult = this.GetDefaultValueForInitialization<Velraren.Zalrivo.Model.RemoteQueryResult>();
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.JobSessionDataItem> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetJobSessionsHistory(out remoteQueryResult, result);
            return new object[] {
                    remoteQueryResult,
                    retVal};
        }
        
        /// <summary>
        /// Raises the history event only when a handler is attached. Otherwise both outputs, and
        /// any error, are not reported.
        /// </summary>
        private void OnGetJobSessionsHistoryCompleted(object state) {
            if ((this.getJobSessionsHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getJobSessionsHistoryCompleted(this, new GetJobSessionsHistoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState on to the full overload.
        /// </summary>
        public void GetJobSessionsHistoryAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery) {
            this.GetJobSessionsHistoryAsync(remoteQuery, null);
        }
        
        /// <summary>
        /// Example: GetJobSessionsHistoryAsync(q, s) sends {q}. On success, the event carries
        /// Results {queryResult, items} with UserState s, and the one-argument overload would give
        /// UserState null.
        /// </summary>
        public void GetJobSessionsHistoryAsync(Velraren.Zalrivo.Model.RemoteQuery remoteQuery, object userState) {
            if ((this.onBeginGetJobSessionsHistoryDelegate == null)) {
                this.onBeginGetJobSessionsHistoryDelegate = new BeginOperationDelegate(this.OnBeginGetJobSessionsHistory);
            }
            if ((this.onEndGetJobSessionsHistoryDelegate == null)) {
                this.onEndGetJobSessionsHistoryDelegate = new EndOperationDelegate(this.OnEndGetJobSessionsHistory);
            }
            if ((this.onGetJobSessionsHistoryCompletedDelegate == null)) {
                this.onGetJobSessionsHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetJobSessionsHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginGetJobSessionsHistoryDelegate, new object[] {
                        remoteQuery}, this.onEndGetJobSessionsHistoryDelegate, this.onGetJobSessionsHistoryCompletedDelegate, userState);
        }
    }
}
