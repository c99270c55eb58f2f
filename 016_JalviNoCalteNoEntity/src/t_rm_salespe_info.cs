using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_salespe_info	
    ///
    /// </summary>
    public class t_rm_salespe_info : BaseEntity
    {
        /// <summary>
        /// 编码
        /// </summary>
        public decimal flow_id { get; set; }
        /// <summary>
        /// 单号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public string pay_way { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string cust_name { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string cust_man { get; set; }
        /// <summary>
        /// 客户地址
        /// </summary>
        public string cust_addr { get; set; }
        /// <summary>
        /// 客户电话
        /// </summary>
        public string cust_tel { get; set; }
        /// <summary>
        /// 类型1
        /// </summary>
        public string cust_other1 { get; set; }
        /// <summary>
        /// 类型2
        /// </summary>
        public string cust_other2 { get; set; }
        /// <summary>
        /// 操作编号
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 销售金额
        /// </summary>
        public decimal? sale_amt { get; set; }
        /// <summary>
        /// 付款标志
        /// </summary>
        public string pay_flag { get; set; }
        /// <summary>
        /// 付款单号
        /// </summary>
        public string pay_no { get; set; }
        /// <summary>
        /// 付款金额
        /// </summary>
        public decimal? pay_amt { get; set; }
        /// <summary>
        /// 付款人
        /// </summary>
        public string pay_oper { get; set; }
        /// <summary>
        /// 付款日期
        /// </summary>
        public DateTime? pay_date { get; set; }
        /// <summary>
        /// 标志
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string temp_cust_no { get; set; }
    }
}
