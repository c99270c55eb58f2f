namespace JalviNo.CalteNo.Domain.Fim.Contract
{
    /// <summary> <para>描述: 联营结算涉及到的系统参数获取</para>
    /// </summary>
    public interface ILYSetting
    {
        /// <summary> <para>描述: 联营结算单商品是否汇总</para>
        /// </summary>
        /// <returns><para>true 不汇总</para><para>false 汇总</para></returns>
        bool BillSummaryMode();
    }
}
