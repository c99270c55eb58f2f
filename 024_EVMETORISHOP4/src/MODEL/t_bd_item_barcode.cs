namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品附加条码 (t_bd_item_barcode): the entity's columns.</summary>
    public class t_bd_item_barcode : JalviNo.CalteNo.Entity.t_bd_item_barcode
    {
    }
}
