using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 业务单据明细类
    /// </summary>
    public class BaseBusinessDetail : BaseSheetDetail
    {
        /// <summary>
        /// 货号
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 实际数量
        /// </summary>
        [Precision(16,4)]
        public decimal? real_qty { get; set; }

        /// <summary>
        /// 小计
        /// </summary>
        [Precision(16,4)]
        public decimal? sub_amt { get; set; }
    }
}
