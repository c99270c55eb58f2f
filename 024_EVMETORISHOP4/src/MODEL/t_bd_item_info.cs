namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品档案 (t_bd_item_info): the entity's columns.</summary>
    public class t_bd_item_info : JalviNo.CalteNo.Entity.t_bd_item_info
    {
    }
}
