namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_discount	
    ///
    /// </summary>
    public class t_rm_vip_discount : BaseEntity
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string vip_type { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        public decimal acc_num { get; set; }
        /// <summary>
        /// 赠送折扣
        /// </summary>
        public decimal? acc_disc { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
