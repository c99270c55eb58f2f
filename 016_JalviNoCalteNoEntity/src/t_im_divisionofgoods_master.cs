using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 分割拼箱关系档案主表
    /// </summary>
    public class t_im_divisionofgoods_master : BaseEntity
    {

        /// <summary>
        /// 条码号
        /// </summary>
        public string barcode_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 状态0待生成 1已生成
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime? oper_date { get; set; }
    }
}
