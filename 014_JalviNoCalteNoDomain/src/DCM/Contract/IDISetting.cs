namespace JalviNo.CalteNo.Domain.DCM.Contract
{

    /// <summary> <para>描述: 门店退货业务涉及到的系统参数获取</para>
    /// </summary>
    public interface IDISetting
    {
        /// <summary>
        /// Use area approval and headquarters approval for transfers.
        /// </summary>
        bool TransApprArea();

        bool TransApprHQ();

        /// <summary>
        /// 允许发货部生成收货部单据
        /// </summary>
        /// <returns></returns>
        bool TransInBySheet();

        /// <summary>
        /// Stock age bound applied on inbound.
        /// </summary>
        int StockageBoundIn();

        /// <summary>
        /// 是否允许更改出库价格
        /// </summary>
        /// <returns></returns>
        bool TransInBySend();
        /// <summary>
        /// Whether the price may be changed when a transfer comes in by send.
        /// </summary>
        bool TransInBySendPrice();

        /// <summary>
        /// Whether transfer sheets need approval.
        /// </summary>
        bool TransSheetApp();

        /// <summary>
        /// Whether transfer-in records a difference.
        /// </summary>
        bool TransInProduceDifference();


        /// <summary>
        /// Whether distribution-in sheets record differences.
        /// </summary>
        bool DiDifference();

        /// <summary> <para>描述: 主档启用开门日期与禁用日期控制</para>
        /// </summary>
        /// <returns></returns>
        bool NeedGoodOpenBranch();

        /// <summary> <para>描述: 获取门店退货设置：0，店店对销；1，仓对销</para>
        /// </summary>
        /// <returns></returns>
        int DcmBranchModel();

        /// <summary>
        /// Whether allocation passes through the join head.
        /// </summary>
        bool JoinHeadAllocation();

        //集配店出的发货单，明细档案可以选择连锁店档案
        bool DIBranchSelJMD();
    }
}
