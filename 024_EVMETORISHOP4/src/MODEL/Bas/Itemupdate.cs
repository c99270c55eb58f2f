/*
 * Carries one bulk item change as plain data. Selection fields name the items, and each is_* flag
 * marks whether the value beside it is to be written. Pro-code conditions are kept apart in a
 * dictionary, filled through AddProCode and read through ProCodes. The class runs no checks, so
 * every rule on the values belongs to the code that reads it.
 */
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL.Bas
{
    /// <summary>
    /// 商品批量修改: which items (item_no list, item_clsno, item_brand, main_supcust, pro codes by AddProCode; branch_no
    /// "ALL", one branch or a comma list) and, for each is_* flag set, the new value of that attribute. Prices change
    /// by price_ValName = price_MulValName × price_discount.
    /// </summary>
    public class Itemupdate
    {
        /// <summary>
        /// Keyed by code name; created once and never replaced, so ProCodes always returns the same
        /// instance.
        /// </summary>
        private readonly Dictionary<string, string> _proCodes = new Dictionary<string, string>();

        /// <summary>A further condition: the item's pro code (pro_code1 .. pro_code9) has this value.</summary>
        public void AddProCode(string code, string value)
        {
            // A second call for the same code replaces the earlier value instead of adding a
            // second condition.
            _proCodes[code] = value;
        }

        /// <summary>The pro code conditions added.</summary>
        public IDictionary<string, string> ProCodes
        {
            // Returns the live dictionary, not a copy, so readers can change the conditions too.
            get { return _proCodes; }
        }

        /// <summary>会员积分: points per amount of a price column for the items of a class or brand.</summary>
        public ItemUpdateVipAccNum ItemUpdateVipAccNum { get; set; }

        public string item_no { get; set; }

        public string branch_no { get; set; }

        public string item_clsno { get; set; }

        public string item_brand { get; set; }

        public string main_supcust { get; set; }

        public string new_item_clsno { get; set; }

        public string new_item_brand { get; set; }

        public string new_main_supcust { get; set; }

        public string measure_flag { get; set; }

        public string dpfm_type { get; set; }

        public string promote_flag { get; set; }

        public string pro_code1 { get; set; }

        public string pro_code2 { get; set; }

        public string pro_code3 { get; set; }

        public string pro_code4 { get; set; }

        public string pro_code5 { get; set; }

        public string pro_code6 { get; set; }

        public string pro_code7 { get; set; }

        public string pro_code8Year { get; set; }

        public string pro_code9Season { get; set; }

        /// <summary>
        /// The price column that a price change writes. For example, a price_discount of 0.9 on a
        /// price_MulValName value of 10.00 gives 9.00.
        /// </summary>
        public string price_ValName { get; set; }

        public string price_MulValName { get; set; }

        public string priceupdate_round { get; set; }

        public string is_focus { get; set; }

        public string vip_mark_percentage { get; set; }

        public int sale_flag { get; set; }

        public int branch_price { get; set; }

        public int pos_change_price { get; set; }

        public int en_dis { get; set; }

        public int en_gift { get; set; }

        public int vip_acc_flag { get; set; }

        public int item_stock { get; set; }

        public int item_day_clear { get; set; }

        public int price_point { get; set; }

        /// <summary>
        /// Nullable, so an unset remind can be told apart from zero, unlike the int fields above.
        /// </summary>
        public int? first_remind { get; set; }

        public int? second_remind { get; set; }

        public int? third_remind { get; set; }

        /// <summary>
        /// Decimal fields default to 0 when unset, so 0 and an unset value look the same to a
        /// reader.
        /// </summary>
        public decimal return_rate { get; set; }

        public decimal new_purchase_tax { get; set; }

        public decimal new_sale_tax { get; set; }

        public decimal price_discount { get; set; }

        public decimal supcust_rate { get; set; }

        public decimal supcomb_rate { get; set; }

        public decimal purchase_spec { get; set; }

        public bool is_sale_falg { get; set; }

        public bool is_branch_price { get; set; }

        public bool is_pos_change_price { get; set; }

        public bool is_en_dis { get; set; }

        public bool is_en_gift { get; set; }

        public bool is_vip_acc_flag { get; set; }

        public bool is_item_stock { get; set; }

        public bool is_day_clear { get; set; }

        public bool is_measure_flag { get; set; }

        public bool is_new_item_clsno { get; set; }

        public bool is_new_item_brand { get; set; }

        public bool is_new_main_supcust { get; set; }

        public bool is_new_purchase_tax { get; set; }

        public bool is_new_sale_tax { get; set; }

        public bool is_pro_code1 { get; set; }

        public bool is_pro_code2 { get; set; }

        public bool is_pro_code3 { get; set; }

        public bool is_pro_code4 { get; set; }

        public bool is_pro_code5 { get; set; }

        public bool is_pro_code6 { get; set; }

        public bool is_pro_code7 { get; set; }

        public bool is_pro_code8Year { get; set; }

        public bool is_pro_code9Season { get; set; }

        public bool is_promote_flag { get; set; }

        public bool is_purchase_spec { get; set; }

        public bool is_remind_flag { get; set; }

        public bool is_return_typerate { get; set; }

        public bool is_supcust_rate { get; set; }

        public bool is_supcomb_rate { get; set; }

        public bool is_change_clsrate { get; set; }

        public bool is_change_brandrate { get; set; }

        /// <summary>
        /// Governs the price change built from price_ValName, price_MulValName and price_discount.
        /// </summary>
        public bool is_change_price { get; set; }

        public bool is_focus_updated { get; set; }

        public bool is_vip_tc_flag { get; set; }
    }
}
