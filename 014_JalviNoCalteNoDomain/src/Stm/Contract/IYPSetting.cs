namespace JalviNo.CalteNo.Domain.Stm.Contract
{

    /// <summary> <para>描述: 盘点业务中涉及到的系统参数</para>
    /// </summary>
    public interface IYPSetting
    {
        /// <summary> <para>描述: 盘点单据商品是否允许重复</para>
        /// </summary>
        /// <returns></returns>
        bool RepeatItemAllowed();
    }
}
