namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_accessories_identity	
    ///
    /// </summary>
    public class t_rm_vip_accessories_identity : BaseEntity
    {
        /// <summary>
        /// vip卡号
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 新商品(CUSTOMER-MARK-1传新品附属)
        /// </summary>
        public string novelty { get; set; }
        /// <summary>
        /// 感兴趣的服务(CUSTOMER-MARK-2)
        /// </summary>
        public string service { get; set; }
        /// <summary>
        /// 特色 (CUSTOMER-MARK-3)
        /// </summary>
        public string is_speciality { get; set; }
        /// <summary>
        /// 附属标识1(CUSTOMER-MARK-1传库存附属)
        /// </summary>
        public string accessories_identity_1 { get; set; }
        /// <summary>
        /// 附属标识2
        /// </summary>
        public string accessories_identity_2 { get; set; }
        /// <summary>
        /// 附属标识3
        /// </summary>
        public string accessories_identity_3 { get; set; }
        /// <summary>
        /// 附属标识4
        /// </summary>
        public string accessories_identity_4 { get; set; }
        /// <summary>
        /// 附属标识5
        /// </summary>
        public string accessories_identity_5 { get; set; }
    }
}
