/*
 * Declares system parameter getters for DO sheets. Each getter takes no arguments and returns a
 * bool, int, string or decimal setting.
 */
namespace JalviNo.CalteNo.Domain.DCM.Contract
{
    /// <summary> <para>描述: 正向配货退货业务涉及到的系统参数获取</para>
    /// </summary>
    public interface IDOSetting
    {
        /// <summary>
        /// TransApprArea and TransApprHQ are also declared with identical signatures on IAPSetting,
        /// IDISetting and IMDSetting.
        /// </summary>
        bool TransApprArea();

        bool TransApprHQ();

        bool CurStockDisplay();

        bool AutoRemoveStockOut();

        /// <summary>
        /// 禁配零库存商品
        /// </summary>
        /// <returns></returns>
        bool AutoRemoveStockOutZero();
        bool TargetStockDisplay();

        bool InOnlyOne();

        bool DcmInOut();

        bool TransOutBySend();

        bool TransOutBySheet();

        /// <summary>
        /// This getter returns a string rather than a bool, so the setting carries a value, not an
        /// on/off switch.
        /// </summary>
        string DcmFastIn();

        /// <summary>
        /// This getter returns an int bound; IDISetting declares the matching StockageBoundIn.
        /// </summary>
        int StockageBoundOut();

        bool DOSheetISList();
        bool DoSheetVipprice();

        /// <summary>
        /// PromptZero and PromptZeroOnlyHQ return strings. IMDSetting, IPOSetting and IYXSetting
        /// declare the same pair.
        /// </summary>
        string PromptZero();

        string PromptZeroOnlyHQ();

        /// <summary>
        /// 强制批次
        /// </summary>
        /// <returns></returns>
        bool ItemBatch();


        /// <summary>
        /// 退货出单允许多次对销，根据数据档案中 退货商品是否统配确定
        /// </summary>
        /// <returns></returns>
        bool DySheetOne();
        bool PISheetOne();

        bool NoPriceWarning();

        #region 门店采购/门店退货参数

        /// <summary>
        /// DoCheck and DoCheckOnly are two separate argument-free switches, and callers read each
        /// one on its own.
        /// </summary>
        bool DoCheck();
        bool DoCheckOnly();

        bool AutoCalcPrice();

        bool DoAlertDy();

        bool TransferInChainStores();

        bool AreaDcmInOut();

        #endregion

        //主档启用开门日期与禁用日期控制
        bool NeedGoodOpenBranch();

        //门店发货按仓对销时，门店门店必须保持一致
        int DcmBranchModel();

        bool ApSheetOnce();

        /// <summary>
        /// This getter returns a string; ISSSetting declares a getter with the same name and
        /// signature.
        /// </summary>
        string PromptPreStockZero();

        //发货单仅限集配店
        bool DOOnlyHead();

        //发货单价格低于成本提示
        bool PriceOutCostPriceWarn();

        //发货单价格低于成本次数
        decimal PriceOutCostPriceCount();

        //正向联营按区域门店模式
        bool OnlyShowAreaBranch();

        //检索例外门店设置
        bool OnlyShowAreaBranchException();

        /// <summary>
        /// This getter sits beside OnlyShowAreaBranch and OnlyShowAreaBranchException as a third
        /// separate switch, and none of the three takes a branch argument.
        /// </summary>
        bool OnlyShowAreaBranchExceptionZB();

        //提示配货价
        bool IsWarnDOPriceOnVourcher();

        //配货单单据经过集配店
        bool JoinHeadAllocation();

        //总部报单不走集配店
        bool BranchToZB();

        //是否使用参数中控制的配货方式
        bool DOUseDI();



        //是否允许二级配货，利用配货单
        bool SecondAllocate();
    }
}
