/*
 * Detail line pairing a charge_no with a sub_amt and a remark; sub_amt alone carries a
 * Precision(16, 4) attribute.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    public class t_fm_charge_detail : BaseSheetDetail
    {
        public string charge_no { get; set; }
        [Precision(16, 4)]
        public decimal? sub_amt { get; set; }
        public string remark { get; set; }

    }
    
}
