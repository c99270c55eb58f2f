using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 自采地头档案主表
    /// </summary>
    public class t_bd_selfpurchase_master : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public string sp_no { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string sp_memo { get; set; }

        /// <summary>
        /// 供应商号
        /// </summary>
        public string supcust_no { get; set; }

        /// <summary>
        /// 0待审核 1已审核 2已完成
        /// </summary>
        public string approve_flag { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 操作员工号
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 审核人
        /// </summary>
        public string confirm_id { get; set; }

        /// <summary>
        /// 审核日期
        /// </summary>
        public DateTime? confirm_date { get; set; }
    }
}
