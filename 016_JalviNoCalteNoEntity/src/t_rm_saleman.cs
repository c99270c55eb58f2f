namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_saleman	
    ///
    /// </summary>
    public class t_rm_saleman : BaseEntity
    {
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 营业员代码
        /// </summary>
        public string sale_id { get; set; }
        /// <summary>
        /// 营业员姓名
        /// </summary>
        public string sale_name { get; set; }
        /// <summary>
        /// 是否有效
        /// </summary>
        public string sale_status { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 退货分成比例
        /// </summary>
        public decimal? return_rate { get; set; }
        /// <summary>
        /// 区分导购员、质检员、理疗员、座谈助理
        /// </summary>
        public string sale_duty { get; set; }
        /// <summary>
        /// 导购员的个人销售占比
        /// </summary>
        public decimal? sale_duty_rate { get; set; }
    }
}
