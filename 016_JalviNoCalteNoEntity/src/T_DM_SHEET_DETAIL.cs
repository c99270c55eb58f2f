/*
 * dm sheet detail line on BaseBusinessDetail, adding spec_saleprice, limit_qty, rate_flag,
 * sup_rate, pre_saleqty and old_saleprice; all but the flag are non-nullable decimals, so unset
 * ones read as 0.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

   namespace JalviNo.CalteNo.Entity
{
    public class t_dm_sheet_detail :BaseBusinessDetail
    {
        [Precision(16,4)]
        public decimal spec_saleprice { get; set; }
        [Precision(16, 4)]
        public decimal limit_qty { get; set; }
        public string rate_flag { get; set; }
        [Precision(16, 4)]
        public decimal sup_rate { get; set; }
        [Precision(16, 4)]
        public decimal pre_saleqty { get; set; }
        [Precision(16, 4)]
        public decimal old_saleprice { get; set; }
    }
}
