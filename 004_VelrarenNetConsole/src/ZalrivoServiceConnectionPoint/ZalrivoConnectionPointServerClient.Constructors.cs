/*
 * Sets up a duplex WCF client for IZalrivoConnectionPointServer on top of DuplexClientBase.
 * Outgoing calls go through the base class's channel, and calls from the server to the client
 * arrive on a callback object held in an InstanceContext. Some constructors take the caller's
 * InstanceContext and pass it straight to the base. The others create a
 * ZalrivoConnectionPointServerClientCallback, wrap it, and chain to the matching overload; they
 * then set useGeneratedCallback and call Initialize on the callback with this client.
 * CookieContainer reaches the HTTP cookie manager of the inner channel, if the binding has one.
 * Each completion event keeps its handler list in a field and changes it with a compare-and-swap
 * loop, so one concurrent subscribe or unsubscribe cannot overwrite another.
 */
using System;
using System.ServiceModel;
using System.ComponentModel;
using System.Net;


namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {
        /// <summary>
        /// Uses the caller's InstanceContext as it is, so the callback object belongs to the
        /// caller. This overload neither sets useGeneratedCallback nor calls Initialize. No
        /// endpoint name is passed, so the base picks the endpoint for this contract from
        /// configuration.
        /// </summary>
        public ZalrivoConnectionPointServerClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }

        /// <summary>
        /// Reads the endpoint element named endpointConfigurationName from the application's
        /// configuration. If no element has that name, the base constructor throws before any state
        /// of this client exists.
        /// </summary>
        public ZalrivoConnectionPointServerClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }

        /// <summary>
        /// Does the same configuration lookup, but replaces the configured address with
        /// remoteAddress. The base turns that string into an EndpointAddress, so a malformed URI
        /// fails during construction.
        /// </summary>
        public ZalrivoConnectionPointServerClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Same as the string overload, but takes an EndpointAddress that is already built. Any
        /// identity or headers carried by that object reach the base as they are, with no parsing
        /// from a string.
        /// </summary>
        public ZalrivoConnectionPointServerClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Skips configuration: the binding and address both come from code, so no entry is needed
        /// in a config file. The binding must be able to carry duplex calls, or the callback in
        /// callbackInstance cannot be reached.
        /// </summary>
        public ZalrivoConnectionPointServerClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }

        /// <summary>
        /// Entry point for callers with no callback of their own. It creates a new callback object
        /// and passes it to the private overload below. That overload can still use the object
        /// after the constructor chain has run.
        /// </summary>
        public ZalrivoConnectionPointServerClient(string endpointConfigurationName) : 
                this(new ZalrivoConnectionPointServerClientCallback(), endpointConfigurationName) {
        }

        /// <summary>
        /// Takes the callback as a parameter so the body can use it after chaining; a this(...)
        /// initializer that creates an object inline cannot keep a reference to it. The chained
        /// constructors run first, so the base client already wraps callbackImpl in its
        /// InstanceContext when this body starts.
        /// </summary>
        private ZalrivoConnectionPointServerClient(ZalrivoConnectionPointServerClientCallback callbackImpl, string endpointConfigurationName) : 
                this(new System.ServiceModel.InstanceContext(callbackImpl), endpointConfigurationName) {
            // Records that the callback came from one of this class's own constructors and not
            // from the caller. Only these private overloads set this flag.
            this.useGeneratedCallback = true;
            // Gives the callback a reference back to this client. This call must come after the
            // base is built, and C#'s initializer order ensures that. Each client creates its own
            // callback, so no two clients share one.
            callbackImpl.Initialize(this);
        }

        /// <summary>
        /// Code-configured counterpart of the endpoint-name overload. It creates the callback and
        /// defers to the private overload that can initialize it.
        /// </summary>
        public ZalrivoConnectionPointServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new ZalrivoConnectionPointServerClientCallback(), binding, remoteAddress) {
        }

        /// <summary>
        /// Mirrors the private endpoint-name overload, with a binding and address in place of a
        /// configuration name. The body makes the same two calls in the same order, for the same
        /// reason.
        /// </summary>
        private ZalrivoConnectionPointServerClient(ZalrivoConnectionPointServerClientCallback callbackImpl, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new System.ServiceModel.InstanceContext(callbackImpl), binding, remoteAddress) {
            // Same marker as in the other private overloads: the callback was created here.
            this.useGeneratedCallback = true;
            // The callback is given this client only after base construction with binding and
            // remoteAddress has finished.
            callbackImpl.Initialize(this);
        }

        /// <summary>
        /// Parameterless form: a new callback plus the default endpoint from configuration. With no
        /// name given, the base needs exactly one endpoint for this contract in the configuration
        /// and fails otherwise.
        /// </summary>
        public ZalrivoConnectionPointServerClient() : 
                this(new ZalrivoConnectionPointServerClientCallback()) {
        }

        /// <summary>
        /// Private partner of the parameterless constructor. It performs the same two steps after
        /// construction as the other private overloads.
        /// </summary>
        private ZalrivoConnectionPointServerClient(ZalrivoConnectionPointServerClientCallback callbackImpl) : 
                this(new System.ServiceModel.InstanceContext(callbackImpl)) {
            // Set after the base constructor has returned, as in the other private overloads.
            this.useGeneratedCallback = true;
            // Links the callback to this client last, once the InstanceContext and channel factory
            // of the base exist.
            callbackImpl.Initialize(this);
        }

        /// <summary>
        /// Exposes the cookie jar of the HTTP transport under this client, or null when the channel
        /// has none. The property stores no container of its own, so each access goes back to the
        /// channel.
        /// </summary>
        public System.Net.CookieContainer CookieContainer {
            get {
                // Reading InnerChannel makes the base create its channel if it has none yet, so
                // even a get has side effects. GetProperty asks the channel stack for a cookie
                // manager and returns null when the stack offers none.
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                // The null check is the only test of whether the binding handles cookies; the
                // binding itself is never inspected.
                if ((httpCookieContainerManager != null)) {
                    // Returns the manager's own container object, so changes to it affect the
                    // cookies this channel sends.
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    // A binding without cookie handling gives null here, not an exception, so
                    // callers must check before using the result.
                    return null;
                }
            }
            // The setter has no fallback that stores the value. Without a cookie manager there is
            // nowhere to put it, so it throws instead of silently dropping the container.
            set {
                // Repeats the getter's lookup on every set; nothing is cached between calls.
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    // Forwards value unchanged to the manager, null included.
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    // The message names the binding element the channel lacks. The getter returns
                    // null for the same condition instead of throwing.
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieCoo" +
                            "ntainerBindingElement.");
                }
            }
        }
        
        /// <summary>
        /// Handlers receive plain AsyncCompletedEventArgs, so they see only Error, Cancelled and
        /// UserState and get no result value. The field requestLicenceCompleted holds the combined
        /// list of handlers.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RequestLicenceCompleted {
            // Lock-free subscribe: read the current list, build a new combined delegate, and store
            // it only if the field still holds the list that was read.
            add {
                // Snapshot of the field. Delegates are immutable, so Combine below builds a new
                // object and never changes this snapshot.
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.requestLicenceCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Combine with a null snapshot returns value alone, so the first subscriber
                    // needs no special case. Subscribing the same handler twice puts it in the
                    // list twice.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    // CompareExchange writes newValue only if the field still equals
                    // comparandValue, and it always returns what the field held. Example: threads
                    // X and Y both read null. Y stores B first, so X's exchange returns B, which
                    // is not null. X then loops, combines B with A, and stores B followed by A.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.requestLicenceCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Unsubscribe uses the same retry loop, with Delegate.Remove in place of Combine.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.requestLicenceCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Remove takes out only the last matching occurrence, so one of two duplicate
                    // subscriptions survives. Removing an absent handler leaves the list as it is,
                    // and removing the only handler gives null.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    // When Remove changes nothing, the exchange still succeeds because the field
                    // equals the snapshot, so the loop ends after one pass.
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.requestLicenceCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Same pattern for uploadLicenceCompleted, again with plain AsyncCompletedEventArgs. A
        /// handler can tell success only from Error being null and Cancelled being false.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UploadLicenceCompleted {
            // Retries until the combined list is stored against a field that has not changed since
            // it was read.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.uploadLicenceCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.uploadLicenceCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Retries the removal the same way. After a lost race it recomputes from the newer
            // list and never overwrites it.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.uploadLicenceCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.uploadLicenceCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Typed on GetLicenseInfoCompletedEventArgs instead of the plain base class, so handlers
        /// of this event receive that type. The accessors below differ from the others only in
        /// field and delegate type.
        /// </summary>
        public event System.EventHandler<GetLicenseInfoCompletedEventArgs> GetLicenseInfoCompleted {
            add {
                System.EventHandler<GetLicenseInfoCompletedEventArgs> inValue = this.getLicenseInfoCompleted;
                System.EventHandler<GetLicenseInfoCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // The cast is needed because Combine returns the untyped Delegate. It cannot
                    // fail here, since both inputs share this handler type.
                    System.EventHandler<GetLicenseInfoCompletedEventArgs> newValue = ((System.EventHandler<GetLicenseInfoCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getLicenseInfoCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Unsubscribing from getLicenseInfoCompleted; a handler that was never added is
            // ignored and leaves the field unchanged.
            remove {
                System.EventHandler<GetLicenseInfoCompletedEventArgs> inValue = this.getLicenseInfoCompleted;
                System.EventHandler<GetLicenseInfoCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetLicenseInfoCompletedEventArgs> newValue = ((System.EventHandler<GetLicenseInfoCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getLicenseInfoCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Handler list for getReportFilesCompleted, with its own args type. Adding or removing a
        /// handler here never touches another event's field.
        /// </summary>
        public event System.EventHandler<GetReportFilesCompletedEventArgs> GetReportFilesCompleted {
            // Same read, combine and exchange cycle. Under contention it may loop several times,
            // but each pass works on the latest list.
            add {
                System.EventHandler<GetReportFilesCompletedEventArgs> inValue = this.getReportFilesCompleted;
                System.EventHandler<GetReportFilesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetReportFilesCompletedEventArgs> newValue = ((System.EventHandler<GetReportFilesCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getReportFilesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // The removal loop ends as soon as the exchange finds the field unchanged since the
            // last read.
            remove {
                System.EventHandler<GetReportFilesCompletedEventArgs> inValue = this.getReportFilesCompleted;
                System.EventHandler<GetReportFilesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetReportFilesCompletedEventArgs> newValue = ((System.EventHandler<GetReportFilesCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getReportFilesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Plain AsyncCompletedEventArgs again. These accessors change
        /// catalogSubscribeNodeGroupChangedCompleted only through the exchange and never assign it
        /// directly.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CatalogSubscribeNodeGroupChangedCompleted {
            // A subscribe that races a concurrent unsubscribe here is retried and does not
            // overwrite the other's change.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.catalogSubscribeNodeGroupChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogSubscribeNodeGroupChangedCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removing the last handler sets the field back to null, the same state as before any
            // subscription.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.catalogSubscribeNodeGroupChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogSubscribeNodeGroupChangedCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Uses GetNetworkGroupsCompletedEventArgs for handlers and getNetworkGroupsCompleted as
        /// the field. The loops are the same as in every other event of this class.
        /// </summary>
        public event System.EventHandler<GetNetworkGroupsCompletedEventArgs> GetNetworkGroupsCompleted {
            add {
                System.EventHandler<GetNetworkGroupsCompletedEventArgs> inValue = this.getNetworkGroupsCompleted;
                System.EventHandler<GetNetworkGroupsCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Handlers run in the order they were added, because Combine appends value
                    // after the existing list.
                    System.EventHandler<GetNetworkGroupsCompletedEventArgs> newValue = ((System.EventHandler<GetNetworkGroupsCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getNetworkGroupsCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removing a handler keeps the order of the ones that remain.
            remove {
                System.EventHandler<GetNetworkGroupsCompletedEventArgs> inValue = this.getNetworkGroupsCompleted;
                System.EventHandler<GetNetworkGroupsCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetNetworkGroupsCompletedEventArgs> newValue = ((System.EventHandler<GetNetworkGroupsCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getNetworkGroupsCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Typed with CatalogGetNodesCompletedEventArgs. This event is separate from
        /// CatalogSubscribeNodeGroupChangedCompleted, so subscribing to one leaves the other empty.
        /// </summary>
        public event System.EventHandler<CatalogGetNodesCompletedEventArgs> CatalogGetNodesCompleted {
            add {
                System.EventHandler<CatalogGetNodesCompletedEventArgs> inValue = this.catalogGetNodesCompleted;
                System.EventHandler<CatalogGetNodesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // A null value handed to add makes Combine return the snapshot unchanged, so
                    // the exchange succeeds without altering the list.
                    System.EventHandler<CatalogGetNodesCompletedEventArgs> newValue = ((System.EventHandler<CatalogGetNodesCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogGetNodesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removal for catalogGetNodesCompleted, using the same compare-and-swap guard as the
            // add path.
            remove {
                System.EventHandler<CatalogGetNodesCompletedEventArgs> inValue = this.catalogGetNodesCompleted;
                System.EventHandler<CatalogGetNodesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<CatalogGetNodesCompletedEventArgs> newValue = ((System.EventHandler<CatalogGetNodesCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.catalogGetNodesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Handler list for getAllSystemMessagesCompleted, typed with
        /// GetAllSystemMessagesCompletedEventArgs.
        /// </summary>
        public event System.EventHandler<GetAllSystemMessagesCompletedEventArgs> GetAllSystemMessagesCompleted {
            // Subscribing never blocks; a thread that loses a race just rebuilds the list from the
            // value the exchange returned.
            add {
                System.EventHandler<GetAllSystemMessagesCompletedEventArgs> inValue = this.getAllSystemMessagesCompleted;
                System.EventHandler<GetAllSystemMessagesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetAllSystemMessagesCompletedEventArgs> newValue = ((System.EventHandler<GetAllSystemMessagesCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getAllSystemMessagesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Same removal loop; the snapshot is refreshed from the exchange result, not by
            // reading the field again.
            remove {
                System.EventHandler<GetAllSystemMessagesCompletedEventArgs> inValue = this.getAllSystemMessagesCompleted;
                System.EventHandler<GetAllSystemMessagesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetAllSystemMessagesCompletedEventArgs> newValue = ((System.EventHandler<GetAllSystemMessagesCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getAllSystemMessagesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Distinct from GetAllSystemMessagesCompleted in both field and args type, so a handler
        /// for one is never called for the other.
        /// </summary>
        public event System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> GetAllSystemMessageExtCompleted {
            add {
                System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> inValue = this.getAllSystemMessageExtCompleted;
                System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Builds the new list from the snapshot, never from the live field, so the
                    // value checked by the exchange is the same one that was combined.
                    System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> newValue = ((System.EventHandler<GetAllSystemMessageExtCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getAllSystemMessageExtCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Unsubscribe for getAllSystemMessageExtCompleted, with the same duplicate and
            // absent-handler rules as the other remove accessors.
            remove {
                System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> inValue = this.getAllSystemMessageExtCompleted;
                System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetAllSystemMessageExtCompletedEventArgs> newValue = ((System.EventHandler<GetAllSystemMessageExtCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getAllSystemMessageExtCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Typed with GetUnreadSystemMessagesCompletedEventArgs and stored in
        /// getUnreadSystemMessagesCompleted.
        /// </summary>
        public event System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> GetUnreadSystemMessagesCompleted {
            add {
                System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> inValue = this.getUnreadSystemMessagesCompleted;
                System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // The combined delegate is a new object. If the exchange then fails, that
                    // object is discarded and built again on the next pass.
                    System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> newValue = ((System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getUnreadSystemMessagesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removal retries the same way; a handler added twice has to be removed twice before
            // it stops being called.
            remove {
                System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> inValue = this.getUnreadSystemMessagesCompleted;
                System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs> newValue = ((System.EventHandler<GetUnreadSystemMessagesCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getUnreadSystemMessagesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Plain AsyncCompletedEventArgs, so handlers get no result value, only the error,
        /// cancellation flag and user state.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MarkSystemMessageAsReadCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.markSystemMessageAsReadCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Adds to markSystemMessageAsReadCompleted using the same
                    // combine-then-exchange step as the rest.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.markSystemMessageAsReadCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Unsubscribe loop for markSystemMessageAsReadCompleted.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.markSystemMessageAsReadCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.markSystemMessageAsReadCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Completion event backed by subscribeSystemMessagesChangedCompleted, again with plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SubscribeSystemMessagesChangedCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.subscribeSystemMessagesChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // The combine step here follows the same append order and duplicate rules as
                    // every other add accessor in this class.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.subscribeSystemMessagesChangedCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removal uses the same rules; a handler absent from the list leaves the field
            // unchanged after one pass.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.subscribeSystemMessagesChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.subscribeSystemMessagesChangedCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Handler list for runJobCompleted with plain AsyncCompletedEventArgs; the accessors add
        /// no checks beyond the exchange loop.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RunJobCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.runJobCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Appends value to the snapshot taken from runJobCompleted.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.runJobCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Unsubscribe from runJobCompleted; the loop exits once the exchange finds the field
            // unchanged.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.runJobCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.runJobCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Separate from RunJobCompleted in its field stopJobCompleted, so a caller that wants both
        /// completions has to subscribe twice.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> StopJobCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.stopJobCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Same combine step, applied to the stopJobCompleted snapshot.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.stopJobCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removal loop for stopJobCompleted.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.stopJobCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.stopJobCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Typed with GetJobSessionsHistoryCompletedEventArgs; the field
        /// getJobSessionsHistoryCompleted holds its handlers.
        /// </summary>
        public event System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> GetJobSessionsHistoryCompleted {
            add {
                System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> inValue = this.getJobSessionsHistoryCompleted;
                System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // The cast back to the typed handler holds because Combine is given two
                    // delegates of this same type.
                    System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> newValue = ((System.EventHandler<GetJobSessionsHistoryCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getJobSessionsHistoryCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Unsubscribe retries until the list without value is stored against an unchanged
            // field.
            remove {
                System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> inValue = this.getJobSessionsHistoryCompleted;
                System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetJobSessionsHistoryCompletedEventArgs> newValue = ((System.EventHandler<GetJobSessionsHistoryCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getJobSessionsHistoryCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Typed with GetNodeSessionsByJobSessionIdCompletedEventArgs and independent of the
        /// job-history event above.
        /// </summary>
        public event System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> GetNodeSessionsByJobSessionIdCompleted {
            add {
                System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> inValue = this.getNodeSessionsByJobSessionIdCompleted;
                System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Builds the new list from the snapshot of
                    // getNodeSessionsByJobSessionIdCompleted.
                    System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> newValue = ((System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getNodeSessionsByJobSessionIdCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removal loop with the same last-occurrence rule for duplicate handlers.
            remove {
                System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> inValue = this.getNodeSessionsByJobSessionIdCompleted;
                System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs> newValue = ((System.EventHandler<GetNodeSessionsByJobSessionIdCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getNodeSessionsByJobSessionIdCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Handler list for getZalrivoProductInfoCompleted, typed with
        /// GetZalrivoProductInfoCompletedEventArgs.
        /// </summary>
        public event System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> GetZalrivoProductInfoCompleted {
            add {
                System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> inValue = this.getZalrivoProductInfoCompleted;
                System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Same append-and-exchange step; a null field just becomes value.
                    System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> newValue = ((System.EventHandler<GetZalrivoProductInfoCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getZalrivoProductInfoCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Unsubscribe from getZalrivoProductInfoCompleted; removing the only handler leaves
            // the field null.
            remove {
                System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> inValue = this.getZalrivoProductInfoCompleted;
                System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetZalrivoProductInfoCompletedEventArgs> newValue = ((System.EventHandler<GetZalrivoProductInfoCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getZalrivoProductInfoCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// Typed with GetLogFilesCompletedEventArgs and separate from PackLogFilesCompleted below.
        /// </summary>
        public event System.EventHandler<GetLogFilesCompletedEventArgs> GetLogFilesCompleted {
            add {
                System.EventHandler<GetLogFilesCompletedEventArgs> inValue = this.getLogFilesCompleted;
                System.EventHandler<GetLogFilesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Combines value with the getLogFilesCompleted snapshot before the exchange
                    // checks that the field has not changed.
                    System.EventHandler<GetLogFilesCompletedEventArgs> newValue = ((System.EventHandler<GetLogFilesCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getLogFilesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removal loop for getLogFilesCompleted, with the same retry-on-race rule.
            remove {
                System.EventHandler<GetLogFilesCompletedEventArgs> inValue = this.getLogFilesCompleted;
                System.EventHandler<GetLogFilesCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<GetLogFilesCompletedEventArgs> newValue = ((System.EventHandler<GetLogFilesCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.getLogFilesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
        
        /// <summary>
        /// The last completion event: plain AsyncCompletedEventArgs stored in
        /// packLogFilesCompleted, with add and remove written the same way as all the others.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PackLogFilesCompleted {
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.packLogFilesCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    // Appends value to the packLogFilesCompleted snapshot. Duplicates are kept,
                    // and null leaves the list as it is.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.packLogFilesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
            // Removes one occurrence of value from packLogFilesCompleted and retries if another
            // thread changed the field in between.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inValue = this.packLogFilesCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> comparandValue;
                do {
                    comparandValue = inValue;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newValue = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(comparandValue, value)));
                    inValue = System.Threading.Interlocked.CompareExchange(ref this.packLogFilesCompleted, newValue, comparandValue);
                }
                while ((inValue != comparandValue));
            }
        }
    }
}
