using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_sale_flowno	
    ///
    /// </summary>
    public class t_rm_sale_flowno : BaseEntity
    {
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public string oper_date { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public Int32? flow_no { get; set; }
    }
}
