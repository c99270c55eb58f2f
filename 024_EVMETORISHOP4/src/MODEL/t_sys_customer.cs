/*
 * Extends the shared company entity with string columns for contact, address, bank account, tax
 * and record numbers. All are text, so a value can be null as well as empty, and the two differ.
 */
using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 公司信息 t_sys_customer: the company's contact, bank and tax data, one row per store.
    /// </summary>
    [Serializable]
    public class t_sys_customer : JalviNo.CalteNo.Entity.t_sys_customer
    {
        public string branch_no { get; set; }
        public string man { get; set; }
        public string zip { get; set; }
        public string tel { get; set; }
        public string fax { get; set; }
        public string address { get; set; }
        public string email { get; set; }
        public string acct_no { get; set; }
        public string acct_back { get; set; }
        public string acct_name { get; set; }
        public string tax_no { get; set; }
        public string business_tax_no { get; set; }
        public string record_no { get; set; }
        public string record_remark { get; set; }
    }
}
