/*
 * Declares argument-free system parameter getters for PO sheets, returning bool, int or string.
 * Every getter of IYXSetting appears here with the same signature, and this interface adds five
 * more.
 */
namespace JalviNo.CalteNo.Domain.Pur.Contract
{

    public interface IPOSetting
    {


        #region 订单参数

        int POValidDay();

        int PayValidDay();

        bool UseMainSupply();

        bool PromptInPriceLargerCost();

        bool PromptInPriceLargerInfoIn();

        bool PromptReturnPriceLowerCost();

        bool MustOrder();

        /// <summary>
        /// PIByPOQty is one of the five getters that IYXSetting lacks.
        /// </summary>
        bool PIByPOQty();

        bool ReturnBySheet();

        bool PromptPayAfterApprove();

        bool AutoCalcPrice();

        bool PiZero();

        bool PiUpdateInPrice();

        bool PiUpdateSupply();

        bool InOnlyOne();

        bool PiQtyLimitByOrder();

        bool ReturnBySheetOnlyOne();

        bool BranchInOutByCenter();

        /// <summary>
        /// Returns a string rather than a bool or a count.
        /// </summary>
        string PosPrintLeftPad();

        string PromptZero();

        string PromptZeroOnlyHQ();

        bool ItemBatch();

        bool OverNotIn();

        bool PurTaxInput();

        bool NoallowInp();

        bool NoallowCost();

        //连锁采购单自动上下传
        bool IsOpenAutoProcess();

        //POS上传需要的类别
        string PosPluFreshNo();

        /// <summary>
        /// Returns a string and has no counterpart on IYXSetting; neither do PromptPODuplicate,
        /// PurchaseSalesCountByBranch and PurchaseImportPrice below.
        /// </summary>
        string u8();
        // 检查本地是否保存相同供应商的采购单，并且未审核单据
        string PromptPODuplicate();

        // 按门店统购统销 采购单只显示门店归属差异供应商的商品
        bool PurchaseSalesCountByBranch();

        /// <summary> <para>描述: 进价、零售价十元二计算方式转换</para>
        /// </summary>
        /// <returns></returns>
        bool PurchaseImportPrice();

        #endregion
    }
}
