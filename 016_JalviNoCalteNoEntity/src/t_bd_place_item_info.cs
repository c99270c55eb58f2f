using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 商品店间关系表
    /// </summary>
    public class t_bd_place_item_info : BaseEntity
    {
        /// <summary>
        /// 卖场编码
        /// </summary>
        public string place_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }
    }
}
