namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 数据权限类型
    /// </summary>
    public enum DataRightType
    {
        /// <summary>
        /// 类别
        /// </summary>
        Category,
        /// <summary>
        /// 品牌
        /// </summary>
        Brand,
        /// <summary>
        /// 所有
        /// </summary>
        All,
        /// <summary>
        /// 交易类型
        /// </summary>
        JCType,
        /// <summary>
        /// 交易数据 (t_sys_oper_data_grant.data_type other than "0")
        /// </summary>
        JCData
    }
}
