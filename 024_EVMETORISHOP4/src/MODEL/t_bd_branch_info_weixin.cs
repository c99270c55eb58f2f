namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>微店门店 (t_bd_branch_info_weixin): the entity's columns.</summary>
    public class t_bd_branch_info_weixin : JalviNo.CalteNo.Entity.t_bd_branch_info_weixin
    {
    }
}
