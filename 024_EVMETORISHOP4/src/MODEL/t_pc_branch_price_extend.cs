namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>门店商品价格限制 (t_pc_branch_price_extend): the entity's columns.</summary>
    public class t_pc_branch_price_extend : JalviNo.CalteNo.Entity.t_pc_branch_price_extend
    {
    }
}
