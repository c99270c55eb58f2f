/*
 * Holds one daily summary row for an item barcode at a branch: opening quantity and amounts,
 * paired quantity and amount totals for each kind of stock movement, costs, prices, rates and flag
 * strings. Every numeric column is a nullable decimal, so a missing figure stays null rather than
 * becoming zero.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class t_da_jxc_daysum_barcode : BaseEntity
    {

        public string item_no { get; set; }
        /// <summary>
        /// The day is kept as a string, not a DateTime, so sorting or comparing it works on the
        /// text and depends on every row using the same format.
        /// </summary>
        public string oper_date { get; set; }
        public string branch_no { get; set; }
        public string item_barcode { get; set; }
        public decimal? cost_price { get; set; }
        public decimal? init_qty { get; set; }
        public decimal? init_amt { get; set; }
        public decimal? init_amt2 { get; set; }
        public decimal? avg_cost_amt { get; set; }
        public decimal? avg_profit_amt { get; set; }
        public decimal? avg_profit_amt_b { get; set; }
        /// <summary>
        /// From here the movement figures come in _qty/_amt pairs. In C#, adding nullable decimals
        /// gives null if any operand is null, so totals across these columns need null handling: 5
        /// + null is null, not 5.
        /// </summary>
        public decimal? pi_qty { get; set; }
        public decimal? pi_amt { get; set; }
        public decimal? so_qty { get; set; }
        public decimal? so_amt { get; set; }
        public decimal? mi_qty { get; set; }
        public decimal? mi_amt { get; set; }
        public decimal? mo_qty { get; set; }
        public decimal? mo_amt { get; set; }
        public decimal? di_qty { get; set; }
        public decimal? di_amt { get; set; }
        public decimal? do_qty { get; set; }
        public decimal? do_amt { get; set; }
        public decimal? pos_qty { get; set; }
        public decimal? pos_amt { get; set; }
        public decimal? pos_ret_qty { get; set; }
        public decimal? pos_ret_amt { get; set; }
        public decimal? pos_send_qty { get; set; }
        public decimal? pos_send_amt { get; set; }
        public decimal? oo_qty { get; set; }
        public decimal? oo_amt { get; set; }
        public decimal? settle_qty { get; set; }
        public decimal? settle_amt { get; set; }
        public decimal? settle_amt2 { get; set; }
        public decimal? cost_change_amt { get; set; }
        public decimal? pos_dct_amt { get; set; }
        public string main_sup { get; set; }
        public decimal? dec_rate { get; set; }
        public decimal? so_price { get; set; }
        public decimal? sale_price { get; set; }
        public decimal? in_price { get; set; }
        public decimal? di_price { get; set; }
        public string com_flag { get; set; }
        public string item_sup_flag { get; set; }
        public decimal? sup_ly_rate { get; set; }
        public string flag { get; set; }
        public string offline_flag { get; set; }
        public decimal? purchase_tax { get; set; }
        public decimal? sale_tax { get; set; }
    }
}
