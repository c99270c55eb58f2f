/*
 * Declares system parameter getters for DY sheets, mostly argument-free bools and ints. Several
 * share their names with IYDSetting.
 */
namespace JalviNo.CalteNo.Domain.DCM.Contract
{

    /// <summary> <para>描述: 门店对驿业务涉及到的系统参数获取</para>
    /// </summary>
    public interface IDYSetting
    {
        bool CurStockDisplay();

        /// <summary> <para>描述: 主档启用开门日期与禁用日期控制</para>
        /// </summary>
        /// <returns></returns>
        bool NeedGoodOpenBranch();

        bool TargetStockDisplay();

        bool ChangeSheetPrice();

        /// <summary>
        /// Returns an int, unlike the bool switches around it.
        /// </summary>
        int QueryDayRange();

        bool OnlyShowAreaBranch();
        bool OnlyShowAreaBranchException();

        bool OnlyShowAreaBranchExceptionZB();

        bool DYqty();

        bool AllowBranchDeliveryHeaderSBuying();

        /// <summary>
        /// The only getter here that takes an argument. It returns decimal?, so a branch can yield
        /// null.
        /// </summary>
        decimal? BranchCreditAmt(string branch_no);


        bool DYOnlyHead();

        /// <summary>
        /// （配货让库单强制批次交给单据自动判断，这样好操作；门店对驿强制批次按当前门店参数控制）
        /// </summary>
        /// <returns></returns>
        int DySheetBoundIn();

        //门店发货按仓对销时，门店门店必须保持一致
        int DcmBranchModel();

        int DYValidDay();

        bool JoinHeadAllocation();
    }
}
