using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 返利单详细表
    /// </summary>
    public class t_fm_rebate_detail : BaseSheetDetail
    {
        /// <summary>
        /// 进货品类编码
        /// </summary>
        public string type_no { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 返利比率
        /// </summary>
        public int rebate_rate { get; set; }
    }
}
