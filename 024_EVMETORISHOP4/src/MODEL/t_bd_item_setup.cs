/*
 * Holds the starting values for a new item as one flat object: codes and flags as strings, prices,
 * taxes and rate as decimals, and po_cycle as an int. Unlike most classes beside it, it has
 * neither a base entity class nor [Serializable].
 */
namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>新商品默认值 (t_bd_item_setup): the values a new item starts with, kept as the row of item_no "default".</summary>
    public class t_bd_item_setup
    {
        public string item_no { get; set; }

        public string item_subno { get; set; }

        public string item_name { get; set; }

        public string item_subname { get; set; }

        public string item_clsno { get; set; }

        public string item_brand { get; set; }

        public string item_brandname { get; set; }

        public string combine_sta { get; set; }

        public string item_rem { get; set; }

        public string unit_no { get; set; }

        public string item_size { get; set; }

        public string main_supcust { get; set; }

        public string item_stock { get; set; }

        public string branch_price { get; set; }

        public string change_price { get; set; }

        public string promote_flag { get; set; }

        public string vip_acc_flag { get; set; }

        public string en_dis { get; set; }

        public string status { get; set; }

        public string en_gift { get; set; }

        public string dpfm_type { get; set; }

        /// <summary>
        /// The price, tax and rate fields are plain decimals, so an unset one reads 0 and cannot be
        /// told apart from a real zero.
        /// </summary>
        public decimal price { get; set; }

        public decimal sale_price { get; set; }

        public decimal base_price { get; set; }

        public decimal vip_price { get; set; }

        public decimal sale_min_price { get; set; }

        public decimal trans_price { get; set; }

        public decimal purchase_tax { get; set; }

        public decimal sale_tax { get; set; }

        public decimal return_rate { get; set; }

        /// <summary>
        /// po_cycle likewise reads 0 when it was never set.
        /// </summary>
        public int po_cycle { get; set; }
    }
}
