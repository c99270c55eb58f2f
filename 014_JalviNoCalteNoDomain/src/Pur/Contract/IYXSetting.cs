/*
 * Declares argument-free system parameter getters for YX sheets. Each matches a getter with the
 * same name and signature on IPOSetting, which adds five more.
 */
namespace JalviNo.CalteNo.Domain.Pur.Contract
{

    
    public interface IYXSetting
    {
        /// <summary>
        /// POValidDay and PayValidDay return ints, not bools.
        /// </summary>
        int POValidDay();

        int PayValidDay();

        bool UseMainSupply();

        bool PromptInPriceLargerCost();

        bool PromptInPriceLargerInfoIn();

        bool PromptReturnPriceLowerCost();

        bool MustOrder();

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
        /// One of four string getters here, with PromptZero, PromptZeroOnlyHQ and PosPluFreshNo;
        /// the rest return bool or int.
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
    }
}
