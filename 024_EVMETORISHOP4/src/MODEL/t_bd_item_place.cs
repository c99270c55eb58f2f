namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品货位 (t_bd_item_place): the entity's columns.</summary>
    public class t_bd_item_place : JalviNo.CalteNo.Entity.t_bd_item_place
    {
    }
}
