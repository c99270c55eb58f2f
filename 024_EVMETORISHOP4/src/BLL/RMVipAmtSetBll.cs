namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员金额设置: the page only creates it.
    /// </summary>
    public class RMVipAmtSetBll
    {
    }
}
