/*
 * sp sheet detail line on BaseBusinessDetail adding inprice, kbinprice and reference in, cost and
 * pf prices, each a nullable decimal tagged Precision(16, 4), plus a stop flag.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_sp_sheet_detail : BaseBusinessDetail
    {  
        [Precision(16, 4)]
        public decimal? inprice { get; set; }
        [Precision(16, 4)]
        public decimal? kbinprice { get; set; }
        [Precision(16, 4)]
        public decimal? ref_inprice { get; set; }

        [Precision(16, 4)]
        public decimal? ref_costprice { get; set; }

        [Precision(16, 4)]
        public decimal? ref_pfprice { get; set; }
        public string stop_flag { get; set; }
    }
}
