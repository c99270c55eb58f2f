namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>机构区域 (t_bd_branch_area): the entity's columns.</summary>
    public class t_bd_branch_area : JalviNo.CalteNo.Entity.t_bd_branch_area
    {
    }
}
