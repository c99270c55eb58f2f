namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品变更记录 (t_bd_item_update_flow): the entity's columns.</summary>
    public class t_bd_item_update_flow : JalviNo.CalteNo.Entity.t_bd_item_update_flow
    {
    }
}
