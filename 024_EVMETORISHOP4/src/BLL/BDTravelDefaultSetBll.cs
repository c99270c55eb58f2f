namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>旅行社默认设置: the member settings page (m_eShopVipSet) makes one and calls none of its members.</summary>
    public class BDTravelDefaultSetBll
    {
    }
}
