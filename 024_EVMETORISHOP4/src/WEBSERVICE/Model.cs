namespace EVMETOR.ISHOP4.WEBSERVICE.Model
{
    /// <summary>
    /// 客户送货单 (t_rm_salecust_send): the POS posts it as JSON; its columns are not named
    /// anywhere in the repo.
    /// </summary>
    public class t_rm_salecust_send
    {
    }

    /// <summary>
    /// 会员资料 as the POS web service carries it: the entity of the same table.
    /// </summary>
    public class t_rm_vip_info : JalviNo.CalteNo.Entity.t_rm_vip_info
    {
    }
}
