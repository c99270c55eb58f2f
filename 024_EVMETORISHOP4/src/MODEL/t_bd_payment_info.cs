namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>付款方式 (t_bd_payment_info): the entity's columns and the POS flags the payment page sets.</summary>
    public class t_bd_payment_info : JalviNo.CalteNo.Entity.t_bd_payment_info
    {
        /// <summary>1: the POS opens the cash drawer for this payment.</summary>
        public string open_drawer_flag { get; set; }

        /// <summary>1: a virtual payment (not counted as cash in hand).</summary>
        public string virtual_flag { get; set; }
    }
}
