using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_rebate_detail实体类
    /// </summary>
    public class t_rm_rebate_detail : BaseBusinessDetail
    {
        #region Model
        /// <summary>
        /// Rebate lines hold one rate per sale channel for each supplier or brand.
        /// </summary>
        public t_rm_rebate_detail() { }
        /// <summary>
        /// 返点台帐号
        /// </summary>		
        public string rebate_no { get; set; }

        /// <summary>
        /// 对象类型（0-供应商，1-品牌）
        /// </summary>		
        public string obj_type { get; set; }

        /// <summary>
        /// 对象编码
        /// </summary>		
        public string obj_no { get; set; }

        /// <summary>
        /// 大会员零售返点
        /// </summary>		
        public decimal bigReg_rate { get; set; }

        /// <summary>
        /// 会员零售返点
        /// </summary>		
        public decimal reg_rate { get; set; }

        /// <summary>
        /// 门店零售返点
        /// </summary>		
        public decimal branch_rate { get; set; }
        /// <summary>
        /// 辅助选中
        /// </summary>      
        public string chr_selected { get; set; }
        #endregion Model

    }
}
