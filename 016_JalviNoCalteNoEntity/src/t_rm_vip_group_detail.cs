namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// VIP分组明细表
    /// </summary>
    public class t_rm_vip_group_detail : BaseEntity
    {
        #region Model
        /// <summary>
        /// One row per card in a group, joined on vipgroup_no.
        /// </summary>
        public t_rm_vip_group_detail() { }

        /// <summary>
        /// 分组编号
        /// </summary>		
        public string vipgroup_no { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>		
	    public string card_id { get; set; }

        #endregion Model

    }
}
