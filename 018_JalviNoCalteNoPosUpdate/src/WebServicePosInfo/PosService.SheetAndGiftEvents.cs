/*
 * Lets callers subscribe to and unsubscribe from the completion events of PosService, a SOAP HTTP
 * client class, safely from several threads. Each event keeps its handlers in its own delegate
 * field and has explicit add and remove accessors that follow one pattern. Each accessor reads the
 * field, builds a new invocation list with Delegate.Combine or Delegate.Remove, and publishes it
 * with Interlocked.CompareExchange, retrying until no other thread changed the field in between. A
 * field is touched only by its own event's add and remove, so work on one event never delays
 * another. No call order is required: subscribing, unsubscribing and subscribing again may happen
 * at any time.
 */
namespace JalviNo.CalteNo.PosUpdate.WebServicePosInfo {
    using System.Web.Services;
    using System.Xml.Serialization;

    public partial class PosService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every event in this class keeps its subscriber list in one delegate field and updates it
        /// without a lock. Delegates are immutable, so each add or remove builds a new invocation
        /// list and publishes it with a single compare-and-swap. A thread raising the event
        /// therefore sees either the old list or the new one, never a half-built one. This accessor
        /// stores its list in ApproveSheetCompletedEventHandler.
        /// </summary>
        public event ApproveSheetCompletedEventHandler ApproveSheetCompleted {
            // Because the accessors are written out, the name ApproveSheetCompleted can only
            // appear before += or -=, even inside this class. Raising the event has to go through
            // the ApproveSheetCompletedEventHandler field, which is what these accessors keep
            // current.
            add {
                // Take a snapshot of the current list. It may be null when there are no
                // subscribers, and Delegate.Combine accepts null on either side.
                ApproveSheetCompletedEventHandler approveSheetCompleted2 = this.ApproveSheetCompletedEventHandler;
                // Declared outside the loop so the while condition can still read it after the
                // last pass. It always holds the list that the latest swap attempt expected to
                // find in the field.
                ApproveSheetCompletedEventHandler approveSheetCompleted3;
                // The loop is lock-free, not wait-free. A failed pass means the field changed
                // after the snapshot, so one subscriber under heavy contention may go round
                // several times. Each extra pass allocates a combined list that is then thrown
                // away.
                do {
                    // Keep the snapshot the new list is built from. The swap below only succeeds
                    // if the field still holds this exact instance.
                    approveSheetCompleted3 = approveSheetCompleted2;
                    // Combine appends value to the end of the snapshot's list, so handlers run in
                    // subscription order. A null value returns the snapshot unchanged. The same
                    // handler added twice appears twice and is called twice.
                    ApproveSheetCompletedEventHandler value2 = (ApproveSheetCompletedEventHandler)System.Delegate.Combine(approveSheetCompleted3, value);
                    // Publish the new list only if no other thread replaced the field since the
                    // snapshot. CompareExchange returns whatever the field held, so a mismatch
                    // means another add or remove got in first. The loop then rebuilds on top of
                    // that newer list instead of overwriting it. For example, two threads add A
                    // and B at the same time to an empty field. One swap stores A. The other
                    // thread gets A back instead of null, retries, and stores A+B, so neither
                    // subscription is lost.
                    approveSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ApproveSheetCompletedEventHandler, value2, approveSheetCompleted3);
                } while ((object)approveSheetCompleted2 != approveSheetCompleted3);
            }
            // Removal follows the same snapshot, rebuild and swap loop as adding, so it cannot
            // undo a concurrent add.
            remove {
                // If this read is already out of date, nothing is lost but one pass.
                // CompareExchange rejects the stale snapshot and returns the current list for the
                // next attempt.
                ApproveSheetCompletedEventHandler approveSheetCompleted2 = this.ApproveSheetCompletedEventHandler;
                ApproveSheetCompletedEventHandler approveSheetCompleted3;
                // When no other thread touches the field, the loop ends on its first pass, so an
                // uncontended unsubscribe costs one Remove and one CompareExchange.
                do {
                    // The field may change to another list and then back to this same instance
                    // between the read and the swap. The swap is still correct, because the list
                    // it replaces holds exactly the handlers the new list was built from.
                    approveSheetCompleted3 = approveSheetCompleted2;
                    // Remove drops only the last occurrence of value. After adding the same
                    // handler twice, one removal leaves one copy subscribed. Removing a handler
                    // that is not in the list, or a null value, returns the snapshot unchanged,
                    // and the swap still succeeds. Removing the only handler yields null, which
                    // the add path handles.
                    ApproveSheetCompletedEventHandler value2 = (ApproveSheetCompletedEventHandler)System.Delegate.Remove(approveSheetCompleted3, value);
                    // The swap succeeds only if the field is still the snapshot instance.
                    // Otherwise the loop retries against the list another thread just stored.
                    approveSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.ApproveSheetCompletedEventHandler, value2, approveSheetCompleted3);
                } while ((object)approveSheetCompleted2 != approveSheetCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions go into hi using the same compare-and-swap loop as ApproveSheetCompleted.
        /// The add and remove pair must keep that shape so concurrent subscribers cannot overwrite
        /// each other.
        /// </summary>
        public event DelSheetCompletedEventHandler DelSheetCompleted {
            add {
                // The snapshot and the list built from it are locals of this call, so concurrent
                // adds each work on their own copies. Only the field itself is shared, and it is
                // written only through CompareExchange.
                DelSheetCompletedEventHandler delSheetCompleted2 = this.DelSheetCompletedEventHandler;
                DelSheetCompletedEventHandler delSheetCompleted3;
                do {
                    delSheetCompleted3 = delSheetCompleted2;
                    // Combine gets two delegates of the same type, so it cannot fail on a type
                    // mismatch. It returns a plain Delegate, and the cast restores
                    // DelSheetCompletedEventHandler so the generic CompareExchange can work on the
                    // typed field.
                    DelSheetCompletedEventHandler value2 = (DelSheetCompletedEventHandler)System.Delegate.Combine(delSheetCompleted3, value);
                    // The swap target must stay hi. Pointing it at another event's field would mix
                    // the two subscriber lists.
                    delSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.DelSheetCompletedEventHandler, value2, delSheetCompleted3);
                } while ((object)delSheetCompleted2 != delSheetCompleted3);
            }
            // To unsubscribe a lambda, keep the delegate instance that was added and pass that
            // same instance to -=. A second lambda with the same body compiles to a different
            // method, so Remove would not find it.
            remove {
                DelSheetCompletedEventHandler delSheetCompleted2 = this.DelSheetCompletedEventHandler;
                DelSheetCompletedEventHandler delSheetCompleted3;
                do {
                    delSheetCompleted3 = delSheetCompleted2;
                    DelSheetCompletedEventHandler value2 = (DelSheetCompletedEventHandler)System.Delegate.Remove(delSheetCompleted3, value);
                    // Remove matches entries by target and method, not by instance. So -= with a
                    // fresh method-group conversion of the same instance method on the same object
                    // removes the earlier subscription.
                    delSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.DelSheetCompletedEventHandler, value2, delSheetCompleted3);
                } while ((object)delSheetCompleted2 != delSheetCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hj with the same lock-free add and remove loop.
        /// </summary>
        public event AddDYSheetCompletedEventHandler AddDYSheetCompleted {
            add {
                // No lock is ever held, so += can be called from any thread or from inside a
                // running handler without deadlock. The change goes into a new list, and any list
                // object that was already read stays as it was.
                AddDYSheetCompletedEventHandler addDYSheetCompleted2 = this.AddDYSheetCompletedEventHandler;
                AddDYSheetCompletedEventHandler addDYSheetCompleted3;
                do {
                    addDYSheetCompleted3 = addDYSheetCompleted2;
                    // When the snapshot is null, Combine returns value itself, so the first
                    // subscriber's own delegate becomes the stored list with no extra allocation.
                    // If value is also null, the result is null and the swap stores null over
                    // null.
                    AddDYSheetCompletedEventHandler value2 = (AddDYSheetCompletedEventHandler)System.Delegate.Combine(addDYSheetCompleted3, value);
                    // If another thread changed hj after the snapshot, the returned value differs
                    // from the snapshot and the loop retries.
                    addDYSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.AddDYSheetCompletedEventHandler, value2, addDYSheetCompleted3);
                } while ((object)addDYSheetCompleted2 != addDYSheetCompleted3);
            }
            remove {
                AddDYSheetCompletedEventHandler addDYSheetCompleted2 = this.AddDYSheetCompletedEventHandler;
                AddDYSheetCompletedEventHandler addDYSheetCompleted3;
                do {
                    addDYSheetCompleted3 = addDYSheetCompleted2;
                    // When value is itself a multicast list, Remove looks for that whole list as
                    // one contiguous run and takes off the last such run. For example, with A+B+C
                    // stored, removing B+C leaves A. Removing A+C leaves A+B+C unchanged, because
                    // A and C are not next to each other.
                    AddDYSheetCompletedEventHandler value2 = (AddDYSheetCompletedEventHandler)System.Delegate.Remove(addDYSheetCompleted3, value);
                    addDYSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.AddDYSheetCompletedEventHandler, value2, addDYSheetCompleted3);
                } while ((object)addDYSheetCompleted2 != addDYSheetCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hk. Duplicate adds give duplicate calls, and each remove
        /// takes off one copy.
        /// </summary>
        public event AddAPSheetCompletedEventHandler AddAPSheetCompleted {
            add {
                AddAPSheetCompletedEventHandler addAPSheetCompleted2 = this.AddAPSheetCompletedEventHandler;
                AddAPSheetCompletedEventHandler addAPSheetCompleted3;
                do {
                    addAPSheetCompleted3 = addAPSheetCompleted2;
                    // Adding a multicast value appends all of its entries in their own order. For
                    // example, with A stored, adding B+C gives A+B+C, and a later removal of B+C
                    // takes both off together.
                    AddAPSheetCompletedEventHandler value2 = (AddAPSheetCompletedEventHandler)System.Delegate.Combine(addAPSheetCompleted3, value);
                    // Interlocked.CompareExchange acts as a full memory fence, so the list Combine
                    // built is completely written before another thread can read it from the
                    // field.
                    addAPSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.AddAPSheetCompletedEventHandler, value2, addAPSheetCompleted3);
                } while ((object)addAPSheetCompleted2 != addAPSheetCompleted3);
            }
            remove {
                AddAPSheetCompletedEventHandler addAPSheetCompleted2 = this.AddAPSheetCompletedEventHandler;
                AddAPSheetCompletedEventHandler addAPSheetCompleted3;
                do {
                    addAPSheetCompleted3 = addAPSheetCompleted2;
                    AddAPSheetCompletedEventHandler value2 = (AddAPSheetCompletedEventHandler)System.Delegate.Remove(addAPSheetCompleted3, value);
                    addAPSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.AddAPSheetCompletedEventHandler, value2, addAPSheetCompleted3);
                } while ((object)addAPSheetCompleted2 != addAPSheetCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hl with the shared compare-and-swap pattern.
        /// </summary>
        public event InFillTendInfoCompletedEventHandler InFillTendInfoCompleted {
            add {
                // The field is read once, before the loop. Later passes reuse the value
                // CompareExchange returned instead of reading again, since that value is what the
                // field held when the swap failed.
                InFillTendInfoCompletedEventHandler inFillTendInfoCompleted2 = this.InFillTendInfoCompletedEventHandler;
                InFillTendInfoCompletedEventHandler inFillTendInfoCompleted3;
                do {
                    inFillTendInfoCompleted3 = inFillTendInfoCompleted2;
                    InFillTendInfoCompletedEventHandler value2 = (InFillTendInfoCompletedEventHandler)System.Delegate.Combine(inFillTendInfoCompleted3, value);
                    // CompareExchange compares references, so the swap succeeds only if the field
                    // still holds the very object this pass read. A different object with equal
                    // handlers does not count.
                    inFillTendInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.InFillTendInfoCompletedEventHandler, value2, inFillTendInfoCompleted3);
                } while ((object)inFillTendInfoCompleted2 != inFillTendInfoCompleted3);
            }
            remove {
                InFillTendInfoCompletedEventHandler inFillTendInfoCompleted2 = this.InFillTendInfoCompletedEventHandler;
                InFillTendInfoCompletedEventHandler inFillTendInfoCompleted3;
                do {
                    inFillTendInfoCompleted3 = inFillTendInfoCompleted2;
                    // Remove never edits the snapshot. The old list object keeps all of its
                    // handlers, so any reference read from the field before this swap still
                    // includes the handler being removed.
                    InFillTendInfoCompletedEventHandler value2 = (InFillTendInfoCompletedEventHandler)System.Delegate.Remove(inFillTendInfoCompleted3, value);
                    inFillTendInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.InFillTendInfoCompletedEventHandler, value2, inFillTendInfoCompleted3);
                } while ((object)inFillTendInfoCompleted2 != inFillTendInfoCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hm. Adding or removing null leaves the list as it was.
        /// </summary>
        public event UpFillTendInfoCompletedEventHandler UpFillTendInfoCompleted {
            add {
                UpFillTendInfoCompletedEventHandler upFillTendInfoCompleted2 = this.UpFillTendInfoCompletedEventHandler;
                UpFillTendInfoCompletedEventHandler upFillTendInfoCompleted3;
                do {
                    upFillTendInfoCompleted3 = upFillTendInfoCompleted2;
                    // Nothing is written to the field before the swap. If building the new list
                    // throws, for example when memory runs out inside Combine, the subscriptions
                    // stay exactly as they were.
                    UpFillTendInfoCompletedEventHandler value2 = (UpFillTendInfoCompletedEventHandler)System.Delegate.Combine(upFillTendInfoCompleted3, value);
                    upFillTendInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpFillTendInfoCompletedEventHandler, value2, upFillTendInfoCompleted3);
                } while ((object)upFillTendInfoCompleted2 != upFillTendInfoCompleted3);
            }
            remove {
                UpFillTendInfoCompletedEventHandler upFillTendInfoCompleted2 = this.UpFillTendInfoCompletedEventHandler;
                UpFillTendInfoCompletedEventHandler upFillTendInfoCompleted3;
                do {
                    upFillTendInfoCompleted3 = upFillTendInfoCompleted2;
                    UpFillTendInfoCompletedEventHandler value2 = (UpFillTendInfoCompletedEventHandler)System.Delegate.Remove(upFillTendInfoCompleted3, value);
                    upFillTendInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpFillTendInfoCompletedEventHandler, value2, upFillTendInfoCompleted3);
                } while ((object)upFillTendInfoCompleted2 != upFillTendInfoCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hn with the same retry loop.
        /// </summary>
        public event AppTendSheetCompletedEventHandler AppTendSheetCompleted {
            add {
                AppTendSheetCompletedEventHandler appTendSheetCompleted2 = this.AppTendSheetCompletedEventHandler;
                AppTendSheetCompletedEventHandler appTendSheetCompleted3;
                do {
                    appTendSheetCompleted3 = appTendSheetCompleted2;
                    // Every retry rebuilds value2 from the newest snapshot, so a list built from
                    // an outdated snapshot can never be stored.
                    AppTendSheetCompletedEventHandler value2 = (AppTendSheetCompletedEventHandler)System.Delegate.Combine(appTendSheetCompleted3, value);
                    appTendSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.AppTendSheetCompletedEventHandler, value2, appTendSheetCompleted3);
                } while ((object)appTendSheetCompleted2 != appTendSheetCompleted3);
            }
            remove {
                AppTendSheetCompletedEventHandler appTendSheetCompleted2 = this.AppTendSheetCompletedEventHandler;
                AppTendSheetCompletedEventHandler appTendSheetCompleted3;
                do {
                    appTendSheetCompleted3 = appTendSheetCompleted2;
                    // value is typed as AppTendSheetCompletedEventHandler. A method group with a
                    // matching signature converts to it implicitly, but an existing delegate of
                    // another delegate type does not convert, even with the same signature, and
                    // has to be wrapped first.
                    AppTendSheetCompletedEventHandler value2 = (AppTendSheetCompletedEventHandler)System.Delegate.Remove(appTendSheetCompleted3, value);
                    appTendSheetCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.AppTendSheetCompletedEventHandler, value2, appTendSheetCompleted3);
                } while ((object)appTendSheetCompleted2 != appTendSheetCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ho. The add and remove accessors must both read and swap
        /// this same field.
        /// </summary>
        public event GetTendVipInfoListCompletedEventHandler GetTendVipInfoListCompleted {
            add {
                GetTendVipInfoListCompletedEventHandler getTendVipInfoListCompleted2 = this.GetTendVipInfoListCompletedEventHandler;
                GetTendVipInfoListCompletedEventHandler getTendVipInfoListCompleted3;
                do {
                    getTendVipInfoListCompleted3 = getTendVipInfoListCompleted2;
                    GetTendVipInfoListCompletedEventHandler value2 = (GetTendVipInfoListCompletedEventHandler)System.Delegate.Combine(getTendVipInfoListCompleted3, value);
                    // Each event swaps its own field, so a retry here comes only from another add
                    // or remove on GetTendVipInfoListCompleted. Busy subscription traffic on the
                    // other events never makes this loop repeat.
                    getTendVipInfoListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetTendVipInfoListCompletedEventHandler, value2, getTendVipInfoListCompleted3);
                } while ((object)getTendVipInfoListCompleted2 != getTendVipInfoListCompleted3);
            }
            remove {
                GetTendVipInfoListCompletedEventHandler getTendVipInfoListCompleted2 = this.GetTendVipInfoListCompletedEventHandler;
                GetTendVipInfoListCompletedEventHandler getTendVipInfoListCompleted3;
                do {
                    getTendVipInfoListCompleted3 = getTendVipInfoListCompleted2;
                    GetTendVipInfoListCompletedEventHandler value2 = (GetTendVipInfoListCompletedEventHandler)System.Delegate.Remove(getTendVipInfoListCompleted3, value);
                    getTendVipInfoListCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetTendVipInfoListCompletedEventHandler, value2, getTendVipInfoListCompleted3);
                } while ((object)getTendVipInfoListCompleted2 != getTendVipInfoListCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hp, separate from the list for GetTendVipInfoListCompleted,
        /// so handlers for the plain list call and the search call are never mixed.
        /// </summary>
        public event GetTendVipInfoListOfSearchCompletedEventHandler GetTendVipInfoListOfSearchCompleted {
            add {
                GetTendVipInfoListOfSearchCompletedEventHandler getTendVipInfoListOfSearchCompleted2 = this.GetTendVipInfoListOfSearchCompletedEventHandler;
                GetTendVipInfoListOfSearchCompletedEventHandler getTendVipInfoListOfSearchCompleted3;
                do {
                    getTendVipInfoListOfSearchCompleted3 = getTendVipInfoListOfSearchCompleted2;
                    // Each pass appends value to whatever list the field holds at that moment, so
                    // the order is set by whose swap commits first. For example, if B commits
                    // while A is retrying over an empty field, the stored list is B+A, not A+B.
                    GetTendVipInfoListOfSearchCompletedEventHandler value2 = (GetTendVipInfoListOfSearchCompletedEventHandler)System.Delegate.Combine(getTendVipInfoListOfSearchCompleted3, value);
                    getTendVipInfoListOfSearchCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetTendVipInfoListOfSearchCompletedEventHandler, value2, getTendVipInfoListOfSearchCompleted3);
                } while ((object)getTendVipInfoListOfSearchCompleted2 != getTendVipInfoListOfSearchCompleted3);
            }
            remove {
                GetTendVipInfoListOfSearchCompletedEventHandler getTendVipInfoListOfSearchCompleted2 = this.GetTendVipInfoListOfSearchCompletedEventHandler;
                GetTendVipInfoListOfSearchCompletedEventHandler getTendVipInfoListOfSearchCompleted3;
                do {
                    getTendVipInfoListOfSearchCompleted3 = getTendVipInfoListOfSearchCompleted2;
                    GetTendVipInfoListOfSearchCompletedEventHandler value2 = (GetTendVipInfoListOfSearchCompletedEventHandler)System.Delegate.Remove(getTendVipInfoListOfSearchCompleted3, value);
                    getTendVipInfoListOfSearchCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetTendVipInfoListOfSearchCompletedEventHandler, value2, getTendVipInfoListOfSearchCompleted3);
                } while ((object)getTendVipInfoListOfSearchCompleted2 != getTendVipInfoListOfSearchCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hq with the shared lock-free pattern.
        /// </summary>
        public event GetCXItemCompletedEventHandler GetCXItemCompleted {
            add {
                GetCXItemCompletedEventHandler getCXItemCompleted2 = this.GetCXItemCompletedEventHandler;
                GetCXItemCompletedEventHandler getCXItemCompleted3;
                do {
                    getCXItemCompleted3 = getCXItemCompleted2;
                    GetCXItemCompletedEventHandler value2 = (GetCXItemCompletedEventHandler)System.Delegate.Combine(getCXItemCompleted3, value);
                    getCXItemCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetCXItemCompletedEventHandler, value2, getCXItemCompleted3);
                } while ((object)getCXItemCompleted2 != getCXItemCompleted3);
            }
            remove {
                GetCXItemCompletedEventHandler getCXItemCompleted2 = this.GetCXItemCompletedEventHandler;
                GetCXItemCompletedEventHandler getCXItemCompleted3;
                do {
                    getCXItemCompleted3 = getCXItemCompleted2;
                    // Example: with A+B+A stored, removing A yields A+B. The earlier A keeps its
                    // place and the later one is dropped.
                    GetCXItemCompletedEventHandler value2 = (GetCXItemCompletedEventHandler)System.Delegate.Remove(getCXItemCompleted3, value);
                    getCXItemCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetCXItemCompletedEventHandler, value2, getCXItemCompleted3);
                } while ((object)getCXItemCompleted2 != getCXItemCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hr, apart from GetCXItemCompleted.
        /// </summary>
        public event UpdateCXItemCompletedEventHandler UpdateCXItemCompleted {
            add {
                UpdateCXItemCompletedEventHandler updateCXItemCompleted2 = this.UpdateCXItemCompletedEventHandler;
                UpdateCXItemCompletedEventHandler updateCXItemCompleted3;
                do {
                    updateCXItemCompleted3 = updateCXItemCompleted2;
                    // The generic overload of CompareExchange is used, with the handler type
                    // inferred as its type argument. That overload requires a reference type,
                    // which every delegate is, so the field needs no cast through object.
                    UpdateCXItemCompletedEventHandler value2 = (UpdateCXItemCompletedEventHandler)System.Delegate.Combine(updateCXItemCompleted3, value);
                    updateCXItemCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateCXItemCompletedEventHandler, value2, updateCXItemCompleted3);
                } while ((object)updateCXItemCompleted2 != updateCXItemCompleted3);
            }
            remove {
                UpdateCXItemCompletedEventHandler updateCXItemCompleted2 = this.UpdateCXItemCompletedEventHandler;
                UpdateCXItemCompletedEventHandler updateCXItemCompleted3;
                do {
                    updateCXItemCompleted3 = updateCXItemCompleted2;
                    UpdateCXItemCompletedEventHandler value2 = (UpdateCXItemCompletedEventHandler)System.Delegate.Remove(updateCXItemCompleted3, value);
                    updateCXItemCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateCXItemCompletedEventHandler, value2, updateCXItemCompleted3);
                } while ((object)updateCXItemCompleted2 != updateCXItemCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hs.
        /// </summary>
        public event GetPosWOrderCompletedEventHandler GetPosWOrderCompleted {
            add {
                GetPosWOrderCompletedEventHandler getPosWOrderCompleted2 = this.GetPosWOrderCompletedEventHandler;
                GetPosWOrderCompletedEventHandler getPosWOrderCompleted3;
                do {
                    getPosWOrderCompleted3 = getPosWOrderCompleted2;
                    GetPosWOrderCompletedEventHandler value2 = (GetPosWOrderCompletedEventHandler)System.Delegate.Combine(getPosWOrderCompleted3, value);
                    getPosWOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetPosWOrderCompletedEventHandler, value2, getPosWOrderCompleted3);
                } while ((object)getPosWOrderCompleted2 != getPosWOrderCompleted3);
            }
            remove {
                GetPosWOrderCompletedEventHandler getPosWOrderCompleted2 = this.GetPosWOrderCompletedEventHandler;
                GetPosWOrderCompletedEventHandler getPosWOrderCompleted3;
                do {
                    getPosWOrderCompleted3 = getPosWOrderCompleted2;
                    // A remove racing with an add of the same handler ends consistently either
                    // way. If the add commits first, the remove takes that entry off. If the
                    // remove commits first, it finds nothing and changes nothing, and the add then
                    // leaves one entry.
                    GetPosWOrderCompletedEventHandler value2 = (GetPosWOrderCompletedEventHandler)System.Delegate.Remove(getPosWOrderCompleted3, value);
                    getPosWOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetPosWOrderCompletedEventHandler, value2, getPosWOrderCompleted3);
                } while ((object)getPosWOrderCompleted2 != getPosWOrderCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ht. The retry loop ends once the field still matches the
        /// snapshot at swap time.
        /// </summary>
        public event GetSOrderByWhereCompletedEventHandler GetSOrderByWhereCompleted {
            add {
                GetSOrderByWhereCompletedEventHandler getSOrderByWhereCompleted2 = this.GetSOrderByWhereCompletedEventHandler;
                GetSOrderByWhereCompletedEventHandler getSOrderByWhereCompleted3;
                do {
                    getSOrderByWhereCompleted3 = getSOrderByWhereCompleted2;
                    // A handler removed and added again goes to the end of the list, so it now
                    // runs after handlers subscribed in between. For example, A+B followed by -=A
                    // and +=A gives B+A.
                    GetSOrderByWhereCompletedEventHandler value2 = (GetSOrderByWhereCompletedEventHandler)System.Delegate.Combine(getSOrderByWhereCompleted3, value);
                    getSOrderByWhereCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetSOrderByWhereCompletedEventHandler, value2, getSOrderByWhereCompleted3);
                } while ((object)getSOrderByWhereCompleted2 != getSOrderByWhereCompleted3);
            }
            remove {
                GetSOrderByWhereCompletedEventHandler getSOrderByWhereCompleted2 = this.GetSOrderByWhereCompletedEventHandler;
                GetSOrderByWhereCompletedEventHandler getSOrderByWhereCompleted3;
                do {
                    getSOrderByWhereCompleted3 = getSOrderByWhereCompleted2;
                    GetSOrderByWhereCompletedEventHandler value2 = (GetSOrderByWhereCompletedEventHandler)System.Delegate.Remove(getSOrderByWhereCompleted3, value);
                    getSOrderByWhereCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetSOrderByWhereCompletedEventHandler, value2, getSOrderByWhereCompleted3);
                } while ((object)getSOrderByWhereCompleted2 != getSOrderByWhereCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hu.
        /// </summary>
        public event DealSOrderCompletedEventHandler DealSOrderCompleted {
            add {
                DealSOrderCompletedEventHandler dealSOrderCompleted2 = this.DealSOrderCompletedEventHandler;
                DealSOrderCompletedEventHandler dealSOrderCompleted3;
                do {
                    dealSOrderCompleted3 = dealSOrderCompleted2;
                    // Each Combine allocates a new list holding every current handler, so one add
                    // costs more as the number of subscribers grows. Under contention that cost is
                    // paid again on each pass.
                    DealSOrderCompletedEventHandler value2 = (DealSOrderCompletedEventHandler)System.Delegate.Combine(dealSOrderCompleted3, value);
                    dealSOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.DealSOrderCompletedEventHandler, value2, dealSOrderCompleted3);
                } while ((object)dealSOrderCompleted2 != dealSOrderCompleted3);
            }
            remove {
                DealSOrderCompletedEventHandler dealSOrderCompleted2 = this.DealSOrderCompletedEventHandler;
                DealSOrderCompletedEventHandler dealSOrderCompleted3;
                do {
                    dealSOrderCompleted3 = dealSOrderCompleted2;
                    DealSOrderCompletedEventHandler value2 = (DealSOrderCompletedEventHandler)System.Delegate.Remove(dealSOrderCompleted3, value);
                    dealSOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.DealSOrderCompletedEventHandler, value2, dealSOrderCompleted3);
                } while ((object)dealSOrderCompleted2 != dealSOrderCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hv, apart from the sale-order lookup list in ht.
        /// </summary>
        public event GetWOrderByWhereCompletedEventHandler GetWOrderByWhereCompleted {
            add {
                GetWOrderByWhereCompletedEventHandler getWOrderByWhereCompleted2 = this.GetWOrderByWhereCompletedEventHandler;
                GetWOrderByWhereCompletedEventHandler getWOrderByWhereCompleted3;
                do {
                    getWOrderByWhereCompleted3 = getWOrderByWhereCompleted2;
                    GetWOrderByWhereCompletedEventHandler value2 = (GetWOrderByWhereCompletedEventHandler)System.Delegate.Combine(getWOrderByWhereCompleted3, value);
                    getWOrderByWhereCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetWOrderByWhereCompletedEventHandler, value2, getWOrderByWhereCompleted3);
                } while ((object)getWOrderByWhereCompleted2 != getWOrderByWhereCompleted3);
            }
            remove {
                GetWOrderByWhereCompletedEventHandler getWOrderByWhereCompleted2 = this.GetWOrderByWhereCompletedEventHandler;
                GetWOrderByWhereCompletedEventHandler getWOrderByWhereCompleted3;
                do {
                    getWOrderByWhereCompleted3 = getWOrderByWhereCompleted2;
                    // Removing from an empty field is harmless: Remove with a null source returns
                    // null, the swap stores null over null, and the loop ends on its first pass.
                    GetWOrderByWhereCompletedEventHandler value2 = (GetWOrderByWhereCompletedEventHandler)System.Delegate.Remove(getWOrderByWhereCompleted3, value);
                    getWOrderByWhereCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetWOrderByWhereCompletedEventHandler, value2, getWOrderByWhereCompleted3);
                } while ((object)getWOrderByWhereCompleted2 != getWOrderByWhereCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hw.
        /// </summary>
        public event DealWOrderCompletedEventHandler DealWOrderCompleted {
            add {
                DealWOrderCompletedEventHandler dealWOrderCompleted2 = this.DealWOrderCompletedEventHandler;
                DealWOrderCompletedEventHandler dealWOrderCompleted3;
                do {
                    dealWOrderCompleted3 = dealWOrderCompleted2;
                    // Example: if three threads add A, B and C to an empty field at once and
                    // nothing else runs, each round commits one swap. The two losers retry, one of
                    // them wins, and the last retries once more. The list ends with all three
                    // handlers, and no thread needs more than three passes.
                    DealWOrderCompletedEventHandler value2 = (DealWOrderCompletedEventHandler)System.Delegate.Combine(dealWOrderCompleted3, value);
                    dealWOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.DealWOrderCompletedEventHandler, value2, dealWOrderCompleted3);
                } while ((object)dealWOrderCompleted2 != dealWOrderCompleted3);
            }
            remove {
                DealWOrderCompletedEventHandler dealWOrderCompleted2 = this.DealWOrderCompletedEventHandler;
                DealWOrderCompletedEventHandler dealWOrderCompleted3;
                do {
                    dealWOrderCompleted3 = dealWOrderCompleted2;
                    // Example: two threads remove A and C from A+B+C at the same time. One swap
                    // stores B+C. The other thread's swap fails, so it rebuilds from B+C and
                    // stores B, and both removals take effect.
                    DealWOrderCompletedEventHandler value2 = (DealWOrderCompletedEventHandler)System.Delegate.Remove(dealWOrderCompleted3, value);
                    dealWOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.DealWOrderCompletedEventHandler, value2, dealWOrderCompleted3);
                } while ((object)dealWOrderCompleted2 != dealWOrderCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hx.
        /// </summary>
        public event CheckNewWOrderCompletedEventHandler CheckNewWOrderCompleted {
            add {
                CheckNewWOrderCompletedEventHandler checkNewWOrderCompleted2 = this.CheckNewWOrderCompletedEventHandler;
                CheckNewWOrderCompletedEventHandler checkNewWOrderCompleted3;
                do {
                    checkNewWOrderCompleted3 = checkNewWOrderCompleted2;
                    // The accessor returns nothing and reports neither success nor failure. Once
                    // the loop ends, value is in the list, because the loop stops only after this
                    // call's own swap went through.
                    CheckNewWOrderCompletedEventHandler value2 = (CheckNewWOrderCompletedEventHandler)System.Delegate.Combine(checkNewWOrderCompleted3, value);
                    checkNewWOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.CheckNewWOrderCompletedEventHandler, value2, checkNewWOrderCompleted3);
                } while ((object)checkNewWOrderCompleted2 != checkNewWOrderCompleted3);
            }
            remove {
                CheckNewWOrderCompletedEventHandler checkNewWOrderCompleted2 = this.CheckNewWOrderCompletedEventHandler;
                CheckNewWOrderCompletedEventHandler checkNewWOrderCompleted3;
                do {
                    checkNewWOrderCompleted3 = checkNewWOrderCompleted2;
                    // A static method handler has a null target, so Remove matches it by method
                    // alone. Any conversion of that same static method passed to -= removes it.
                    CheckNewWOrderCompletedEventHandler value2 = (CheckNewWOrderCompletedEventHandler)System.Delegate.Remove(checkNewWOrderCompleted3, value);
                    checkNewWOrderCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.CheckNewWOrderCompletedEventHandler, value2, checkNewWOrderCompleted3);
                } while ((object)checkNewWOrderCompleted2 != checkNewWOrderCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hy with the same compare-and-swap loop.
        /// </summary>
        public event CheckPriceCompletedEventHandler CheckPriceCompleted {
            add {
                CheckPriceCompletedEventHandler checkPriceCompleted2 = this.CheckPriceCompletedEventHandler;
                CheckPriceCompletedEventHandler checkPriceCompleted3;
                do {
                    checkPriceCompleted3 = checkPriceCompleted2;
                    // A handler bound to an object holds a reference to that object, so the object
                    // stays reachable as long as the handler is in this list. Removing the handler
                    // releases that reference.
                    CheckPriceCompletedEventHandler value2 = (CheckPriceCompletedEventHandler)System.Delegate.Combine(checkPriceCompleted3, value);
                    checkPriceCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.CheckPriceCompletedEventHandler, value2, checkPriceCompleted3);
                } while ((object)checkPriceCompleted2 != checkPriceCompleted3);
            }
            remove {
                CheckPriceCompletedEventHandler checkPriceCompleted2 = this.CheckPriceCompletedEventHandler;
                CheckPriceCompletedEventHandler checkPriceCompleted3;
                do {
                    checkPriceCompleted3 = checkPriceCompleted2;
                    CheckPriceCompletedEventHandler value2 = (CheckPriceCompletedEventHandler)System.Delegate.Remove(checkPriceCompleted3, value);
                    checkPriceCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.CheckPriceCompletedEventHandler, value2, checkPriceCompleted3);
                } while ((object)checkPriceCompleted2 != checkPriceCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in hz.
        /// </summary>
        public event CheckPromotionProjectCompletedEventHandler CheckPromotionProjectCompleted {
            add {
                CheckPromotionProjectCompletedEventHandler checkPromotionProjectCompleted2 = this.CheckPromotionProjectCompletedEventHandler;
                CheckPromotionProjectCompletedEventHandler checkPromotionProjectCompleted3;
                do {
                    checkPromotionProjectCompleted3 = checkPromotionProjectCompleted2;
                    // If another thread changes the field between Combine and the swap, value2 is
                    // dropped without ever being stored or seen by anyone. A discarded list
                    // therefore has no side effects.
                    CheckPromotionProjectCompletedEventHandler value2 = (CheckPromotionProjectCompletedEventHandler)System.Delegate.Combine(checkPromotionProjectCompleted3, value);
                    checkPromotionProjectCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.CheckPromotionProjectCompletedEventHandler, value2, checkPromotionProjectCompleted3);
                } while ((object)checkPromotionProjectCompleted2 != checkPromotionProjectCompleted3);
            }
            remove {
                CheckPromotionProjectCompletedEventHandler checkPromotionProjectCompleted2 = this.CheckPromotionProjectCompletedEventHandler;
                CheckPromotionProjectCompletedEventHandler checkPromotionProjectCompleted3;
                do {
                    checkPromotionProjectCompleted3 = checkPromotionProjectCompleted2;
                    CheckPromotionProjectCompletedEventHandler value2 = (CheckPromotionProjectCompletedEventHandler)System.Delegate.Remove(checkPromotionProjectCompleted3, value);
                    checkPromotionProjectCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.CheckPromotionProjectCompletedEventHandler, value2, checkPromotionProjectCompleted3);
                } while ((object)checkPromotionProjectCompleted2 != checkPromotionProjectCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ia.
        /// </summary>
        public event GetListPayFlowCompletedEventHandler GetListPayFlowCompleted {
            add {
                GetListPayFlowCompletedEventHandler getListPayFlowCompleted2 = this.GetListPayFlowCompletedEventHandler;
                GetListPayFlowCompletedEventHandler getListPayFlowCompleted3;
                do {
                    getListPayFlowCompleted3 = getListPayFlowCompleted2;
                    // A lambda that captures a variable declared inside a loop body gets a new
                    // closure object on each iteration. Each subscription made in that loop is
                    // then a separate entry with its own target, and each must be removed with its
                    // own instance.
                    GetListPayFlowCompletedEventHandler value2 = (GetListPayFlowCompletedEventHandler)System.Delegate.Combine(getListPayFlowCompleted3, value);
                    getListPayFlowCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetListPayFlowCompletedEventHandler, value2, getListPayFlowCompleted3);
                } while ((object)getListPayFlowCompleted2 != getListPayFlowCompleted3);
            }
            remove {
                GetListPayFlowCompletedEventHandler getListPayFlowCompleted2 = this.GetListPayFlowCompletedEventHandler;
                GetListPayFlowCompletedEventHandler getListPayFlowCompleted3;
                do {
                    getListPayFlowCompleted3 = getListPayFlowCompleted2;
                    // Handlers made from the same method on two different objects have different
                    // targets and are separate entries. A -= with one object's handler leaves the
                    // other object's handler in place.
                    GetListPayFlowCompletedEventHandler value2 = (GetListPayFlowCompletedEventHandler)System.Delegate.Remove(getListPayFlowCompleted3, value);
                    getListPayFlowCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetListPayFlowCompletedEventHandler, value2, getListPayFlowCompleted3);
                } while ((object)getListPayFlowCompleted2 != getListPayFlowCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ib, apart from GetAllGiftInfoCompleted.
        /// </summary>
        public event GetGiftInfoCompletedEventHandler GetGiftInfoCompleted {
            add {
                GetGiftInfoCompletedEventHandler getGiftInfoCompleted2 = this.GetGiftInfoCompletedEventHandler;
                GetGiftInfoCompletedEventHandler getGiftInfoCompleted3;
                do {
                    getGiftInfoCompleted3 = getGiftInfoCompleted2;
                    GetGiftInfoCompletedEventHandler value2 = (GetGiftInfoCompletedEventHandler)System.Delegate.Combine(getGiftInfoCompleted3, value);
                    getGiftInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetGiftInfoCompletedEventHandler, value2, getGiftInfoCompleted3);
                } while ((object)getGiftInfoCompleted2 != getGiftInfoCompleted3);
            }
            remove {
                GetGiftInfoCompletedEventHandler getGiftInfoCompleted2 = this.GetGiftInfoCompletedEventHandler;
                GetGiftInfoCompletedEventHandler getGiftInfoCompleted3;
                do {
                    getGiftInfoCompleted3 = getGiftInfoCompleted2;
                    // The outcome does not depend on which of two removals commits first. For
                    // example, with A+B stored, removing B and then A, or A and then B, leaves
                    // null either way.
                    GetGiftInfoCompletedEventHandler value2 = (GetGiftInfoCompletedEventHandler)System.Delegate.Remove(getGiftInfoCompleted3, value);
                    getGiftInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetGiftInfoCompletedEventHandler, value2, getGiftInfoCompleted3);
                } while ((object)getGiftInfoCompleted2 != getGiftInfoCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ic.
        /// </summary>
        public event GetAllGiftInfoCompletedEventHandler GetAllGiftInfoCompleted {
            add {
                GetAllGiftInfoCompletedEventHandler getAllGiftInfoCompleted2 = this.GetAllGiftInfoCompletedEventHandler;
                GetAllGiftInfoCompletedEventHandler getAllGiftInfoCompleted3;
                do {
                    getAllGiftInfoCompleted3 = getAllGiftInfoCompleted2;
                    // At the top of each pass the snapshot is a value the field really held,
                    // either from the first read or from CompareExchange. A committed swap
                    // therefore stores exactly the field's current list with value appended.
                    GetAllGiftInfoCompletedEventHandler value2 = (GetAllGiftInfoCompletedEventHandler)System.Delegate.Combine(getAllGiftInfoCompleted3, value);
                    getAllGiftInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetAllGiftInfoCompletedEventHandler, value2, getAllGiftInfoCompleted3);
                } while ((object)getAllGiftInfoCompleted2 != getAllGiftInfoCompleted3);
            }
            remove {
                GetAllGiftInfoCompletedEventHandler getAllGiftInfoCompleted2 = this.GetAllGiftInfoCompletedEventHandler;
                GetAllGiftInfoCompletedEventHandler getAllGiftInfoCompleted3;
                do {
                    getAllGiftInfoCompleted3 = getAllGiftInfoCompleted2;
                    GetAllGiftInfoCompletedEventHandler value2 = (GetAllGiftInfoCompletedEventHandler)System.Delegate.Remove(getAllGiftInfoCompleted3, value);
                    getAllGiftInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.GetAllGiftInfoCompletedEventHandler, value2, getAllGiftInfoCompleted3);
                } while ((object)getAllGiftInfoCompleted2 != getAllGiftInfoCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ie. Both accessors must use ie, since a mismatch would let
        /// removals miss the handlers that were added.
        /// </summary>
        public event UpdateVipChangeAmtCompletedEventHandler UpdateVipChangeAmtCompleted {
            add {
                UpdateVipChangeAmtCompletedEventHandler updateVipChangeAmtCompleted2 = this.UpdateVipChangeAmtCompletedEventHandler;
                UpdateVipChangeAmtCompletedEventHandler updateVipChangeAmtCompleted3;
                do {
                    updateVipChangeAmtCompleted3 = updateVipChangeAmtCompleted2;
                    // The compiler infers the type argument of CompareExchange from value2 and the
                    // snapshot, and the ref field must have exactly that type. A field of any
                    // other handler type is rejected at compile time.
                    UpdateVipChangeAmtCompletedEventHandler value2 = (UpdateVipChangeAmtCompletedEventHandler)System.Delegate.Combine(updateVipChangeAmtCompleted3, value);
                    updateVipChangeAmtCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateVipChangeAmtCompletedEventHandler, value2, updateVipChangeAmtCompleted3);
                } while ((object)updateVipChangeAmtCompleted2 != updateVipChangeAmtCompleted3);
            }
            remove {
                UpdateVipChangeAmtCompletedEventHandler updateVipChangeAmtCompleted2 = this.UpdateVipChangeAmtCompletedEventHandler;
                UpdateVipChangeAmtCompletedEventHandler updateVipChangeAmtCompleted3;
                do {
                    updateVipChangeAmtCompleted3 = updateVipChangeAmtCompleted2;
                    UpdateVipChangeAmtCompletedEventHandler value2 = (UpdateVipChangeAmtCompletedEventHandler)System.Delegate.Remove(updateVipChangeAmtCompleted3, value);
                    // Example: a handler added once and removed by two threads at the same time.
                    // The first swap stores null. The second thread retries from null, Remove
                    // finds no match and returns null, and null is stored over null, so zero
                    // entries remain and no error is raised.
                    updateVipChangeAmtCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateVipChangeAmtCompletedEventHandler, value2, updateVipChangeAmtCompleted3);
                } while ((object)updateVipChangeAmtCompleted2 != updateVipChangeAmtCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ig.
        /// </summary>
        public event UpdateGiftInfoCompletedEventHandler UpdateGiftInfoCompleted {
            add {
                // A null field here just means nobody is subscribed. It is not an error, and both
                // accessors start from it without any special case.
                UpdateGiftInfoCompletedEventHandler updateGiftInfoCompleted2 = this.UpdateGiftInfoCompletedEventHandler;
                UpdateGiftInfoCompletedEventHandler updateGiftInfoCompleted3;
                do {
                    updateGiftInfoCompleted3 = updateGiftInfoCompleted2;
                    UpdateGiftInfoCompletedEventHandler value2 = (UpdateGiftInfoCompletedEventHandler)System.Delegate.Combine(updateGiftInfoCompleted3, value);
                    updateGiftInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftInfoCompletedEventHandler, value2, updateGiftInfoCompleted3);
                } while ((object)updateGiftInfoCompleted2 != updateGiftInfoCompleted3);
            }
            remove {
                UpdateGiftInfoCompletedEventHandler updateGiftInfoCompleted2 = this.UpdateGiftInfoCompletedEventHandler;
                UpdateGiftInfoCompletedEventHandler updateGiftInfoCompleted3;
                do {
                    updateGiftInfoCompleted3 = updateGiftInfoCompleted2;
                    UpdateGiftInfoCompletedEventHandler value2 = (UpdateGiftInfoCompletedEventHandler)System.Delegate.Remove(updateGiftInfoCompleted3, value);
                    updateGiftInfoCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftInfoCompletedEventHandler, value2, updateGiftInfoCompleted3);
                } while ((object)updateGiftInfoCompleted2 != updateGiftInfoCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ih.
        /// </summary>
        public event UpdateGiftCertCompletedEventHandler UpdateGiftCertCompleted {
            add {
                UpdateGiftCertCompletedEventHandler updateGiftCertCompleted2 = this.UpdateGiftCertCompletedEventHandler;
                UpdateGiftCertCompletedEventHandler updateGiftCertCompleted3;
                do {
                    updateGiftCertCompleted3 = updateGiftCertCompleted2;
                    // Combining a snapshot of k entries with a value of m entries gives k+m
                    // entries. For example, two stored handlers plus a three-entry multicast value
                    // gives five, and none of them are merged even if equal.
                    UpdateGiftCertCompletedEventHandler value2 = (UpdateGiftCertCompletedEventHandler)System.Delegate.Combine(updateGiftCertCompleted3, value);
                    updateGiftCertCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftCertCompletedEventHandler, value2, updateGiftCertCompleted3);
                } while ((object)updateGiftCertCompleted2 != updateGiftCertCompleted3);
            }
            remove {
                UpdateGiftCertCompletedEventHandler updateGiftCertCompleted2 = this.UpdateGiftCertCompletedEventHandler;
                UpdateGiftCertCompletedEventHandler updateGiftCertCompleted3;
                do {
                    updateGiftCertCompleted3 = updateGiftCertCompleted2;
                    UpdateGiftCertCompletedEventHandler value2 = (UpdateGiftCertCompletedEventHandler)System.Delegate.Remove(updateGiftCertCompleted3, value);
                    updateGiftCertCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftCertCompletedEventHandler, value2, updateGiftCertCompleted3);
                } while ((object)updateGiftCertCompleted2 != updateGiftCertCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ii, apart from UpdateGiftInfoCompleted in ig.
        /// </summary>
        public event UpdateGiftInfoRoballCompletedEventHandler UpdateGiftInfoRoballCompleted {
            add {
                UpdateGiftInfoRoballCompletedEventHandler updateGiftInfoRoballCompleted2 = this.UpdateGiftInfoRoballCompletedEventHandler;
                UpdateGiftInfoRoballCompletedEventHandler updateGiftInfoRoballCompleted3;
                do {
                    updateGiftInfoRoballCompleted3 = updateGiftInfoRoballCompleted2;
                    // Each pass does one Combine, one CompareExchange and one reference
                    // comparison. Combine and the comparison touch no shared state, so a pass
                    // fails only when this one field was written concurrently.
                    UpdateGiftInfoRoballCompletedEventHandler value2 = (UpdateGiftInfoRoballCompletedEventHandler)System.Delegate.Combine(updateGiftInfoRoballCompleted3, value);
                    updateGiftInfoRoballCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftInfoRoballCompletedEventHandler, value2, updateGiftInfoRoballCompleted3);
                } while ((object)updateGiftInfoRoballCompleted2 != updateGiftInfoRoballCompleted3);
            }
            remove {
                UpdateGiftInfoRoballCompletedEventHandler updateGiftInfoRoballCompleted2 = this.UpdateGiftInfoRoballCompletedEventHandler;
                UpdateGiftInfoRoballCompletedEventHandler updateGiftInfoRoballCompleted3;
                do {
                    updateGiftInfoRoballCompleted3 = updateGiftInfoRoballCompleted2;
                    UpdateGiftInfoRoballCompletedEventHandler value2 = (UpdateGiftInfoRoballCompletedEventHandler)System.Delegate.Remove(updateGiftInfoRoballCompleted3, value);
                    updateGiftInfoRoballCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftInfoRoballCompletedEventHandler, value2, updateGiftInfoRoballCompleted3);
                } while ((object)updateGiftInfoRoballCompleted2 != updateGiftInfoRoballCompleted3);
            }
        }
        
        /// <summary>
        /// Subscriptions are stored in ij. Like every event above, removal takes off the most
        /// recently added matching handler and leaves the field null once the last one is gone.
        /// </summary>
        public event UpdateGiftCompletedEventHandler UpdateGiftCompleted {
            add {
                UpdateGiftCompletedEventHandler updateGiftCompleted2 = this.UpdateGiftCompletedEventHandler;
                UpdateGiftCompletedEventHandler updateGiftCompleted3;
                do {
                    updateGiftCompleted3 = updateGiftCompleted2;
                    UpdateGiftCompletedEventHandler value2 = (UpdateGiftCompletedEventHandler)System.Delegate.Combine(updateGiftCompleted3, value);
                    // The object cast in the loop condition makes the check a reference
                    // comparison. Delegate equality compares targets and methods, so two distinct
                    // but equal lists could look unchanged and end the loop after a failed swap.
                    updateGiftCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftCompletedEventHandler, value2, updateGiftCompleted3);
                } while ((object)updateGiftCompleted2 != updateGiftCompleted3);
            }
            remove {
                UpdateGiftCompletedEventHandler updateGiftCompleted2 = this.UpdateGiftCompletedEventHandler;
                UpdateGiftCompletedEventHandler updateGiftCompleted3;
                do {
                    updateGiftCompleted3 = updateGiftCompleted2;
                    // Once this swap stores a list without the handler, every later read of
                    // UpdateGiftCompletedEventHandler leaves it out. Only a list object obtained
                    // before the swap still contains it.
                    UpdateGiftCompletedEventHandler value2 = (UpdateGiftCompletedEventHandler)System.Delegate.Remove(updateGiftCompleted3, value);
                    updateGiftCompleted2 = System.Threading.Interlocked.CompareExchange(ref this.UpdateGiftCompletedEventHandler, value2, updateGiftCompleted3);
                } while ((object)updateGiftCompleted2 != updateGiftCompleted3);
            }
        }
    }
}
