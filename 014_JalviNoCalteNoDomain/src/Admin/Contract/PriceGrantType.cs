namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 价格权限类型
    /// </summary>
    public enum PriceGrantType
    {
        /// <summary>
        /// 所有权限
        /// </summary>
        ALL = 0,
        /// <summary>
        /// 进价权限
        /// </summary>
        InPrice = 1,
        /// <summary>
        /// 成本价权限
        /// </summary>
        CostPrice = 2,
        /// <summary>
        /// 零售价权限
        /// </summary>
        SalePrice = 3,
        /// <summary>
        /// 批发价权限
        /// </summary>
        WsPrice = 4,
        /// <summary>
        /// 会员价权限
        /// </summary>
        VipPrice = 5,
        /// <summary>
        /// 现场返券
        /// </summary>
        DcPrice = 6,
    }
}
