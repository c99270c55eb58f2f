using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_sys_branch_formatsupport实体类
    /// </summary>
    public class t_sys_branch_formatsupport : BaseEntity
    {

        #region Model
        #region Model
        /// <summary>
        /// 店铺编号
        /// </summary>		
        [Key]
        [Column(Order = 0)]
        public string branch_no { get; set; }

        /// <summary>
        /// 设置换行外观 Enum BranchFormatNo
        /// </summary>		
        [Key]
        [Column(Order = 1)]
        public BranchFormatNo format_no { get; set; }

        /// <summary>
        /// 操作人员
        /// </summary>		
        public string oper_id { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>		
        public DateTime oper_date { get; set; }
        #endregion Model
        #endregion Model

    }
}
