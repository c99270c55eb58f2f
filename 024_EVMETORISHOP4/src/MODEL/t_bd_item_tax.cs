using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>商品税收分类编码 (t_bd_item_tax): the tax category code an item is invoiced under.</summary>
    public class t_bd_item_tax
    {
        public string item_no { get; set; }

        public string tax_no { get; set; }

        public DateTime? oper_date { get; set; }
    }
}
