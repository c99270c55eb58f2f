namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_bd_service_branch的实体类
    /// </summary>
    public class t_bd_service_branch : BaseEntity
    {
        /// <summary>
        /// 服务项目编码
        /// </summary>
        public string service_id { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }
    }
}
