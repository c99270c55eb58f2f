namespace JalviNo.CalteNo.Domain.Wsm.Contract
{

    /// <summary> <para>描述: 零售销售涉及到的系统参数获取</para>
    /// </summary>
    public interface ISSSetting
    {
        /// <summary> <para>描述: 获取系统有效日期</para>
        /// </summary>
        /// <returns></returns>
        int SSValidDay();

        /// <summary> <para>描述: 出库价低于成本价是否进行提示</para>
        /// </summary>
        /// <returns></returns>
        bool PromptPriceBelowCost();

        /// <summary>
        /// Ban variants of the below-cost prompt: blocking saving, and blocking approval.
        /// </summary>
        bool PromptPriceBelowCostBan();

        bool PromptPriceBelowCostBanApprove();

        /// <summary> <para>描述: 销售单是否允许生成出库单</para>
        /// </summary>
        /// <returns></returns>
        bool SOBySS();

        /// <summary>
        /// Outbound rate limit switch.
        /// </summary>
        bool SORateMore();

        /// <summary>
        /// Return inbound by sales outbound.
        /// </summary>
        bool RIBySO();

        /// <summary> <para>描述: 客户限销参数 已根据当天日期，应收减已收计算</para>
        /// </summary>
        /// <returns></returns>
        bool SODisplayPresale();

        /// <summary>
        /// Payment after approval, automatic price calculation and default buyer.
        /// </summary>
        bool PayAfterApprove();

        bool AutoCalcPrice();

        bool Buyerdefault();

        /// <summary>
        /// Syncs supplier and customer records with VIP records.
        /// </summary>
        bool SupcustAsyncVip();
        //是否使用微商城 微商城用会员
        bool Iswmusevip();

        /// <summary>
        /// Import from the online shop, for VIP customers or for regular customers.
        /// </summary>
        bool SOImportWXForVip();
        bool SOImportWXForCus();

        /// <summary>
        /// Prompts when credit is insufficient.
        /// </summary>
        bool PromitLessCredit();

        //是否允许生成微信单证据门店为零时单据
        string ChangeWeiXinSheet();

        /// <summary>
        /// Prompt text used when the previous stock is zero.
        /// </summary>
        string PromptPreStockZero();

    }
}
