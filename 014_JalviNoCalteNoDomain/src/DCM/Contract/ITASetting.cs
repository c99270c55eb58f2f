namespace JalviNo.CalteNo.Domain.DCM.Contract
{

    /// <summary> <para>描述: 促销业务涉及到的系统参数获取</para>
    /// </summary>
    public interface ITASetting
    {
        /// <summary>
        /// Whether a sale-to-try sheet needs headquarters approval.
        /// </summary>
        bool SaleToTryApprHQ();
    }
}
