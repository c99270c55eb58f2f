namespace JalviNo.CalteNo.Domain.DCM.Contract
{

    /// <summary> <para>描述: 供应商退货业务涉及到的系统参数获取</para>
    /// </summary>
    public interface IAPSetting
    {

        /// <summary> <para>描述: 是否使用区域审核操作</para>
        /// </summary>
        /// <returns></returns>
        bool TransApprArea();

        /// <summary> <para>描述: 是否使用总部审核操作</para>
        /// </summary>
        /// <returns></returns>
        bool TransApprHQ();

        /// <summary> <para>描述: 自门店互转联营报溢、联营入库不允许修改</para>
        /// </summary>
        /// <returns></returns>
        bool TransferInChainStores();

        /// <summary> <para>描述: 正向配货按区域，锁定项</para>
        /// </summary>
        /// <returns></returns>
        bool OnlyShowAreaBranch();
        /// <summary>
        /// Same as OnlyShowAreaBranch, with headquarters excepted.
        /// </summary>
        bool OnlyShowAreaBranchExceptionZB();
        /// <summary>
        /// Returns the distribution branch mode as a string code.
        /// </summary>
        string DcmBranchMode();
    }
}
