/*
 * Keeps the subscriber lists for the asynchronous "Completed" notifications of a SOAP client
 * proxy, with one event per service operation. The add and remove accessor of every event hand the
 * event's own backing field, by reference, to the shared ChangeHandler helper. That helper updates
 * the field without a lock, so subscribing and unsubscribing stay correct when several threads do
 * them at once. After the last handler is removed the field holds null, because Delegate.Remove
 * returns null once nothing is left in the chain.
 */
namespace JalviNo.CalteNo.PosUpdate.WebServicePosInfo {
    public partial class PosService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Adds value to, or removes it from, the delegate chain stored in field, using a
        /// compare-and-swap retry loop instead of a lock. T is only constrained to class, so each
        /// delegate is cast through object, and the method relies on T being a delegate type. With
        /// add, Delegate.Combine appends value, and a null previous yields value itself. Otherwise
        /// Delegate.Remove drops the last occurrence of value, returns previous unchanged if value
        /// is absent, and returns null once the chain is empty.
        /// </summary>
        private static void ChangeHandler<T>(ref T field, T value, bool add) where T : class {
            // The field is read once here; later passes reuse the value reported by
            // CompareExchange rather than reading the field again.
            T current = field;
            T previous;
            do {
                previous = current;
                // The new chain is built from the snapshot, never from the live field, so it is
                // only valid if the field still holds previous at the moment it is written.
                System.Delegate updated = add
                    ? System.Delegate.Combine((System.Delegate)(object)previous, (System.Delegate)(object)value)
                    : System.Delegate.Remove((System.Delegate)(object)previous, (System.Delegate)(object)value);
                // CompareExchange writes updated only if field still equals previous, and it
                // always returns what the field held beforehand. Example: threads A and B both
                // read null, then B swaps in hB first. A's exchange fails and returns hB, so A
                // loops with previous = hB and installs the combination of hB and hA, and neither
                // handler is lost.
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, (T)(object)updated, previous);
            } while ((object)current != (object)previous);
        }
        
        /// <remarks/>
        public event UpdateAppointmentCompletedEventHandler UpdateAppointmentCompleted {
            // Subscribing passes true, so the handler is appended; adding the same handler twice
            // puts it in the chain twice, and it is then invoked twice.
            add { ChangeHandler(ref UpdateAppointmentCompletedEventHandler, value, true); }
            // Unsubscribing passes false; removing a handler that was never added leaves the field
            // unchanged and raises no error.
            remove { ChangeHandler(ref UpdateAppointmentCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event ConfirmAppointmentCompletedEventHandler ConfirmAppointmentCompleted {
            // Each event has its own backing field, so subscriptions to different operations retry
            // only against their own field and never against one another.
            add { ChangeHandler(ref ConfirmAppointmentCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref ConfirmAppointmentCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event CancelAppointmentCompletedEventHandler CancelAppointmentCompleted {
            add { ChangeHandler(ref CancelAppointmentCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref CancelAppointmentCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event ActiveAppointmentCompletedEventHandler ActiveAppointmentCompleted {
            // Unsubscribe from here and every other event with the same delegate instance that was
            // added, since Delegate.Remove matches by delegate equality and not by event.
            add { ChangeHandler(ref ActiveAppointmentCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref ActiveAppointmentCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event GetTechnicianInfosCompletedEventHandler GetTechnicianInfosCompleted {
            add { ChangeHandler(ref GetTechnicianInfosCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetTechnicianInfosCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event GetJcPlanListCompletedEventHandler GetJcPlanListCompleted {
            add { ChangeHandler(ref GetJcPlanListCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetJcPlanListCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event OLScoreUpdateStockCompletedEventHandler OLScoreUpdateStockCompleted {
            add { ChangeHandler(ref OLScoreUpdateStockCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref OLScoreUpdateStockCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event OLScoreItembarcodeCompletedEventHandler OLScoreItembarcodeCompleted {
            add { ChangeHandler(ref OLScoreItembarcodeCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref OLScoreItembarcodeCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event CheckItemInfoCompletedEventHandler CheckItemInfoCompleted {
            add { ChangeHandler(ref CheckItemInfoCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref CheckItemInfoCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event UpdateWorderStateCompletedEventHandler UpdateWorderStateCompleted {
            add { ChangeHandler(ref UpdateWorderStateCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref UpdateWorderStateCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event checkWOrderNewStateCompletedEventHandler checkWOrderNewStateCompleted {
            // The event name keeps the operation's lower-case spelling, so subscribers must use
            // exactly this casing.
            add { ChangeHandler(ref checkWOrderNewStateCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref checkWOrderNewStateCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event checkCHOrderNewStateCompletedEventHandler checkCHOrderNewStateCompleted {
            add { ChangeHandler(ref checkCHOrderNewStateCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref checkCHOrderNewStateCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event checkOrderRetStatusCompletedEventHandler checkOrderRetStatusCompleted {
            add { ChangeHandler(ref checkOrderRetStatusCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref checkOrderRetStatusCompletedEventHandler, value, false); }
        }
        
        /// <remarks/>
        public event getFlowNoCompletedEventHandler getFlowNoCompleted {
            // Like the other events, a remove racing an add on this field is resolved by the retry
            // loop, so both changes survive in whichever order they land.
            add { ChangeHandler(ref getFlowNoCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref getFlowNoCompletedEventHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetWOrderNewByWhereCompletedEventHandler GetWOrderNewByWhereCompleted {
            add { ChangeHandler(ref GetWOrderNewByWhereCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetWOrderNewByWhereCompletedEventHandler, value, false); }
        }
        
        /// <remarks/>
        public event CheckNewWOrderNewCompletedEventHandler CheckNewWOrderNewCompleted {
            add { ChangeHandler(ref CheckNewWOrderNewCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref CheckNewWOrderNewCompletedEventHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetWOrderNewDetailCompletedEventHandler GetWOrderNewDetailCompleted {
            add { ChangeHandler(ref GetWOrderNewDetailCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetWOrderNewDetailCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event UpdateWOrderNewStateCompletedEventHandler UpdateWOrderNewStateCompleted {
            // Subscriptions to this event are independent of UpdateWorderStateCompleted, which has
            // a different name and its own field.
            add { ChangeHandler(ref UpdateWOrderNewStateCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref UpdateWOrderNewStateCompletedEventHandler, value, false); }
        }
        
        /// <remarks/>
        public event InsertGZFlowCompletedEventHandler InsertGZFlowCompleted {
            add { ChangeHandler(ref InsertGZFlowCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref InsertGZFlowCompletedEventHandler, value, false); }
        }
        
        /// <remarks/>
        public event UpdateGZFlowCompletedEventHandler UpdateGZFlowCompleted {
            add { ChangeHandler(ref UpdateGZFlowCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref UpdateGZFlowCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event InsertGZCustomerCompletedEventHandler InsertGZCustomerCompleted {
            // Adding handlers in order h1 then h2 leaves the chain invoking h1 first and h2
            // second, because Combine appends to the end.
            add { ChangeHandler(ref InsertGZCustomerCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref InsertGZCustomerCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event GetGZCustomerCompletedEventHandler GetGZCustomerCompleted {
            add { ChangeHandler(ref GetGZCustomerCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetGZCustomerCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event GetGZCustomerNoCompletedEventHandler GetGZCustomerNoCompleted {
            add { ChangeHandler(ref GetGZCustomerNoCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetGZCustomerNoCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event GetGZCustomerFlowCompletedEventHandler GetGZCustomerFlowCompleted {
            add { ChangeHandler(ref GetGZCustomerFlowCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetGZCustomerFlowCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event GetGZHCustomerCompletedEventHandler GetGZHCustomerCompleted {
            add { ChangeHandler(ref GetGZHCustomerCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetGZHCustomerCompletedEventHandler, value, false); }
        }
        
        /// <remarks/>
        public event GetGZVipAllAmtCompletedEventHandler GetGZVipAllAmtCompleted {
            add { ChangeHandler(ref GetGZVipAllAmtCompletedEventHandler, value, true); }
            remove { ChangeHandler(ref GetGZVipAllAmtCompletedEventHandler, value, false); }
        }

        /// <remarks/>
        public event IsCloseStoreCompletedEventHandler IsCloseStoreCompleted {
            // The last event follows the same contract, so a handler added from one thread is
            // visible in the field to the next exchange on any thread.
            add { ChangeHandler(ref IsCloseStoreCompletedEventHandler, value, true); }
            // If the chain holds two copies of a handler, one remove takes out only the later copy
            // and the earlier one stays subscribed.
            remove { ChangeHandler(ref IsCloseStoreCompletedEventHandler, value, false); }
        }
    }
}
