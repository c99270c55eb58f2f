namespace JalviNo.CalteNo.Domain.Wsm.Contract
{
    /// <summary>
    /// Checks VIP cards for area validation.
    /// </summary>
    public interface IVipAreaValidator
    {
        /// <summary>
        /// 检查VIP是否存在
        /// </summary>
        /// <param name="vip_card_id"></param>
        /// <returns></returns>
        bool IsExisits(string vip_card_id);
    }
}
