/*
 * Holds one gift certificate's status row; the dates are nullable, so an unset date stays null
 * instead of DateTime.MinValue, and every other column is text.
 */
using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_giftcert_status: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_giftcert_status
    {
        public DateTime? begin_date { get; set; }
        public DateTime? end_date { get; set; }
        public string gift_status { get; set; }
        public string giftcert_no { get; set; }
        public string memo { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
    }
}
