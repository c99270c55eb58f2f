/*
 * Carries the values of one save request between pages as a flat serializable bag: the member row
 * in model, two t_rm_vip_specsav rows, the payment type, trade and flow numbers, and the amounts
 * and counts.
 */
using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// VipRechargeSaveRequest: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class VipRechargeSaveRequest
    {
        public decimal addAmt { get; set; }
        public string errMsg { get; set; }
        public decimal favAmt { get; set; }
        public string flow_no { get; set; }
        public t_rm_vip_info model { get; set; }
        public string payType { get; set; }
        public decimal sendAmt { get; set; }
        public decimal sendAmtSpec { get; set; }
        /// <summary>
        /// SendCertAmt, sendCnt and sendCntSpec are text, unlike the decimal and int amounts beside
        /// them, so arithmetic on them needs a conversion first.
        /// </summary>
        public string SendCertAmt { get; set; }
        public int sendCertBagCnt { get; set; }
        public string sendCertBagId { get; set; }
        public int sendCertBagQty { get; set; }
        public int sendCertCnt { get; set; }
        public string sendCertCode { get; set; }
        public int sendCertQty { get; set; }
        public string sendCnt { get; set; }
        public string sendCntSpec { get; set; }
        public t_rm_vip_specsav specsav { get; set; }
        public t_rm_vip_specsav specsavsend { get; set; }
        public string tradeNo { get; set; }
    }
}
