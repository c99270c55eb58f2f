namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_saleman_detail	
    ///
    /// </summary>
    public class t_rm_saleman_detail : BaseEntity
    {
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// BNIS商场营业员代码
        /// </summary>
        public string nibs_id { get; set; }
        /// <summary>
        /// 营业员代码
        /// </summary>
        public string sale_id { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
