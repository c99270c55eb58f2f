namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>有赞商品类目 (t_bd_item_cls_yz): the entity's columns.</summary>
    public class t_bd_item_cls_yz : JalviNo.CalteNo.Entity.t_bd_item_cls_yz
    {
    }
}
