namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>微店商品类别 (t_bd_item_cls_weixin): the entity's columns.</summary>
    public class t_bd_item_cls_weixin : JalviNo.CalteNo.Entity.t_bd_item_cls_weixin
    {
    }
}
