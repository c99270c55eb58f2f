using System;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 商品档案升级操作流水表（附属表）
    /// </summary>
    public class t_bd_item_update_flow : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_no { get; set; }

        /// <summary>
        /// 老商品编码
        /// </summary>
        public string old_itemno { get; set; }

        /// <summary>
        /// 新商品编码
        /// </summary>
        public string new_itemno { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 操作员工号
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 未用
        /// </summary>
        public string flag { get; set; }

        /// <summary>
        /// 操作类型  0-老商品合并到合并后新商品  1-合并后新商品还原到老商品
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 门店号
        /// </summary>
        public string com_flag { get; set; }
    }
}
