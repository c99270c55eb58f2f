/*
 * Holds one item line of a member special-price sheet: the item_no, a sale price and a sheet
 * quantity, both nullable.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 会员特价单明细档
    ///</summary>
    public class t_rm_vip_speprice_detail : BaseEntity
    {
        public string sheet_no
        {
            get;set;
        }

        public string item_no
        {
            get;set;
        }

        /// <summary>
        /// Read as precision and scale, (16, 4) allows 12 digits before the point and 4 after, for
        /// example 12.3456.
        /// </summary>
        [Precision(16, 4) ]
        public decimal? sale_price
        {
            get;set;
        }

        [Precision(16, 4) ]
        public decimal? vip_sheet_qty
        {
            get;set;
        }

    }
}
