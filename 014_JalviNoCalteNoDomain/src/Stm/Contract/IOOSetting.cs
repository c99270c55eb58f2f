namespace JalviNo.CalteNo.Domain.Stm.Contract
{
    /// <summary> <para>描述: 其它入库过程中需要用到的系统参数</para>
    /// </summary>
    public interface IOOSetting
    {
        /// <summary> <para>描述: 是否允许子商品绑定主商品</para>
        /// </summary>
        /// <returns></returns>
        bool OOAllowBindGood();
    }
}
