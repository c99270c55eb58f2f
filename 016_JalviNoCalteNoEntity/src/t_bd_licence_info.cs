using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 商品批文登记表
    /// </summary>
    public class t_bd_licence_info : BaseEntity
    {
        /// <summary>
        /// 单流水
        /// </summary>
        public decimal flow_id { get; set; }

        /// <summary>
        /// 单据号码
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_barcode { get; set; }

        /// <summary>
        /// 批文号
        /// </summary>
        public string licence { get; set; }
    }
}
