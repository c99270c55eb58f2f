namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>门店商品价格 (t_pc_branch_price): the entity's columns.</summary>
    public class t_pc_branch_price : JalviNo.CalteNo.Entity.t_pc_branch_price
    {
    }
}
