namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_salecust_info_temp	
    ///
    /// </summary>
    public class t_rm_salecust_info_temp : BaseEntity
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        public string temp_cust_no { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string cust_name { get; set; }
        /// <summary>
        /// 联系人
        /// </summary>
        public string cust_man { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string cust_addr { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string cust_tel { get; set; }
        /// <summary>
        /// 类别1
        /// </summary>
        public string cust_other1 { get; set; }
        /// <summary>
        /// 类别2
        /// </summary>
        public string cust_other2 { get; set; }
        /// <summary>
        /// 类别3
        /// </summary>
        public string cust_other3 { get; set; }
    }
}
