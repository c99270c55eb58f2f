using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_stored_item实体类
    /// </summary>
    public class t_rm_vip_stored_item : BaseEntity
    {

        #region Model
        /// <summary>
        /// Stored-value sheet item; flow_id is an identity key.
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 单据编号
        /// </summary>		
        public string sheet_no { get; set; }

        /// <summary>
        /// 方案编号
        /// </summary>		
        public string server_no { get; set; }

        /// <summary>
        /// 货品编号
        /// </summary>		
        public string item_no { get; set; }

        /// <summary>
        /// 充值数量
        /// </summary>		
        public decimal real_qty { get; set; }

        /// <summary>
        /// 售价（单据价格）
        /// </summary>		
        public decimal valid_price { get; set; }

        /// <summary>
        /// 营业金额
        /// </summary>		
        public decimal sub_amt { get; set; }

        /// <summary>
        /// 条形码
        /// </summary>		
        public string item_barcode { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>		
        public DateTime produce_date { get; set; }

        /// <summary>
        /// 有效截至日期
        /// </summary>		
        public DateTime valid_date { get; set; }

        /// <summary>
        /// 业绩归属
        /// </summary>		
        public string sale_id { get; set; }

        #endregion Model

    }
}
