using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 销售目标: t_da_sale_target. The pages name the columns with a capital first letter; start_date and end_date
    /// bound a target set for a named date range.
    /// </summary>
    [Serializable]
    public class t_da_sale_target : JalviNo.CalteNo.Entity.t_da_sale_target
    {
        public string Year_month { get { return year_month; } set { year_month = value; } }
        public string Code_id { get { return code_id; } set { code_id = value; } }
        public string Plan_type { get { return plan_type; } set { plan_type = value; } }
        public string Time_type { get { return time_type; } set { time_type = value; } }
        public string Code_name { get { return code_name; } set { code_name = value; } }
        public decimal Sale_amt { get { return sale_amt ?? 0; } set { sale_amt = value; } }
        public decimal Profit_amt { get { return profit_amt ?? 0; } set { profit_amt = value; } }
        public string Memo { get { return memo; } set { memo = value; } }
        public string start_date { get; set; }
        public string end_date { get; set; }
    }
}
