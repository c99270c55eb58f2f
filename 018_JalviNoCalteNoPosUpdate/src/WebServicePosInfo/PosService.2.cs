namespace JalviNo.CalteNo.PosUpdate.WebServicePosInfo {
    public partial class PosService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Lock-free add or remove of a handler on a delegate field, so two threads subscribing at
        /// once cannot lose each other's handler. T must be a delegate type, since every value is
        /// cast to System.Delegate.
        /// </summary>
        private static void ChangeHandler<T>(ref T field, T value, bool add) where T : class {
            T current = field;
            T previous;
            do {
                // Keep the snapshot this pass builds on. The exchange below succeeds only if the
                // field still holds exactly this instance.
                previous = current;
                // Combine and Remove return a new delegate and leave previous unchanged, so a
                // failed pass throws nothing away. Removing a handler that is not subscribed gives
                // back previous, and removing the last one gives null.
                System.Delegate updated = add
                    ? System.Delegate.Combine((System.Delegate)(object)previous, (System.Delegate)(object)value)
                    : System.Delegate.Remove((System.Delegate)(object)previous, (System.Delegate)(object)value);
                // Writes updated only if the field still equals previous, and always returns what
                // the field held. If another thread changed it in between, current differs and the
                // loop retries from that newer value.
                current = System.Threading.Interlocked.CompareExchange<T>(ref field, (T)(object)updated, previous);
            } while ((object)current != (object)previous);
        }
        
        /// <remarks/>
        public event UpdateAppointmentCompletedEventHandler UpdateAppointmentCompleted {
            // Every event below follows this pattern: add and remove go through ChangeHandler on
            // the event's own backing field. Adding a null handler leaves the list as it was,
            // because Combine with null returns the other operand.
            add { ChangeHandler(ref bd, value, true); }
            // Removal takes off only the last matching occurrence, so a handler subscribed twice
            // must be removed twice before it stops being called.
            remove { ChangeHandler(ref bd, value, false); }
        }

        /// <remarks/>
        public event ConfirmAppointmentCompletedEventHandler ConfirmAppointmentCompleted {
            add { ChangeHandler(ref be, value, true); }
            remove { ChangeHandler(ref be, value, false); }
        }

        /// <remarks/>
        public event CancelAppointmentCompletedEventHandler CancelAppointmentCompleted {
            add { ChangeHandler(ref bg, value, true); }
            remove { ChangeHandler(ref bg, value, false); }
        }

        /// <remarks/>
        public event ActiveAppointmentCompletedEventHandler ActiveAppointmentCompleted {
            add { ChangeHandler(ref bh, value, true); }
            remove { ChangeHandler(ref bh, value, false); }
        }

        /// <remarks/>
        public event GetTechnicianInfosCompletedEventHandler GetTechnicianInfosCompleted {
            add { ChangeHandler(ref bi, value, true); }
            remove { ChangeHandler(ref bi, value, false); }
        }

        /// <remarks/>
        public event GetJcPlanListCompletedEventHandler GetJcPlanListCompleted {
            add { ChangeHandler(ref bj, value, true); }
            remove { ChangeHandler(ref bj, value, false); }
        }

        /// <remarks/>
        public event OLScoreUpdateStockCompletedEventHandler OLScoreUpdateStockCompleted {
            add { ChangeHandler(ref bk, value, true); }
            remove { ChangeHandler(ref bk, value, false); }
        }

        /// <remarks/>
        public event OLScoreItembarcodeCompletedEventHandler OLScoreItembarcodeCompleted {
            add { ChangeHandler(ref bl, value, true); }
            remove { ChangeHandler(ref bl, value, false); }
        }

        /// <remarks/>
        public event CheckItemInfoCompletedEventHandler CheckItemInfoCompleted {
            add { ChangeHandler(ref bm, value, true); }
            remove { ChangeHandler(ref bm, value, false); }
        }

        /// <remarks/>
        public event UpdateWorderStateCompletedEventHandler UpdateWorderStateCompleted {
            add { ChangeHandler(ref bn, value, true); }
            remove { ChangeHandler(ref bn, value, false); }
        }

        /// <remarks/>
        public event checkWOrderNewStateCompletedEventHandler checkWOrderNewStateCompleted {
            add { ChangeHandler(ref bo, value, true); }
            remove { ChangeHandler(ref bo, value, false); }
        }

        /// <remarks/>
        public event checkCHOrderNewStateCompletedEventHandler checkCHOrderNewStateCompleted {
            add { ChangeHandler(ref bp, value, true); }
            remove { ChangeHandler(ref bp, value, false); }
        }

        /// <remarks/>
        public event checkOrderRetStatusCompletedEventHandler checkOrderRetStatusCompleted {
            add { ChangeHandler(ref bq, value, true); }
            remove { ChangeHandler(ref bq, value, false); }
        }
        
        /// <remarks/>
        public event getFlowNoCompletedEventHandler getFlowNoCompleted {
            add { ChangeHandler(ref br, value, true); }
            remove { ChangeHandler(ref br, value, false); }
        }
        
        /// <remarks/>
        public event GetWOrderNewByWhereCompletedEventHandler GetWOrderNewByWhereCompleted {
            add { ChangeHandler(ref bs, value, true); }
            remove { ChangeHandler(ref bs, value, false); }
        }
        
        /// <remarks/>
        public event CheckNewWOrderNewCompletedEventHandler CheckNewWOrderNewCompleted {
            add { ChangeHandler(ref bt, value, true); }
            remove { ChangeHandler(ref bt, value, false); }
        }
        
        /// <remarks/>
        public event GetWOrderNewDetailCompletedEventHandler GetWOrderNewDetailCompleted {
            add { ChangeHandler(ref bu, value, true); }
            remove { ChangeHandler(ref bu, value, false); }
        }

        /// <remarks/>
        public event UpdateWOrderNewStateCompletedEventHandler UpdateWOrderNewStateCompleted {
            add { ChangeHandler(ref bv, value, true); }
            remove { ChangeHandler(ref bv, value, false); }
        }
        
        /// <remarks/>
        public event InsertGZFlowCompletedEventHandler InsertGZFlowCompleted {
            add { ChangeHandler(ref bw, value, true); }
            remove { ChangeHandler(ref bw, value, false); }
        }
        
        /// <remarks/>
        public event UpdateGZFlowCompletedEventHandler UpdateGZFlowCompleted {
            add { ChangeHandler(ref bx, value, true); }
            remove { ChangeHandler(ref bx, value, false); }
        }

        /// <remarks/>
        public event InsertGZCustomerCompletedEventHandler InsertGZCustomerCompleted {
            // This event uses bz, while the one above uses bx. Each event must keep a field no
            // other event uses, or subscribers would receive another call's completion notice.
            add { ChangeHandler(ref bz, value, true); }
            remove { ChangeHandler(ref bz, value, false); }
        }

        /// <remarks/>
        public event GetGZCustomerCompletedEventHandler GetGZCustomerCompleted {
            add { ChangeHandler(ref ca, value, true); }
            remove { ChangeHandler(ref ca, value, false); }
        }

        /// <remarks/>
        public event GetGZCustomerNoCompletedEventHandler GetGZCustomerNoCompleted {
            add { ChangeHandler(ref cb, value, true); }
            remove { ChangeHandler(ref cb, value, false); }
        }

        /// <remarks/>
        public event GetGZCustomerFlowCompletedEventHandler GetGZCustomerFlowCompleted {
            add { ChangeHandler(ref cc, value, true); }
            remove { ChangeHandler(ref cc, value, false); }
        }

        /// <remarks/>
        public event GetGZHCustomerCompletedEventHandler GetGZHCustomerCompleted {
            add { ChangeHandler(ref cd, value, true); }
            remove { ChangeHandler(ref cd, value, false); }
        }
        
        /// <remarks/>
        public event GetGZVipAllAmtCompletedEventHandler GetGZVipAllAmtCompleted {
            add { ChangeHandler(ref ce, value, true); }
            remove { ChangeHandler(ref ce, value, false); }
        }

        /// <remarks/>
        public event IsCloseStoreCompletedEventHandler IsCloseStoreCompleted {
            add { ChangeHandler(ref cf, value, true); }
            remove { ChangeHandler(ref cf, value, false); }
        }
    }
}
