/*
 * Declares argument-free system parameter getters for MD sheets. Every member also appears with
 * the same name and signature on IDOSetting.
 */
namespace JalviNo.CalteNo.Domain.DCM.Contract
{
    /// <summary> <para>描述: 统配退货业务涉及到的系统参数获取</para>
    /// </summary>
    public interface IMDSetting
    {
        bool TransApprArea();

        bool TransApprHQ();

        bool CurStockDisplay();

        bool TargetStockDisplay();

        bool InOnlyOne();

        bool DcmInOut();

        string DcmFastIn();

        int StockageBoundOut();

        bool DOSheetISList();
        bool DoSheetVipprice();

        string PromptZero();

        string PromptZeroOnlyHQ();

        bool ItemBatch();
        bool NoPriceWarning();
    }
}
