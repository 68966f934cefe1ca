#pragma warning disable 1591

namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    using System;
    
    
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        
        /// <summary>
        /// Explicit implementation of the interface's Begin method; it only forwards to
        /// base.Channel, the proxy that carries the request to the service. The Advanced
        /// EditorBrowsable setting keeps it out of normal IntelliSense lists, so callers are
        /// steered to SchedulerGetJobTypesAsync. The family string is passed on exactly as given,
        /// null included, together with the callback and state that InvokeAsync supplies.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerGetJobTypes(string family, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerGetJobTypes(family, callback, asyncState);
        }
        /// <summary>
        /// Takes the IAsyncResult returned by the matching Begin call. The channel's End method
        /// hands back the TaskType collection from the reply, or throws when the call failed, so
        /// this is the point where a service fault surfaces.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> IZalrivoConnectionPointServer.EndSchedulerGetJobTypes(System.IAsyncResult result) {
            return base.Channel.EndSchedulerGetJobTypes(result);
        }
        
        /// <summary>
        /// Used by InvokeAsync as the BeginOperationDelegate. VerifyCallbackEvents runs first,
        /// before any request goes out. The callback and asyncState come from InvokeAsync and must
        /// be passed through unchanged, because InvokeAsync uses them to find its own bookkeeping
        /// when the call completes.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerGetJobTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            // Index 0 holds the family string, because SchedulerGetJobTypesAsync builds a
            // one-element array. The cast from object only restores the static type, and a null
            // family stays null.
            string family = ((string)(inValues[0]));
            // The cast to IZalrivoConnectionPointServer is required. BeginSchedulerGetJobTypes is
            // implemented explicitly, so it can only be reached through the interface.
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerGetJobTypes(family, callback, asyncState);
        }
        
        /// <summary>
        /// Used by InvokeAsync as the EndOperationDelegate once the call has finished. The TaskType
        /// collection becomes the single element of the returned array, which InvokeAsync later
        /// hands over as e.Results; SchedulerGetJobTypesCompletedEventArgs receives that array
        /// whole, so the one-element layout has to stay in step with that class.
        /// </summary>
        private object[] OnEndSchedulerGetJobTypes(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> retVal = ((IZalrivoConnectionPointServer)(this)).EndSchedulerGetJobTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The SendOrPostCallback that InvokeAsync posts when the call is over, through the
        /// synchronization context captured when the call started. The state is the
        /// InvokeAsyncCompletedEventArgs built by InvokeAsync, carrying Results, Error, Cancelled
        /// and the caller's userState.
        /// </summary>
        private void OnSchedulerGetJobTypesCompleted(object state) {
            // When no handler is attached to schedulerGetJobTypesCompleted, the outcome, including
            // any error, goes nowhere.
            if ((this.schedulerGetJobTypesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                // All four base values are copied into the typed arguments. When the End call
                // threw, Error holds that exception and no result array was produced, so a handler
                // should test Error before it reads the result.
                this.schedulerGetJobTypesCompleted(this, new SchedulerGetJobTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState. Handlers then have no token to tell overlapping
        /// calls apart, so use the other overload when several requests can be outstanding.
        /// </summary>
        public void SchedulerGetJobTypesAsync(string family) {
            this.SchedulerGetJobTypesAsync(family, null);
        }
        
        /// <summary>
        /// Starts the call and returns at once; the result arrives only through
        /// schedulerGetJobTypesCompleted. userState is handed back unchanged in the event
        /// arguments, so a caller asking for two families in a row can pass each family string as
        /// userState and match every reply to its request.
        /// </summary>
        public void SchedulerGetJobTypesAsync(string family, object userState) {
            // The three delegates are created on first use and stored in fields, so later calls on
            // the same client reuse the same instances. Every other operation in this class
            // follows the same pattern with its own three fields.
            if ((this.onBeginSchedulerGetJobTypesDelegate == null)) {
                this.onBeginSchedulerGetJobTypesDelegate = new BeginOperationDelegate(this.OnBeginSchedulerGetJobTypes);
            }
            if ((this.onEndSchedulerGetJobTypesDelegate == null)) {
                this.onEndSchedulerGetJobTypesDelegate = new EndOperationDelegate(this.OnEndSchedulerGetJobTypes);
            }
            if ((this.onSchedulerGetJobTypesCompletedDelegate == null)) {
                this.onSchedulerGetJobTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerGetJobTypesCompleted);
            }
            // The order of items in this array is the contract with OnBeginSchedulerGetJobTypes,
            // which reads family from index 0. A new parameter has to be added here and read at
            // the same index there.
            base.InvokeAsync(this.onBeginSchedulerGetJobTypesDelegate, new object[] {
                        family}, this.onEndSchedulerGetJobTypesDelegate, this.onSchedulerGetJobTypesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the parameterless request straight to the channel; only the callback and state
        /// from InvokeAsync travel with it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginAdminConfigurationGetClasses(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdminConfigurationGetClasses(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection of strings read from the reply, or throws when the service call
        /// failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> IZalrivoConnectionPointServer.EndAdminConfigurationGetClasses(System.IAsyncResult result) {
            return base.Channel.EndAdminConfigurationGetClasses(result);
        }
        
        /// <summary>
        /// The operation takes no arguments. AdminConfigurationGetClassesAsync passes null as
        /// inValues, so this method must not index into it; it only runs VerifyCallbackEvents and
        /// calls Begin.
        /// </summary>
        private System.IAsyncResult OnBeginAdminConfigurationGetClasses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginAdminConfigurationGetClasses(callback, asyncState);
        }
        
        /// <summary>
        /// The string collection becomes the sole element of the result array that
        /// AdminConfigurationGetClassesCompletedEventArgs reads.
        /// </summary>
        private object[] OnEndAdminConfigurationGetClasses(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((IZalrivoConnectionPointServer)(this)).EndAdminConfigurationGetClasses(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the base arguments into AdminConfigurationGetClassesCompletedEventArgs and
        /// raises adminConfigurationGetClassesCompleted, but only when a handler is attached.
        /// </summary>
        private void OnAdminConfigurationGetClassesCompleted(object state) {
            if ((this.adminConfigurationGetClassesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.adminConfigurationGetClassesCompleted(this, new AdminConfigurationGetClassesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the request with a null userState.
        /// </summary>
        public void AdminConfigurationGetClassesAsync() {
            this.AdminConfigurationGetClassesAsync(null);
        }
        
        /// <summary>
        /// Because there are no parameters, null rather than an empty array is passed to
        /// InvokeAsync as the argument array, which matches the OnBegin method that never reads it.
        /// </summary>
        public void AdminConfigurationGetClassesAsync(object userState) {
            if ((this.onBeginAdminConfigurationGetClassesDelegate == null)) {
                this.onBeginAdminConfigurationGetClassesDelegate = new BeginOperationDelegate(this.OnBeginAdminConfigurationGetClasses);
            }
            if ((this.onEndAdminConfigurationGetClassesDelegate == null)) {
                this.onEndAdminConfigurationGetClassesDelegate = new EndOperationDelegate(this.OnEndAdminConfigurationGetClasses);
            }
            if ((this.onAdminConfigurationGetClassesCompletedDelegate == null)) {
                this.onAdminConfigurationGetClassesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdminConfigurationGetClassesCompleted);
            }
            base.InvokeAsync(this.onBeginAdminConfigurationGetClassesDelegate, null, this.onEndAdminConfigurationGetClassesDelegate, this.onAdminConfigurationGetClassesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the configurationClass string to the channel unchanged. The reply, a dictionary of
        /// string keys and values, is collected by EndAdminConfigurationGetClassData.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginAdminConfigurationGetClassData(string configurationClass, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdminConfigurationGetClassData(configurationClass, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Dictionary&lt;string, string&gt; taken from the reply, or throws when the
        /// service reported a failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> IZalrivoConnectionPointServer.EndAdminConfigurationGetClassData(System.IAsyncResult result) {
            return base.Channel.EndAdminConfigurationGetClassData(result);
        }
        
        /// <summary>
        /// configurationClass is read from index 0 of the array that
        /// AdminConfigurationGetClassDataAsync builds, after VerifyCallbackEvents has run.
        /// </summary>
        private System.IAsyncResult OnBeginAdminConfigurationGetClassData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            string configurationClass = ((string)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginAdminConfigurationGetClassData(configurationClass, callback, asyncState);
        }
        
        /// <summary>
        /// The whole dictionary is stored as one element, so a handler gets it back as a single
        /// result rather than as entries spread over the array.
        /// </summary>
        private object[] OnEndAdminConfigurationGetClassData(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, string> retVal = ((IZalrivoConnectionPointServer)(this)).EndAdminConfigurationGetClassData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises adminConfigurationGetClassDataCompleted with typed arguments built from Results,
        /// Error, Cancelled and UserState; nothing happens without a handler.
        /// </summary>
        private void OnAdminConfigurationGetClassDataCompleted(object state) {
            if ((this.adminConfigurationGetClassDataCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.adminConfigurationGetClassDataCompleted(this, new AdminConfigurationGetClassDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState.
        /// </summary>
        public void AdminConfigurationGetClassDataAsync(string configurationClass) {
            this.AdminConfigurationGetClassDataAsync(configurationClass, null);
        }
        
        /// <summary>
        /// Each call is independent of any other on this client. A caller that has to read a
        /// class's data before saving it with AdminSaveConfigurationAsync must start the save from
        /// this operation's Completed handler.
        /// </summary>
        public void AdminConfigurationGetClassDataAsync(string configurationClass, object userState) {
            if ((this.onBeginAdminConfigurationGetClassDataDelegate == null)) {
                this.onBeginAdminConfigurationGetClassDataDelegate = new BeginOperationDelegate(this.OnBeginAdminConfigurationGetClassData);
            }
            if ((this.onEndAdminConfigurationGetClassDataDelegate == null)) {
                this.onEndAdminConfigurationGetClassDataDelegate = new EndOperationDelegate(this.OnEndAdminConfigurationGetClassData);
            }
            if ((this.onAdminConfigurationGetClassDataCompletedDelegate == null)) {
                this.onAdminConfigurationGetClassDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdminConfigurationGetClassDataCompleted);
            }
            // The class name is packed at index 0, the position
            // OnBeginAdminConfigurationGetClassData reads.
            base.InvokeAsync(this.onBeginAdminConfigurationGetClassDataDelegate, new object[] {
                        configurationClass}, this.onEndAdminConfigurationGetClassDataDelegate, this.onAdminConfigurationGetClassDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes two request values, the class name and its data, and forwards both to the channel
        /// as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginAdminSaveConfiguration(string configurationClass, System.Collections.Generic.Dictionary<string, string> configurationData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdminSaveConfiguration(configurationClass, configurationData, callback, asyncState);
        }
        
        /// <summary>
        /// End has no value to return, but it still has to be called: it completes the call and
        /// throws any fault the service sent back.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndAdminSaveConfiguration(System.IAsyncResult result) {
            base.Channel.EndAdminSaveConfiguration(result);
        }
        
        /// <summary>
        /// Two values are unpacked by position. Index 0 is the class name and index 1 the
        /// dictionary, the order AdminSaveConfigurationAsync uses; with the two swapped, the cast
        /// to string at index 0 would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginAdminSaveConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            string configurationClass = ((string)(inValues[0]));
            System.Collections.Generic.Dictionary<string, string> configurationData = ((System.Collections.Generic.Dictionary<string, string>)(inValues[1]));
            return ((IZalrivoConnectionPointServer)(this)).BeginAdminSaveConfiguration(configurationClass, configurationData, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null instead of an array because the operation has no result.
        /// OnAdminSaveConfigurationCompleted therefore never touches e.Results.
        /// </summary>
        private object[] OnEndAdminSaveConfiguration(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndAdminSaveConfiguration(result);
            return null;
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs, which holds only Error, Cancelled and UserState;
        /// a handler learns that the save succeeded only from Error being null.
        /// </summary>
        private void OnAdminSaveConfigurationCompleted(object state) {
            if ((this.adminSaveConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.adminSaveConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void AdminSaveConfigurationAsync(string configurationClass, System.Collections.Generic.Dictionary<string, string> configurationData) {
            this.AdminSaveConfigurationAsync(configurationClass, configurationData, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations, with the delegates bound to the save
        /// methods above.
        /// </summary>
        public void AdminSaveConfigurationAsync(string configurationClass, System.Collections.Generic.Dictionary<string, string> configurationData, object userState) {
            if ((this.onBeginAdminSaveConfigurationDelegate == null)) {
                this.onBeginAdminSaveConfigurationDelegate = new BeginOperationDelegate(this.OnBeginAdminSaveConfiguration);
            }
            if ((this.onEndAdminSaveConfigurationDelegate == null)) {
                this.onEndAdminSaveConfigurationDelegate = new EndOperationDelegate(this.OnEndAdminSaveConfiguration);
            }
            if ((this.onAdminSaveConfigurationCompletedDelegate == null)) {
                this.onAdminSaveConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdminSaveConfigurationCompleted);
            }
            // The array holds the class name, then the dictionary, in the order
            // OnBeginAdminSaveConfiguration reads them.
            base.InvokeAsync(this.onBeginAdminSaveConfigurationDelegate, new object[] {
                        configurationClass,
                        configurationData}, this.onEndAdminSaveConfigurationDelegate, this.onAdminSaveConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the subscribe flag to the channel as a plain bool.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginAdminSubscribeMirrorInfo(bool subscribe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAdminSubscribeMirrorInfo(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// No value comes back; this call only completes the operation or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndAdminSubscribeMirrorInfo(System.IAsyncResult result) {
            base.Channel.EndAdminSubscribeMirrorInfo(result);
        }
        
        /// <summary>
        /// The flag was boxed when AdminSubscribeMirrorInfoAsync put it into the object array, and
        /// the cast at index 0 unboxes it. A call with true and a call with false follow the same
        /// path and differ only in this value.
        /// </summary>
        private System.IAsyncResult OnBeginAdminSubscribeMirrorInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            bool subscribe = ((bool)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginAdminSubscribeMirrorInfo(subscribe, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is no result to hand to the event.
        /// </summary>
        private object[] OnEndAdminSubscribeMirrorInfo(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndAdminSubscribeMirrorInfo(result);
            return null;
        }
        
        /// <summary>
        /// Raises adminSubscribeMirrorInfoCompleted with only error, cancellation and state
        /// information.
        /// </summary>
        private void OnAdminSubscribeMirrorInfoCompleted(object state) {
            if ((this.adminSubscribeMirrorInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.adminSubscribeMirrorInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void AdminSubscribeMirrorInfoAsync(bool subscribe) {
            this.AdminSubscribeMirrorInfoAsync(subscribe, null);
        }
        
        /// <summary>
        /// Nothing in these methods checks or records whether a subscription is already active, so
        /// each call sends its own request; two calls with true send two subscribe requests.
        /// </summary>
        public void AdminSubscribeMirrorInfoAsync(bool subscribe, object userState) {
            if ((this.onBeginAdminSubscribeMirrorInfoDelegate == null)) {
                this.onBeginAdminSubscribeMirrorInfoDelegate = new BeginOperationDelegate(this.OnBeginAdminSubscribeMirrorInfo);
            }
            if ((this.onEndAdminSubscribeMirrorInfoDelegate == null)) {
                this.onEndAdminSubscribeMirrorInfoDelegate = new EndOperationDelegate(this.OnEndAdminSubscribeMirrorInfo);
            }
            if ((this.onAdminSubscribeMirrorInfoCompletedDelegate == null)) {
                this.onAdminSubscribeMirrorInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAdminSubscribeMirrorInfoCompleted);
            }
            // The bool is boxed into index 0 of the argument array.
            base.InvokeAsync(this.onBeginAdminSubscribeMirrorInfoDelegate, new object[] {
                        subscribe}, this.onEndAdminSubscribeMirrorInfoDelegate, this.onAdminSubscribeMirrorInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike BeginSchedulerGetJobTypes, takes no family argument and forwards only the
        /// callback and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerGetAllJobTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerGetAllJobTypes(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the same TaskType collection type as EndSchedulerGetJobTypes, or throws on a
        /// failed call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> IZalrivoConnectionPointServer.EndSchedulerGetAllJobTypes(System.IAsyncResult result) {
            return base.Channel.EndSchedulerGetAllJobTypes(result);
        }
        
        /// <summary>
        /// inValues is null for this operation and is not read.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerGetAllJobTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerGetAllJobTypes(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the TaskType collection as the single element that
        /// SchedulerGetAllJobTypesCompletedEventArgs reads.
        /// </summary>
        private object[] OnEndSchedulerGetAllJobTypes(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.TaskType> retVal = ((IZalrivoConnectionPointServer)(this)).EndSchedulerGetAllJobTypes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises schedulerGetAllJobTypesCompleted when a handler is attached; otherwise the result
        /// is dropped.
        /// </summary>
        private void OnSchedulerGetAllJobTypesCompleted(object state) {
            if ((this.schedulerGetAllJobTypesCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.schedulerGetAllJobTypesCompleted(this, new SchedulerGetAllJobTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SchedulerGetAllJobTypesAsync() {
            this.SchedulerGetAllJobTypesAsync(null);
        }
        
        /// <summary>
        /// Passes null as the argument array, matching the parameterless
        /// OnBeginSchedulerGetAllJobTypes.
        /// </summary>
        public void SchedulerGetAllJobTypesAsync(object userState) {
            if ((this.onBeginSchedulerGetAllJobTypesDelegate == null)) {
                this.onBeginSchedulerGetAllJobTypesDelegate = new BeginOperationDelegate(this.OnBeginSchedulerGetAllJobTypes);
            }
            if ((this.onEndSchedulerGetAllJobTypesDelegate == null)) {
                this.onEndSchedulerGetAllJobTypesDelegate = new EndOperationDelegate(this.OnEndSchedulerGetAllJobTypes);
            }
            if ((this.onSchedulerGetAllJobTypesCompletedDelegate == null)) {
                this.onSchedulerGetAllJobTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerGetAllJobTypesCompleted);
            }
            base.InvokeAsync(this.onBeginSchedulerGetAllJobTypesDelegate, null, this.onEndSchedulerGetAllJobTypesDelegate, this.onSchedulerGetAllJobTypesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards three request values to the channel, report name, format and language code, in
        /// that order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGenerateReport(string reportName, Velraren.Zalrivo.Model.ReportFormat format, string languageCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateReport(reportName, format, languageCode, callback, asyncState);
        }
        
        /// <summary>
        /// Void End: this call does not return the report itself. It only completes the operation
        /// or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndGenerateReport(System.IAsyncResult result) {
            base.Channel.EndGenerateReport(result);
        }
        
        /// <summary>
        /// Unpacks three values by position. For GenerateReportAsync(name, format, code) the array
        /// is {name, format, code}: index 0 is the name string, index 1 the boxed ReportFormat that
        /// the cast unboxes, and index 2 the language code.
        /// </summary>
        private System.IAsyncResult OnBeginGenerateReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            string reportName = ((string)(inValues[0]));
            Velraren.Zalrivo.Model.ReportFormat format = ((Velraren.Zalrivo.Model.ReportFormat)(inValues[1]));
            string languageCode = ((string)(inValues[2]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGenerateReport(reportName, format, languageCode, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null; this operation produces no result array.
        /// </summary>
        private object[] OnEndGenerateReport(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndGenerateReport(result);
            return null;
        }
        
        /// <summary>
        /// Raises GenerateReportCompleted with plain AsyncCompletedEventArgs, since only success or
        /// failure is reported.
        /// </summary>
        private void OnGenerateReportCompleted(object state) {
            if ((this.GenerateReportCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GenerateReportCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GenerateReportAsync(string reportName, Velraren.Zalrivo.Model.ReportFormat format, string languageCode) {
            this.GenerateReportAsync(reportName, format, languageCode, null);
        }
        
        /// <summary>
        /// The three values are packed in the order OnBeginGenerateReport reads them, and the enum
        /// value is boxed on the way in.
        /// </summary>
        public void GenerateReportAsync(string reportName, Velraren.Zalrivo.Model.ReportFormat format, string languageCode, object userState) {
            if ((this.onBeginGenerateReportDelegate == null)) {
                this.onBeginGenerateReportDelegate = new BeginOperationDelegate(this.OnBeginGenerateReport);
            }
            if ((this.onEndGenerateReportDelegate == null)) {
                this.onEndGenerateReportDelegate = new EndOperationDelegate(this.OnEndGenerateReport);
            }
            if ((this.onGenerateReportCompletedDelegate == null)) {
                this.onGenerateReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateReportCompleted);
            }
            base.InvokeAsync(this.onBeginGenerateReportDelegate, new object[] {
                        reportName,
                        format,
                        languageCode}, this.onEndGenerateReportDelegate, this.onGenerateReportCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards a parameterless request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetReports(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReports(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the collection of Report objects read from the reply, or throws when the call
        /// failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Report> IZalrivoConnectionPointServer.EndGetReports(System.IAsyncResult result) {
            return base.Channel.EndGetReports(result);
        }
        
        /// <summary>
        /// GetReportsAsync passes null as inValues, so only VerifyCallbackEvents and the Begin call
        /// run here.
        /// </summary>
        private System.IAsyncResult OnBeginGetReports(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetReports(callback, asyncState);
        }
        
        /// <summary>
        /// The Report collection becomes the single element that GetReportsCompletedEventArgs
        /// reads.
        /// </summary>
        private object[] OnEndGetReports(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Report> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetReports(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetReportsCompleted only when a handler is attached.
        /// </summary>
        private void OnGetReportsCompleted(object state) {
            if ((this.GetReportsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportsCompleted(this, new GetReportsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetReportsAsync() {
            this.GetReportsAsync(null);
        }
        
        /// <summary>
        /// Null argument array, as for every parameterless operation in this class.
        /// </summary>
        public void GetReportsAsync(object userState) {
            if ((this.onBeginGetReportsDelegate == null)) {
                this.onBeginGetReportsDelegate = new BeginOperationDelegate(this.OnBeginGetReports);
            }
            if ((this.onEndGetReportsDelegate == null)) {
                this.onEndGetReportsDelegate = new EndOperationDelegate(this.OnEndGetReports);
            }
            if ((this.onGetReportsCompletedDelegate == null)) {
                this.onGetReportsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportsCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportsDelegate, null, this.onEndGetReportsDelegate, this.onGetReportsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The whole NodeGroup object is sent to the channel, not just an identifier.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogDeleteNodeGroup(Velraren.Zalrivo.Model.NodeGroup nodeGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCatalogDeleteNodeGroup(nodeGroup, callback, asyncState);
        }
        
        /// <summary>
        /// No value comes back; a failure shows up as an exception from this End call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndCatalogDeleteNodeGroup(System.IAsyncResult result) {
            base.Channel.EndCatalogDeleteNodeGroup(result);
        }
        
        /// <summary>
        /// Reads the NodeGroup from index 0; a null group passes through the cast and is sent as
        /// given.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogDeleteNodeGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.NodeGroup nodeGroup = ((Velraren.Zalrivo.Model.NodeGroup)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogDeleteNodeGroup(nodeGroup, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is no result.
        /// </summary>
        private object[] OnEndCatalogDeleteNodeGroup(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndCatalogDeleteNodeGroup(result);
            return null;
        }
        
        /// <summary>
        /// Raises CatalogDeleteNodeGroupCompleted with plain AsyncCompletedEventArgs; a null Error
        /// is the only sign that the deletion call succeeded.
        /// </summary>
        private void OnCatalogDeleteNodeGroupCompleted(object state) {
            if ((this.CatalogDeleteNodeGroupCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.CatalogDeleteNodeGroupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void CatalogDeleteNodeGroupAsync(Velraren.Zalrivo.Model.NodeGroup nodeGroup) {
            this.CatalogDeleteNodeGroupAsync(nodeGroup, null);
        }
        
        /// <summary>
        /// The NodeGroup is packed at index 0 for OnBeginCatalogDeleteNodeGroup.
        /// </summary>
        public void CatalogDeleteNodeGroupAsync(Velraren.Zalrivo.Model.NodeGroup nodeGroup, object userState) {
            if ((this.onBeginCatalogDeleteNodeGroupDelegate == null)) {
                this.onBeginCatalogDeleteNodeGroupDelegate = new BeginOperationDelegate(this.OnBeginCatalogDeleteNodeGroup);
            }
            if ((this.onEndCatalogDeleteNodeGroupDelegate == null)) {
                this.onEndCatalogDeleteNodeGroupDelegate = new EndOperationDelegate(this.OnEndCatalogDeleteNodeGroup);
            }
            if ((this.onCatalogDeleteNodeGroupCompletedDelegate == null)) {
                this.onCatalogDeleteNodeGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogDeleteNodeGroupCompleted);
            }
            base.InvokeAsync(this.onBeginCatalogDeleteNodeGroupDelegate, new object[] {
                        nodeGroup}, this.onEndCatalogDeleteNodeGroupDelegate, this.onCatalogDeleteNodeGroupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole Node object to the channel, just as the group deletion sends a
        /// NodeGroup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginCatalogDeleteNode(Velraren.Zalrivo.Model.Node node, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCatalogDeleteNode(node, callback, asyncState);
        }
        
        /// <summary>
        /// Void End that completes the call or throws the service's fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndCatalogDeleteNode(System.IAsyncResult result) {
            base.Channel.EndCatalogDeleteNode(result);
        }
        
        /// <summary>
        /// The Node comes from index 0 of the array built by CatalogDeleteNodeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginCatalogDeleteNode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.Node node = ((Velraren.Zalrivo.Model.Node)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginCatalogDeleteNode(node, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null; the Completed handler gets no result.
        /// </summary>
        private object[] OnEndCatalogDeleteNode(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndCatalogDeleteNode(result);
            return null;
        }
        
        /// <summary>
        /// Raises CatalogDeleteNodeCompleted with only error, cancellation and state.
        /// </summary>
        private void OnCatalogDeleteNodeCompleted(object state) {
            if ((this.CatalogDeleteNodeCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.CatalogDeleteNodeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void CatalogDeleteNodeAsync(Velraren.Zalrivo.Model.Node node) {
            this.CatalogDeleteNodeAsync(node, null);
        }
        
        /// <summary>
        /// Packs the node at index 0 and starts the call through InvokeAsync.
        /// </summary>
        public void CatalogDeleteNodeAsync(Velraren.Zalrivo.Model.Node node, object userState) {
            if ((this.onBeginCatalogDeleteNodeDelegate == null)) {
                this.onBeginCatalogDeleteNodeDelegate = new BeginOperationDelegate(this.OnBeginCatalogDeleteNode);
            }
            if ((this.onEndCatalogDeleteNodeDelegate == null)) {
                this.onEndCatalogDeleteNodeDelegate = new EndOperationDelegate(this.OnEndCatalogDeleteNode);
            }
            if ((this.onCatalogDeleteNodeCompletedDelegate == null)) {
                this.onCatalogDeleteNodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCatalogDeleteNodeCompleted);
            }
            base.InvokeAsync(this.onBeginCatalogDeleteNodeDelegate, new object[] {
                        node}, this.onEndCatalogDeleteNodeDelegate, this.onCatalogDeleteNodeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Parameterless request forwarded to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginActiveDirectoryGetDomains(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginActiveDirectoryGetDomains(callback, asyncState);
        }
        
        /// <summary>
        /// Returns a collection of strings from the reply, or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<string> IZalrivoConnectionPointServer.EndActiveDirectoryGetDomains(System.IAsyncResult result) {
            return base.Channel.EndActiveDirectoryGetDomains(result);
        }
        
        /// <summary>
        /// inValues is null here and is never read.
        /// </summary>
        private System.IAsyncResult OnBeginActiveDirectoryGetDomains(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginActiveDirectoryGetDomains(callback, asyncState);
        }
        
        /// <summary>
        /// The string collection is the single result element for
        /// ActiveDirectoryGetDomainsCompletedEventArgs.
        /// </summary>
        private object[] OnEndActiveDirectoryGetDomains(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<string> retVal = ((IZalrivoConnectionPointServer)(this)).EndActiveDirectoryGetDomains(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ActiveDirectoryGetDomainsCompleted only when a handler is attached.
        /// </summary>
        private void OnActiveDirectoryGetDomainsCompleted(object state) {
            if ((this.ActiveDirectoryGetDomainsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.ActiveDirectoryGetDomainsCompleted(this, new ActiveDirectoryGetDomainsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void ActiveDirectoryGetDomainsAsync() {
            this.ActiveDirectoryGetDomainsAsync(null);
        }
        
        /// <summary>
        /// Null argument array, since the operation takes no parameters.
        /// </summary>
        public void ActiveDirectoryGetDomainsAsync(object userState) {
            if ((this.onBeginActiveDirectoryGetDomainsDelegate == null)) {
                this.onBeginActiveDirectoryGetDomainsDelegate = new BeginOperationDelegate(this.OnBeginActiveDirectoryGetDomains);
            }
            if ((this.onEndActiveDirectoryGetDomainsDelegate == null)) {
                this.onEndActiveDirectoryGetDomainsDelegate = new EndOperationDelegate(this.OnEndActiveDirectoryGetDomains);
            }
            if ((this.onActiveDirectoryGetDomainsCompletedDelegate == null)) {
                this.onActiveDirectoryGetDomainsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnActiveDirectoryGetDomainsCompleted);
            }
            base.InvokeAsync(this.onBeginActiveDirectoryGetDomainsDelegate, null, this.onEndActiveDirectoryGetDomainsDelegate, this.onActiveDirectoryGetDomainsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Parameterless request forwarded to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginActiveDirectoryGetUsers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginActiveDirectoryGetUsers(callback, asyncState);
        }
        
        /// <summary>
        /// Returns a collection of ADUserInfo, a type from the Management.Iface namespace rather
        /// than from Model like most results in this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo> IZalrivoConnectionPointServer.EndActiveDirectoryGetUsers(System.IAsyncResult result) {
            return base.Channel.EndActiveDirectoryGetUsers(result);
        }
        
        /// <summary>
        /// inValues is null for this operation and is not read.
        /// </summary>
        private System.IAsyncResult OnBeginActiveDirectoryGetUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginActiveDirectoryGetUsers(callback, asyncState);
        }
        
        /// <summary>
        /// The ADUserInfo collection becomes the single element that
        /// ActiveDirectoryGetUsersCompletedEventArgs reads.
        /// </summary>
        private object[] OnEndActiveDirectoryGetUsers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Management.Iface.ADUserInfo> retVal = ((IZalrivoConnectionPointServer)(this)).EndActiveDirectoryGetUsers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ActiveDirectoryGetUsersCompleted if anything is listening.
        /// </summary>
        private void OnActiveDirectoryGetUsersCompleted(object state) {
            if ((this.ActiveDirectoryGetUsersCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.ActiveDirectoryGetUsersCompleted(this, new ActiveDirectoryGetUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void ActiveDirectoryGetUsersAsync() {
            this.ActiveDirectoryGetUsersAsync(null);
        }
        
        /// <summary>
        /// Passes null as the argument array to InvokeAsync.
        /// </summary>
        public void ActiveDirectoryGetUsersAsync(object userState) {
            if ((this.onBeginActiveDirectoryGetUsersDelegate == null)) {
                this.onBeginActiveDirectoryGetUsersDelegate = new BeginOperationDelegate(this.OnBeginActiveDirectoryGetUsers);
            }
            if ((this.onEndActiveDirectoryGetUsersDelegate == null)) {
                this.onEndActiveDirectoryGetUsersDelegate = new EndOperationDelegate(this.OnEndActiveDirectoryGetUsers);
            }
            if ((this.onActiveDirectoryGetUsersCompletedDelegate == null)) {
                this.onActiveDirectoryGetUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnActiveDirectoryGetUsersCompleted);
            }
            base.InvokeAsync(this.onBeginActiveDirectoryGetUsersDelegate, null, this.onEndActiveDirectoryGetUsersDelegate, this.onActiveDirectoryGetUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Parameterless request forwarded to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetUsers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUsers(callback, asyncState);
        }
        
        /// <summary>
        /// Returns a collection of Model.User, unlike EndActiveDirectoryGetUsers, which returns
        /// ADUserInfo entries.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.User> IZalrivoConnectionPointServer.EndGetUsers(System.IAsyncResult result) {
            return base.Channel.EndGetUsers(result);
        }
        
        /// <summary>
        /// No arguments to unpack.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetUsers(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the User collection as the single result element.
        /// </summary>
        private object[] OnEndGetUsers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.User> retVal = ((IZalrivoConnectionPointServer)(this)).EndGetUsers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetUsersCompleted with GetUsersCompletedEventArgs when a handler is attached.
        /// </summary>
        private void OnGetUsersCompleted(object state) {
            if ((this.GetUsersCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUsersCompleted(this, new GetUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetUsersAsync() {
            this.GetUsersAsync(null);
        }
        
        /// <summary>
        /// Null argument array, matching OnBeginGetUsers.
        /// </summary>
        public void GetUsersAsync(object userState) {
            if ((this.onBeginGetUsersDelegate == null)) {
                this.onBeginGetUsersDelegate = new BeginOperationDelegate(this.OnBeginGetUsers);
            }
            if ((this.onEndGetUsersDelegate == null)) {
                this.onEndGetUsersDelegate = new EndOperationDelegate(this.OnEndGetUsers);
            }
            if ((this.onGetUsersCompletedDelegate == null)) {
                this.onGetUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetUsersDelegate, null, this.onEndGetUsersDelegate, this.onGetUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the User object to the channel as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSaveUser(Velraren.Zalrivo.Model.User user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveUser(user, callback, asyncState);
        }
        
        /// <summary>
        /// The only End method in this class that returns a bool, taken from the reply; it throws
        /// instead when the call failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool IZalrivoConnectionPointServer.EndSaveUser(System.IAsyncResult result) {
            return base.Channel.EndSaveUser(result);
        }
        
        /// <summary>
        /// The User is read from index 0 of the array built by SaveUserAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSaveUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.User user = ((Velraren.Zalrivo.Model.User)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginSaveUser(user, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into a one-element array. A reply of true gives Results = {true},
        /// which SaveUserCompletedEventArgs receives as e.Results.
        /// </summary>
        private object[] OnEndSaveUser(System.IAsyncResult result) {
            bool retVal = ((IZalrivoConnectionPointServer)(this)).EndSaveUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the other save and delete operations here, this one raises typed arguments that
        /// carry Results, because the operation returns a value.
        /// </summary>
        private void OnSaveUserCompleted(object state) {
            if ((this.SaveUserCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveUserCompleted(this, new SaveUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SaveUserAsync(Velraren.Zalrivo.Model.User user) {
            this.SaveUserAsync(user, null);
        }
        
        /// <summary>
        /// Packs the user at index 0 for OnBeginSaveUser.
        /// </summary>
        public void SaveUserAsync(Velraren.Zalrivo.Model.User user, object userState) {
            if ((this.onBeginSaveUserDelegate == null)) {
                this.onBeginSaveUserDelegate = new BeginOperationDelegate(this.OnBeginSaveUser);
            }
            if ((this.onEndSaveUserDelegate == null)) {
                this.onEndSaveUserDelegate = new EndOperationDelegate(this.OnEndSaveUser);
            }
            if ((this.onSaveUserCompletedDelegate == null)) {
                this.onSaveUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveUserCompleted);
            }
            base.InvokeAsync(this.onBeginSaveUserDelegate, new object[] {
                        user}, this.onEndSaveUserDelegate, this.onSaveUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the User to be deleted to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginDeleteUser(Velraren.Zalrivo.Model.User user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteUser(user, callback, asyncState);
        }
        
        /// <summary>
        /// Void End; the call returns nothing and throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IZalrivoConnectionPointServer.EndDeleteUser(System.IAsyncResult result) {
            base.Channel.EndDeleteUser(result);
        }
        
        /// <summary>
        /// The User is taken from index 0 of the array built by DeleteUserAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            Velraren.Zalrivo.Model.User user = ((Velraren.Zalrivo.Model.User)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginDeleteUser(user, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null; nothing is passed to the event as a result.
        /// </summary>
        private object[] OnEndDeleteUser(System.IAsyncResult result) {
            ((IZalrivoConnectionPointServer)(this)).EndDeleteUser(result);
            return null;
        }
        
        /// <summary>
        /// Raises DeleteUserCompleted with plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnDeleteUserCompleted(object state) {
            if ((this.DeleteUserCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void DeleteUserAsync(Velraren.Zalrivo.Model.User user) {
            this.DeleteUserAsync(user, null);
        }
        
        /// <summary>
        /// Packs the user at index 0 and starts the call.
        /// </summary>
        public void DeleteUserAsync(Velraren.Zalrivo.Model.User user, object userState) {
            if ((this.onBeginDeleteUserDelegate == null)) {
                this.onBeginDeleteUserDelegate = new BeginOperationDelegate(this.OnBeginDeleteUser);
            }
            if ((this.onEndDeleteUserDelegate == null)) {
                this.onEndDeleteUserDelegate = new EndOperationDelegate(this.OnEndDeleteUser);
            }
            if ((this.onDeleteUserCompletedDelegate == null)) {
                this.onDeleteUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteUserCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteUserDelegate, new object[] {
                        user}, this.onEndDeleteUserDelegate, this.onDeleteUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Parameterless request forwarded to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetCurrentUser(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentUser(callback, asyncState);
        }
        
        /// <summary>
        /// Returns a single User rather than a collection, or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velraren.Zalrivo.Model.User IZalrivoConnectionPointServer.EndGetCurrentUser(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentUser(result);
        }
        
        /// <summary>
        /// No arguments; inValues is null.
        /// </summary>
        private System.IAsyncResult OnBeginGetCurrentUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginGetCurrentUser(callback, asyncState);
        }
        
        /// <summary>
        /// The single User is wrapped as the only element of the result array; a null User from the
        /// reply would be stored as a null element.
        /// </summary>
        private object[] OnEndGetCurrentUser(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.User retVal = ((IZalrivoConnectionPointServer)(this)).EndGetCurrentUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCurrentUserCompleted with GetCurrentUserCompletedEventArgs when a handler is
        /// attached.
        /// </summary>
        private void OnGetCurrentUserCompleted(object state) {
            if ((this.GetCurrentUserCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentUserCompleted(this, new GetCurrentUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetCurrentUserAsync() {
            this.GetCurrentUserAsync(null);
        }
        
        /// <summary>
        /// Null argument array, since there are no parameters.
        /// </summary>
        public void GetCurrentUserAsync(object userState) {
            if ((this.onBeginGetCurrentUserDelegate == null)) {
                this.onBeginGetCurrentUserDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentUser);
            }
            if ((this.onEndGetCurrentUserDelegate == null)) {
                this.onEndGetCurrentUserDelegate = new EndOperationDelegate(this.OnEndGetCurrentUser);
            }
            if ((this.onGetCurrentUserCompletedDelegate == null)) {
                this.onGetCurrentUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentUserCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentUserDelegate, null, this.onEndGetCurrentUserDelegate, this.onGetCurrentUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the Guid id to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetNodeById(System.Guid id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNodeById(id, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the single Node from the reply, or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velraren.Zalrivo.Model.Node IZalrivoConnectionPointServer.EndGetNodeById(System.IAsyncResult result) {
            return base.Channel.EndGetNodeById(result);
        }
        
        /// <summary>
        /// The Guid was boxed when GetNodeByIdAsync put it into the array, and the cast at index 0
        /// unboxes it.
        /// </summary>
        private System.IAsyncResult OnBeginGetNodeById(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Guid id = ((System.Guid)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetNodeById(id, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Node as the single result element.
        /// </summary>
        private object[] OnEndGetNodeById(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.Node retVal = ((IZalrivoConnectionPointServer)(this)).EndGetNodeById(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetNodeByIdCompleted only when a handler is attached.
        /// </summary>
        private void OnGetNodeByIdCompleted(object state) {
            if ((this.GetNodeByIdCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNodeByIdCompleted(this, new GetNodeByIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState; lookups for several ids at once are easier to match when
        /// each id is passed as userState through the other overload.
        /// </summary>
        public void GetNodeByIdAsync(System.Guid id) {
            this.GetNodeByIdAsync(id, null);
        }
        
        /// <summary>
        /// Packs the Guid at index 0, boxing it.
        /// </summary>
        public void GetNodeByIdAsync(System.Guid id, object userState) {
            if ((this.onBeginGetNodeByIdDelegate == null)) {
                this.onBeginGetNodeByIdDelegate = new BeginOperationDelegate(this.OnBeginGetNodeById);
            }
            if ((this.onEndGetNodeByIdDelegate == null)) {
                this.onEndGetNodeByIdDelegate = new EndOperationDelegate(this.OnEndGetNodeById);
            }
            if ((this.onGetNodeByIdCompletedDelegate == null)) {
                this.onGetNodeByIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNodeByIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetNodeByIdDelegate, new object[] {
                        id}, this.onEndGetNodeByIdDelegate, this.onGetNodeByIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the Guid id to the channel, as BeginGetNodeById does, but for a NodeGroup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginGetNodeGroupById(System.Guid id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNodeGroupById(id, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the single NodeGroup from the reply, or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velraren.Zalrivo.Model.NodeGroup IZalrivoConnectionPointServer.EndGetNodeGroupById(System.IAsyncResult result) {
            return base.Channel.EndGetNodeGroupById(result);
        }
        
        /// <summary>
        /// Unboxes the Guid from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetNodeGroupById(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Guid id = ((System.Guid)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginGetNodeGroupById(id, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the NodeGroup as the single result element.
        /// </summary>
        private object[] OnEndGetNodeGroupById(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.NodeGroup retVal = ((IZalrivoConnectionPointServer)(this)).EndGetNodeGroupById(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetNodeGroupByIdCompleted with typed arguments when a handler is attached.
        /// </summary>
        private void OnGetNodeGroupByIdCompleted(object state) {
            if ((this.GetNodeGroupByIdCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNodeGroupByIdCompleted(this, new GetNodeGroupByIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetNodeGroupByIdAsync(System.Guid id) {
            this.GetNodeGroupByIdAsync(id, null);
        }
        
        /// <summary>
        /// Packs the Guid at index 0 and starts the call.
        /// </summary>
        public void GetNodeGroupByIdAsync(System.Guid id, object userState) {
            if ((this.onBeginGetNodeGroupByIdDelegate == null)) {
                this.onBeginGetNodeGroupByIdDelegate = new BeginOperationDelegate(this.OnBeginGetNodeGroupById);
            }
            if ((this.onEndGetNodeGroupByIdDelegate == null)) {
                this.onEndGetNodeGroupByIdDelegate = new EndOperationDelegate(this.OnEndGetNodeGroupById);
            }
            if ((this.onGetNodeGroupByIdCompletedDelegate == null)) {
                this.onGetNodeGroupByIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNodeGroupByIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetNodeGroupByIdDelegate, new object[] {
                        id}, this.onEndGetNodeGroupByIdDelegate, this.onGetNodeGroupByIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Parameterless request forwarded to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerGetAllJobs(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerGetAllJobs(callback, asyncState);
        }
        
        /// <summary>
        /// Returns a collection of Job, or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Job> IZalrivoConnectionPointServer.EndSchedulerGetAllJobs(System.IAsyncResult result) {
            return base.Channel.EndSchedulerGetAllJobs(result);
        }
        
        /// <summary>
        /// inValues is null and is not read.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerGetAllJobs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerGetAllJobs(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Job collection as the single result element.
        /// </summary>
        private object[] OnEndSchedulerGetAllJobs(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Velraren.Zalrivo.Model.Job> retVal = ((IZalrivoConnectionPointServer)(this)).EndSchedulerGetAllJobs(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SchedulerGetAllJobsCompleted only when a handler is attached.
        /// </summary>
        private void OnSchedulerGetAllJobsCompleted(object state) {
            if ((this.SchedulerGetAllJobsCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.SchedulerGetAllJobsCompleted(this, new SchedulerGetAllJobsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SchedulerGetAllJobsAsync() {
            this.SchedulerGetAllJobsAsync(null);
        }
        
        /// <summary>
        /// Null argument array, matching OnBeginSchedulerGetAllJobs.
        /// </summary>
        public void SchedulerGetAllJobsAsync(object userState) {
            if ((this.onBeginSchedulerGetAllJobsDelegate == null)) {
                this.onBeginSchedulerGetAllJobsDelegate = new BeginOperationDelegate(this.OnBeginSchedulerGetAllJobs);
            }
            if ((this.onEndSchedulerGetAllJobsDelegate == null)) {
                this.onEndSchedulerGetAllJobsDelegate = new EndOperationDelegate(this.OnEndSchedulerGetAllJobs);
            }
            if ((this.onSchedulerGetAllJobsCompletedDelegate == null)) {
                this.onSchedulerGetAllJobsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerGetAllJobsCompleted);
            }
            base.InvokeAsync(this.onBeginSchedulerGetAllJobsDelegate, null, this.onEndSchedulerGetAllJobsDelegate, this.onSchedulerGetAllJobsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the Guid id of one job to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IZalrivoConnectionPointServer.BeginSchedulerGetJobById(System.Guid id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSchedulerGetJobById(id, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the single Job from the reply, or throws on failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velraren.Zalrivo.Model.Job IZalrivoConnectionPointServer.EndSchedulerGetJobById(System.IAsyncResult result) {
            return base.Channel.EndSchedulerGetJobById(result);
        }
        
        /// <summary>
        /// Unboxes the Guid from index 0 of the array that SchedulerGetJobByIdAsync builds.
        /// </summary>
        private System.IAsyncResult OnBeginSchedulerGetJobById(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            System.Guid id = ((System.Guid)(inValues[0]));
            return ((IZalrivoConnectionPointServer)(this)).BeginSchedulerGetJobById(id, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the Job as the single element that SchedulerGetJobByIdCompletedEventArgs reads.
        /// </summary>
        private object[] OnEndSchedulerGetJobById(System.IAsyncResult result) {
            Velraren.Zalrivo.Model.Job retVal = ((IZalrivoConnectionPointServer)(this)).EndSchedulerGetJobById(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SchedulerGetJobByIdCompleted with typed arguments when a handler is attached.
        /// </summary>
        private void OnSchedulerGetJobByIdCompleted(object state) {
            if ((this.SchedulerGetJobByIdCompleted != null)) {
                System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IZalrivoConnectionPointServer>.InvokeAsyncCompletedEventArgs)(state));
                this.SchedulerGetJobByIdCompleted(this, new SchedulerGetJobByIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SchedulerGetJobByIdAsync(System.Guid id) {
            this.SchedulerGetJobByIdAsync(id, null);
        }
        
        /// <summary>
        /// Same delegate caching and packing as the other id-based lookups; the id is boxed into
        /// index 0.
        /// </summary>
        public void SchedulerGetJobByIdAsync(System.Guid id, object userState) {
            if ((this.onBeginSchedulerGetJobByIdDelegate == null)) {
                this.onBeginSchedulerGetJobByIdDelegate = new BeginOperationDelegate(this.OnBeginSchedulerGetJobById);
            }
            if ((this.onEndSchedulerGetJobByIdDelegate == null)) {
                this.onEndSchedulerGetJobByIdDelegate = new EndOperationDelegate(this.OnEndSchedulerGetJobById);
            }
            if ((this.onSchedulerGetJobByIdCompletedDelegate == null)) {
                this.onSchedulerGetJobByIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSchedulerGetJobByIdCompleted);
            }
            base.InvokeAsync(this.onBeginSchedulerGetJobByIdDelegate, new object[] {
                        id}, this.onEndSchedulerGetJobByIdDelegate, this.onSchedulerGetJobByIdCompletedDelegate, userState);
        }
    }
}

#pragma warning restore 1591
