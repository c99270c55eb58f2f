namespace JalviNo.CalteNo.Domain
{
    /// <summary>
    /// 机构经营方式 (t_bd_branch_info.trade_type, compared as its number)
    /// </summary>
    public enum TradeType
    {
        /// <summary>
        /// 自营
        /// </summary>
        自营 = 0,
        /// <summary>
        /// 加盟
        /// </summary>
        加盟 = 1,
        /// <summary>
        /// 代理
        /// </summary>
        代理 = 2
    }
}
