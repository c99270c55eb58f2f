namespace JalviNo.CalteNo.Domain
{
    /// <summary>
    /// 商品档案标志值 (t_bd_item_info / t_pc_branch_price), as the validators compare them.
    /// </summary>
    public static class IC
    {
        /// <summary>
        /// 捆绑商品 (combine_sta)
        /// </summary>
        public const string CombineItemStr_Yes = "1";
        /// <summary>
        /// 自动加工商品 (combine_sta)
        /// </summary>
        public const string CombineItemStr_AP = "P";
        /// <summary>
        /// 商品状态正常 (status)
        /// </summary>
        public const string ItemSatus_ok = "1";
        /// <summary>
        /// 管理库存 (item_stock)
        /// </summary>
        public const string ItemStockManage_CTRL = "1";
        /// <summary>
        /// 停购 (sale_flag)
        /// </summary>
        public const string ItemStaleFlag_stop = "3";
        /// <summary>
        /// 淘汰 (sale_flag)
        /// </summary>
        public const string ItemStaleFlag_outdated = "2";
    }
}
