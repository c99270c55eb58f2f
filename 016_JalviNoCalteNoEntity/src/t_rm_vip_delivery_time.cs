namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_delivery_time	
    ///
    /// </summary>
    public class t_rm_vip_delivery_time : BaseEntity
    {
        /// <summary>
        /// 计划主档编码
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 计划id
        /// </summary>
        public int plan_id { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DeliveryTime delivery_time { get; set; }
    }
}
