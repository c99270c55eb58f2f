/*
 * Flow row of plan sharing for an item and supcust_no: share type and value, recpay_flag, portion
 * price, item quantity, branch, oper_date, flow number and id, and voucher number. Only oper_date
 * is nullable.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
    public class t_rm_plan_shareflow : BaseEntity
    {
        public decimal com_no { get; set; }
        public string plan_no { get; set; }
        public string item_no { get; set; }
        public string supcust_no { get; set; }
        public string share_type { get; set; }
        public decimal share_value { get; set; }
        public string recpay_flag { get; set; }
        public decimal portion_price { get; set; }
        public decimal item_qty { get; set; }
        public string branch_no { get; set; }
        public DateTime? oper_date { get; set; }
        public string flow_no { get; set; }
        public decimal flow_id { get; set; }
        public string voucher_no { get; set; }

    }
}
