namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_bd_service_group的实体类
    /// </summary>
    public class t_bd_service_group : BaseEntity
    {
        /// <summary>
        /// 服务项目分组编码（主键）
        /// </summary>
        public string group_id { get; set; }

        /// <summary>
        /// 服务项目分组名称
        /// </summary>
        public string group_name { get; set; }
    }
}
