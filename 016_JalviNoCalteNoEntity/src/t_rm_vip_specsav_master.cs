namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_specsav_master实体类
    /// </summary>
    public class t_rm_vip_specsav_master : BaseEntity
    {
        /// <summary>
        /// Special stored-value plan header; details share plan_no.
        /// </summary>
        public t_rm_vip_specsav_master() { }

        #region Model
        /// <summary>
        /// 方案编号
        /// </summary>		
        public string plan_no { get; set; }

        /// <summary>
        /// 方案名称
        /// </summary>		
        public string plan_name { get; set; }

        /// <summary>
        /// 适用门店
        /// </summary>		
        public string branch_no { get; set; }
       
        #endregion Model

    }
}
