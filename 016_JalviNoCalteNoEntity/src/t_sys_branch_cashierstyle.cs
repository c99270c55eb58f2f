namespace JalviNo.CalteNo.Entity
{
    using System;

 
    using System.ComponentModel.DataAnnotations.Schema;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// t_sys_branch_cashierstyle实体类
    /// </summary>
    public class t_sys_branch_cashierstyle : BaseEntity
    {

        #region Modle

        /// <summary>
        /// 店铺编号
        /// </summary>		
        [Key]
        public string branch_no { get; set; }

        /// <summary>
        /// 收银台外观编号
        /// </summary>		
        public BranchStyle style_no { get; set; }

        /// <summary>
        /// 操作人员
        /// </summary>		
        public string oper_id { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>		
        public DateTime oper_date { get; set; }

        #endregion Modle
    }
}
