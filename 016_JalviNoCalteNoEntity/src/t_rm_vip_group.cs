using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// VIP分组表
    /// </summary>
    public class t_rm_vip_group : BaseEntity
    {
        #region Model
        /// <summary>
        /// Member group header; members are listed in t_rm_vip_group_detail.
        /// </summary>
        public t_rm_vip_group() { }

        /// <summary>
        /// 分组编号
        /// </summary>		
        public string vipgroup_no { get; set; }

        /// <summary>
        /// 分组名称
        /// </summary>		
        public string vipgroup_name { get; set; }

        /// <summary>
        /// 分组描述
        /// </summary>		
        public string vipgroup_desc { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>		
        public string oper_id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>		
        public DateTime oper_date { get; set; }

        #endregion Model

    }
}
