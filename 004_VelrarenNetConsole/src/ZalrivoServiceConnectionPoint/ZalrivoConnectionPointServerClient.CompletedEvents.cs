/*
 * Manages subscription to a set of completion events on a duplex service client. Handlers receive
 * either AsyncCompletedEventArgs or an argument type specific to the event. Each event keeps its
 * handler list in its own delegate field of this partial class, and no two events share a field,
 * so activity on one event never makes another retry. Every add and remove accessor follows one
 * scheme: snapshot the field, build a new immutable list with Delegate.Combine or Delegate.Remove,
 * and publish it with Interlocked.CompareExchange. When another thread has changed the field
 * first, the accessor retries from the value the exchange returned. The accessors need no
 * particular call order among themselves.
 */
namespace Velraren.Net.Console.ZalrivoServiceConnectionPoint {
    
    
    public partial class ZalrivoConnectionPointServerClient : System.ServiceModel.DuplexClientBase<IZalrivoConnectionPointServer>, IZalrivoConnectionPointServer {

        /// <summary>
        /// Each event here keeps its handlers in its own delegate field and changes that field
        /// without a lock, so callers may subscribe or unsubscribe from any thread while the duplex
        /// channel is in use. The argument type is plain AsyncCompletedEventArgs, which exposes
        /// only Error, Cancelled and UserState.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateNodesCompleted {
            // Adding never blocks. Under contention a thread may go round the loop more than once,
            // but each pass does a bounded amount of work.
            add {
                // Read updateNodesCompleted once. Everything in this pass is built from that
                // snapshot, not from later reads of the field.
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.updateNodesCompleted;
                // prev is declared outside the do block because a variable declared inside it
                // would be out of scope in the while condition, which compares against prev.
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                // The body always runs at least once, so the swap is tried even when no other
                // thread is touching the field.
                do {
                    // prev keeps the snapshot this pass is based on, so the exchange below can
                    // tell whether another thread got in first.
                    prev = inst;
                    // Delegates are immutable, so Combine builds a new list and leaves prev
                    // untouched. Combine(null, h) gives h, so the first subscriber needs no
                    // special case. A null value gives prev back and leaves the list as it was.
                    // Adding the same handler twice makes it run twice.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    // CompareExchange stores newEvent only if updateNodesCompleted still holds
                    // prev, and it always returns what updateNodesCompleted held. A different
                    // result means another add or remove landed between the read and the swap.
                    // newEvent is then dropped and the loop rebuilds from the value just returned,
                    // so a concurrent subscription is not lost. Example: A and B both read [h1]. A
                    // stores [h1, h2]. B's exchange fails and returns [h1, h2], and B's next pass
                    // stores [h1, h2, h3].
                    inst = System.Threading.Interlocked.CompareExchange(ref this.updateNodesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // This mirrors add with Delegate.Remove and retries under the same rule, so a
            // concurrent add is not undone.
            remove {
                // This first read is a plain field read and may be out of date. A stale value only
                // costs a failed exchange and one more pass, because the exchange hands back the
                // field's current list and the next pass starts from that.
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.updateNodesCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                // Each failed pass means some other thread's exchange on this field succeeded. The
                // threads as a group therefore keep making progress even while one of them
                // retries.
                do {
                    prev = inst;
                    // Remove takes out only the last occurrence of value: with [h1, h2, h1],
                    // removing h1 leaves [h1, h2]. A handler that is not in the list, or a null
                    // value, leaves the list as it is. Removing the only handler yields null,
                    // which is the empty state the next Combine starts from.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    // This is the same exchange as in add. On failure the removal is recomputed
                    // against the newer list.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.updateNodesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same lock-free add
        /// and remove as UpdateNodesCompleted, on removeNodesCompleted. Only the field and argument
        /// type differ between these accessor pairs, so keep them identical when changing one.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveNodesCompleted {
            // Handlers run in the order they were added, because Combine appends value after the
            // existing list. With [h1] and value h2 the new list is [h1, h2], and h1 runs first.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.removeNodesCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // The cast is needed because Combine returns the base Delegate type. Both
                    // operands are of this event's handler type, so the combined result casts back
                    // without error.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    // A plain write of newEvent here could overwrite a list that another thread
                    // stored after the snapshot, dropping that thread's handler. The exchange
                    // writes only over the exact list this pass started from.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeNodesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.removeNodesCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // A handler is found by delegate equality, that is the same method and target.
                    // A second delegate instance built from the same method on the same object
                    // still unsubscribes the first.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    // When value was not in the list, Remove hands back prev itself. A successful
                    // exchange then writes the same list back, and subscribers see no change.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeNodesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// The arguments have their own type here. Subscribe and unsubscribe follow the same retry
        /// loop, on getSystemMessageSourcesCompleted.
        /// </summary>
        public event System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> GetSystemMessageSourcesCompleted {
            // Adding here leaves the other events' fields untouched. A retry on this event
            // therefore comes from a concurrent change to getSystemMessageSourcesCompleted, not
            // from activity on the others.
            add {
                System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> inst = this.getSystemMessageSourcesCompleted;
                System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // If value is itself a multicast delegate, all its handlers are appended in
                    // their own order. For example, [h1] combined with [a, b] gives [h1, a, b].
                    System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> newEvent = ((System.EventHandler<GetSystemMessageSourcesCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getSystemMessageSourcesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // A multicast value is taken out only where its handlers appear together and in the
            // same order. From [h1, h2, h3], removing [h2, h3] leaves [h1], while removing [h3,
            // h2] leaves the list unchanged.
            remove {
                System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> inst = this.getSystemMessageSourcesCompleted;
                System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<GetSystemMessageSourcesCompletedEventArgs> newEvent = ((System.EventHandler<GetSystemMessageSourcesCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    // A failed exchange stores nothing. The newEvent built in that pass was never
                    // visible to any reader and is simply dropped.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getSystemMessageSourcesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on loginCompleted. Subscribing one handler twice means it
        /// runs twice per notice and needs two removes.
        /// </summary>
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted {
            // Combine and Remove copy the whole invocation list, so each pass does work in
            // proportion to the number of handlers. With three handlers, an add builds a new
            // four-entry list.
            add {
                System.EventHandler<LoginCompletedEventArgs> inst = this.loginCompleted;
                System.EventHandler<LoginCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // Delegates are immutable, so a caller who copied loginCompleted before this
                    // add keeps invoking the old list without value. Only copies taken after the
                    // exchange include it.
                    System.EventHandler<LoginCompletedEventArgs> newEvent = ((System.EventHandler<LoginCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.loginCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // A lambda written again at the -= site is a separate method, so it does not match the
            // one that was added. Removal needs the same method on the same target, such as a
            // delegate kept in a variable and used for both operators.
            remove {
                System.EventHandler<LoginCompletedEventArgs> inst = this.loginCompleted;
                System.EventHandler<LoginCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // With [h1, h2, h3] and value h2, Remove gives [h1, h3], and the remaining
                    // handlers keep their relative order.
                    System.EventHandler<LoginCompletedEventArgs> newEvent = ((System.EventHandler<LoginCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.loginCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on getLocalizedEnumCompleted.
        /// </summary>
        public event System.EventHandler<GetLocalizedEnumCompletedEventArgs> GetLocalizedEnumCompleted {
            // An add racing a remove ends in the same list whichever exchange lands first. From
            // [h1], adding h2 while another thread removes h1 gives [h2] in both orders, because
            // the loser recomputes from the winner's list.
            add {
                // inst holds the first snapshot before the loop. After each exchange it holds
                // whatever the field contained at that moment, and the next pass takes that as
                // prev.
                System.EventHandler<GetLocalizedEnumCompletedEventArgs> inst = this.getLocalizedEnumCompleted;
                System.EventHandler<GetLocalizedEnumCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<GetLocalizedEnumCompletedEventArgs> newEvent = ((System.EventHandler<GetLocalizedEnumCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getLocalizedEnumCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Two threads removing the same single subscription cannot both take it out. From
            // [h1], the first exchange stores null. The second thread's retry computes
            // Remove(null, h1), which is null, so the field ends empty with no error.
            remove {
                System.EventHandler<GetLocalizedEnumCompletedEventArgs> inst = this.getLocalizedEnumCompleted;
                System.EventHandler<GetLocalizedEnumCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<GetLocalizedEnumCompletedEventArgs> newEvent = ((System.EventHandler<GetLocalizedEnumCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getLocalizedEnumCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same loop, on
        /// dashboardSubscribeSystemStatusChangedCompleted.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DashboardSubscribeSystemStatusChangedCompleted {
            // A handler added both to this event and to another one lives in two separate lists.
            // Removing it from one leaves the other subscription in place.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.dashboardSubscribeSystemStatusChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    // The generic CompareExchange overload works on any reference type, so the
                    // field keeps its exact handler type and the returned value needs no cast.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.dashboardSubscribeSystemStatusChangedCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.dashboardSubscribeSystemStatusChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // Remove matches on method and target. The same method bound to object A and
                    // to object B counts as two different subscriptions, and removing B's leaves
                    // A's in place.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.dashboardSubscribeSystemStatusChangedCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same loop, on
        /// catalogUpdateNodeCompleted.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CatalogUpdateNodeCompleted {
            // prev, value and newEvent are all immutable delegates. Nothing built during a pass
            // can be altered by another thread before the exchange decides whether to publish it.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.catalogUpdateNodeCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // Combine returns null only when both prev and value are null. Adding a
                    // non-null value therefore always leaves a non-null list to publish.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogUpdateNodeCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Between retries, another thread may already have removed value. Remove then returns
            // the newer list unchanged, and the exchange publishes that same list.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.catalogUpdateNodeCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogUpdateNodeCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same loop, on
        /// catalogUpdateNodeGroupCompleted.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CatalogUpdateNodeGroupCompleted {
            // No lock is taken, so a handler can add or remove handlers of this event while it
            // runs without deadlocking on these accessors.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.catalogUpdateNodeGroupCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogUpdateNodeGroupCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Unsubscribing a handler that is currently running does not stop that run. It only
            // keeps the handler out of lists published from now on.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.catalogUpdateNodeGroupCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // With [h1, h2] and value h1, Remove gives a list holding h2 alone.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogUpdateNodeGroupCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same loop, on
        /// catalogSubscribeNodeChangedCompleted.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CatalogSubscribeNodeChangedCompleted {
            // This add and the remove below may run at the same time on different threads. Each
            // accessor retries against the list the other one published.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.catalogSubscribeNodeChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // Subscribing an instance method keeps its target object reachable through
                    // catalogSubscribeNodeChangedCompleted until the handler is removed again.
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogSubscribeNodeChangedCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Removing a static method handler matches on the method alone, because such a
            // delegate has no target object.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.catalogSubscribeNodeChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogSubscribeNodeChangedCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on catalogGetNodeGroupsCompleted.
        /// </summary>
        public event System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> CatalogGetNodeGroupsCompleted {
            // Several threads may subscribe at once. Each += puts its handler into the list once,
            // and the handlers appear in the order their exchanges succeed.
            add {
                System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> inst = this.catalogGetNodeGroupsCompleted;
                System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // Combine throws if its operands have different delegate types. Here both are
                    // statically this event's handler type, so that check passes.
                    System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> newEvent = ((System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogGetNodeGroupsCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Retry trace: A and B both read [h1, h2, h3]. A removes h1 and stores [h2, h3]. B,
            // removing h3, fails, gets [h2, h3] back, recomputes [h2] and stores it, so both
            // removals take effect.
            remove {
                System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> inst = this.catalogGetNodeGroupsCompleted;
                System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs> newEvent = ((System.EventHandler<CatalogGetNodeGroupsCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.catalogGetNodeGroupsCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on getShieldsCompleted.
        /// </summary>
        public event System.EventHandler<GetShieldsCompletedEventArgs> GetShieldsCompleted {
            // The accessor only builds and stores a list and never invokes a handler. A handler
            // that throws cannot interrupt an add or a remove.
            add {
                System.EventHandler<GetShieldsCompletedEventArgs> inst = this.getShieldsCompleted;
                System.EventHandler<GetShieldsCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<GetShieldsCompletedEventArgs> newEvent = ((System.EventHandler<GetShieldsCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getShieldsCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Suppose three threads each remove a different handler from [h1, h2, h3] at once and
            // nothing else touches the field. The last one to land may need three passes, and the
            // field ends as null.
            remove {
                System.EventHandler<GetShieldsCompletedEventArgs> inst = this.getShieldsCompleted;
                System.EventHandler<GetShieldsCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<GetShieldsCompletedEventArgs> newEvent = ((System.EventHandler<GetShieldsCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getShieldsCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on getOperatingSystemsCompleted.
        /// </summary>
        public event System.EventHandler<GetOperatingSystemsCompletedEventArgs> GetOperatingSystemsCompleted {
            // A thread paused between Combine and the exchange holds nothing that other threads
            // wait for. They keep publishing, and the paused thread simply retries when it
            // resumes.
            add {
                System.EventHandler<GetOperatingSystemsCompletedEventArgs> inst = this.getOperatingSystemsCompleted;
                System.EventHandler<GetOperatingSystemsCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<GetOperatingSystemsCompletedEventArgs> newEvent = ((System.EventHandler<GetOperatingSystemsCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    // Interlocked.CompareExchange acts as a full memory barrier. Once it stores
                    // newEvent, threads that read the field afterwards see the new list rather
                    // than an older one.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getOperatingSystemsCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Using one delegate, kept in a variable, for both += and -= gives a remove that
            // matches the subscription the add made.
            remove {
                System.EventHandler<GetOperatingSystemsCompletedEventArgs> inst = this.getOperatingSystemsCompleted;
                System.EventHandler<GetOperatingSystemsCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // With [h1, h2] and value h1, Remove gives a list holding h2 alone, and a
                    // later add appends after h2.
                    System.EventHandler<GetOperatingSystemsCompletedEventArgs> newEvent = ((System.EventHandler<GetOperatingSystemsCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getOperatingSystemsCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on schedulerSaveJobCompleted.
        /// </summary>
        public event System.EventHandler<SchedulerSaveJobCompletedEventArgs> SchedulerSaveJobCompleted {
            // Subscribing an instance method keeps its target object reachable through
            // schedulerSaveJobCompleted. Pairing each += with a -= releases that reference.
            add {
                System.EventHandler<SchedulerSaveJobCompletedEventArgs> inst = this.schedulerSaveJobCompleted;
                System.EventHandler<SchedulerSaveJobCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // Example: prev [h1] and value h2 give [h1, h2]. If the exchange then fails
                    // because the field has become [h1, h3], the next pass builds [h1, h3, h2].
                    System.EventHandler<SchedulerSaveJobCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerSaveJobCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerSaveJobCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Removing a static method handler matches on the method alone, because such a
            // delegate has no target object.
            remove {
                System.EventHandler<SchedulerSaveJobCompletedEventArgs> inst = this.schedulerSaveJobCompleted;
                System.EventHandler<SchedulerSaveJobCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<SchedulerSaveJobCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerSaveJobCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerSaveJobCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on schedulerDeleteJobCompleted.
        /// </summary>
        public event System.EventHandler<SchedulerDeleteJobCompletedEventArgs> SchedulerDeleteJobCompleted {
            // No lock is taken, so a handler of this event can subscribe or unsubscribe other
            // handlers while it runs without deadlocking here.
            add {
                System.EventHandler<SchedulerDeleteJobCompletedEventArgs> inst = this.schedulerDeleteJobCompleted;
                System.EventHandler<SchedulerDeleteJobCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // The cast is needed because Combine returns the base Delegate type. Both
                    // operands share this event's handler type, so the cast back succeeds.
                    System.EventHandler<SchedulerDeleteJobCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerDeleteJobCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerDeleteJobCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // A remove that lands while a copied list is being invoked does not change that copy.
            // The removed handler can still run from it, and only lists read from the field later
            // leave it out.
            remove {
                System.EventHandler<SchedulerDeleteJobCompletedEventArgs> inst = this.schedulerDeleteJobCompleted;
                System.EventHandler<SchedulerDeleteJobCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // With [h1, h2, h3, h4] and value h3, Remove gives [h1, h2, h4], and the other
                    // handlers keep their order.
                    System.EventHandler<SchedulerDeleteJobCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerDeleteJobCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerDeleteJobCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same loop, on
        /// schedulerSubscribeJobsChangedCompleted.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SchedulerSubscribeJobsChangedCompleted {
            // Handlers are invoked in subscription order because Combine appends. [h1] plus h2 is
            // [h1, h2], so h1 runs before h2.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.schedulerSubscribeJobsChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // A multicast value is appended whole and in its own order. For example, [h1]
                    // combined with [a, b] gives [h1, a, b].
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerSubscribeJobsChangedCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // A multicast value is removed only where its handlers appear together and in the same
            // order. From [h1, a, b], removing [a, b] leaves [h1], while removing [b, a] changes
            // nothing.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.schedulerSubscribeJobsChangedCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerSubscribeJobsChangedCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on schedulerGetJobTypeFamiliesCompleted.
        /// </summary>
        public event System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> SchedulerGetJobTypeFamiliesCompleted {
            // Each pass allocates a fresh invocation list. With four existing handlers, a
            // successful pass builds a five-entry list, and a failed pass throws its list away.
            add {
                System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> inst = this.schedulerGetJobTypeFamiliesCompleted;
                System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // Delegates are immutable, so a caller who copied
                    // schedulerGetJobTypeFamiliesCompleted before this add keeps the old list.
                    // Only copies taken after the exchange include value.
                    System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerGetJobTypeFamiliesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Two removes of a single subscription cannot both take it out. From [h1], the first
            // stores null. The other's retry computes Remove(null, h1), which is null, so the
            // field ends empty with no error.
            remove {
                System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> inst = this.schedulerGetJobTypeFamiliesCompleted;
                System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerGetJobTypeFamiliesCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerGetJobTypeFamiliesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on schedulerGetJobTypesCompleted.
        /// </summary>
        public event System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> SchedulerGetJobTypesCompleted {
            // An add racing a remove gives the same list whichever lands first. From [h1], adding
            // h2 while another thread removes h1 ends at [h2] in both orders, since the loser
            // rebuilds from the winner's result.
            add {
                // inst starts as the snapshot. After each exchange it holds whatever the field
                // contained at that moment, which becomes the next pass's prev.
                System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> inst = this.schedulerGetJobTypesCompleted;
                System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerGetJobTypesCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerGetJobTypesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // A lambda written again at the -= site is a separate method, so it does not match the
            // one added. Removal needs the same method on the same target.
            remove {
                System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> inst = this.schedulerGetJobTypesCompleted;
                System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<SchedulerGetJobTypesCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerGetJobTypesCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerGetJobTypesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on adminConfigurationGetClassesCompleted.
        /// </summary>
        public event System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> AdminConfigurationGetClassesCompleted {
            // Adding here leaves the other events' fields untouched. A retry on this event
            // therefore comes from a concurrent change to adminConfigurationGetClassesCompleted,
            // not from activity on the others.
            add {
                System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> inst = this.adminConfigurationGetClassesCompleted;
                System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    // With prev [h1, h2] and value h3, newEvent is [h1, h2, h3] while prev still
                    // reads [h1, h2]. This is what lets a failed pass start over cleanly.
                    System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> newEvent = ((System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminConfigurationGetClassesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // A handler subscribed both to this event and to another one lives in two separate
            // lists. Removing it here leaves the other subscription in place.
            remove {
                System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> inst = this.adminConfigurationGetClassesCompleted;
                System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs> newEvent = ((System.EventHandler<AdminConfigurationGetClassesCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminConfigurationGetClassesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on adminConfigurationGetClassDataCompleted.
        /// </summary>
        public event System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> AdminConfigurationGetClassDataCompleted {
            // The snapshot copies a reference, not the handlers. Because the list behind that
            // reference cannot change, the reference alone fixes everything this pass computes.
            add {
                System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> inst = this.adminConfigurationGetClassDataCompleted;
                System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> newEvent = ((System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminConfigurationGetClassDataCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Remove matches on method and target. The same method bound to object A and to object
            // B counts as two different subscriptions, and removing B's leaves A's in place.
            remove {
                System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> inst = this.adminConfigurationGetClassDataCompleted;
                System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs> newEvent = ((System.EventHandler<AdminConfigurationGetClassDataCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminConfigurationGetClassDataCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same loop, on
        /// adminSaveConfigurationCompleted.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AdminSaveConfigurationCompleted {
            // Once a new list is stored, the field no longer refers to the list it replaced. A
            // reader that copied the old list earlier can still invoke it.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.adminSaveConfigurationCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminSaveConfigurationCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // A handler listed three times loses one copy per remove: [h, h, h] becomes [h, h],
            // then [h], then null.
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.adminSaveConfigurationCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminSaveConfigurationCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// Handlers see only Error, Cancelled and UserState. This event uses the same loop, on
        /// adminSubscribeMirrorInfoCompleted.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AdminSubscribeMirrorInfoCompleted {
            // Each pass does one Combine and one exchange and holds no lock in between. A pass
            // that fails has changed nothing and can be repeated freely.
            add {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.adminSubscribeMirrorInfoCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    // On success the exchange returns the very prev that was passed in, so the
                    // while test ends the loop. On failure it returns the newer list that another
                    // thread stored.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminSubscribeMirrorInfoCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // Trace: A removes h1 from [h1, h2] while B adds h3 from the same snapshot. If B lands
            // first with [h1, h2, h3], A's exchange fails, and A then stores [h2, h3].
            remove {
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> inst = this.adminSubscribeMirrorInfoCompleted;
                System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> newEvent = ((System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.adminSubscribeMirrorInfoCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
        
        /// <summary>
        /// This event uses the same loop, on schedulerGetAllJobTypesCompleted.
        /// </summary>
        public event System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> SchedulerGetAllJobTypesCompleted {
            // A handler added from within a running handler of this event does not join the list
            // being invoked, because that list is immutable. It is only in the field for lists
            // read after the exchange.
            add {
                System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> inst = this.schedulerGetAllJobTypesCompleted;
                System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> prev;
                do {
                    prev = inst;
                    System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs>)(System.Delegate.Combine(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerGetAllJobTypesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
            // When the list is already null, Remove returns null, the exchange succeeds on the
            // first pass and the field stays empty.
            remove {
                System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> inst = this.schedulerGetAllJobTypesCompleted;
                System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> prev;
                do {
                    // prev takes the list returned by the last failed exchange, so each retry
                    // removes value from the newest list rather than from the first snapshot.
                    prev = inst;
                    System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs> newEvent = ((System.EventHandler<SchedulerGetAllJobTypesCompletedEventArgs>)(System.Delegate.Remove(prev, value)));
                    inst = System.Threading.Interlocked.CompareExchange(ref this.schedulerGetAllJobTypesCompleted, newEvent, prev);
                }
                while ((inst != prev));
            }
        }
    }
}
