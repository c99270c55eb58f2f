namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>有赞商品 (t_bd_item_info_yz): the entity's columns and the item's unit.</summary>
    public class t_bd_item_info_yz : JalviNo.CalteNo.Entity.t_bd_item_info_yz
    {
        public string unit_no { get; set; }
    }
}
