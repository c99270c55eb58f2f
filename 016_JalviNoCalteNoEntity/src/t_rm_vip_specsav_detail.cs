namespace JalviNo.CalteNo.Entity
{
     /// <summary>
    /// t_rm_vip_specsav_detail实体类
    /// </summary>
    public class t_rm_vip_specsav_detail : BaseEntity
    {
        /// <summary>
        /// Detail of a special stored-value plan, linked to its header by plan_no.
        /// </summary>
        public t_rm_vip_specsav_detail() { }

        #region Model
        /// <summary>
        /// 方案编号
        /// </summary>		
        public string plan_no { get; set; }

        /// <summary>
        /// 检查标志（0-实收服务，1-优惠服务）
        /// </summary>		
        public string check_flag { get; set; }

        /// <summary>
        /// 需要检查的货品特征分类
        /// </summary>		
        public string check_item_no { get; set; }

        /// <summary>
        /// 折算比率
        /// </summary>		
        public decimal pay_rate { get; set; }

        #endregion Model

    }
}
