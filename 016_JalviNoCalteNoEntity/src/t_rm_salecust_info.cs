using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_salecust_info	
    ///
    /// </summary>
    public class t_rm_salecust_info : BaseEntity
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
        /// 分类1
        /// </summary>
        public string cust_other1 { get; set; }
        /// <summary>
        /// 类型2
        /// </summary>
        public string cust_other2 { get; set; }
        /// <summary>
        /// 类型3
        /// </summary>
        public string cust_other3 { get; set; }
        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 销售数量
        /// </summary>
        public decimal? sale_qty { get; set; }
        /// <summary>
        /// 销售单价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 销售方式
        /// </summary>
        public string sale_way { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// 付款标志(0-）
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
        /// 付款时间
        /// </summary>
        public DateTime? pay_date { get; set; }
        /// <summary>
        /// 法人上传标志
        /// </summary>
        public string com_flag { get; set; }
    }
}
