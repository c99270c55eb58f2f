namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_bd_service_item的实体类
    /// </summary>
    public class t_bd_service_item : BaseEntity
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 商品单位
        /// </summary>
        public string item_unit { get; set; }
    }
}
