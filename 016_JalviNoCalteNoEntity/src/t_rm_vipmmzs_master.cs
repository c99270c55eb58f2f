using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vipmmzs_master实体类
    /// </summary>
    public class t_rm_vipmmzs_master : BaseSheetMaster
    {

        #region Model

        /// <summary>
        /// Header of a buy-and-gift sheet; details share the sheet number from the base class.
        /// </summary>
        public string plan_no { get; set; }

        public decimal? sheet_qty { get; set; }

        /// <summary>
        /// 返回 白票 0未判断 1判断为白票（客户端弹出提示但用户仍可继续） 2卡号上一次输入的商品送的卡
        /// </summary>		
        public string approve_flag { get; set; }

        /// <summary>
        /// 审核人
        /// </summary>		
        public string confirm_man { get; set; }

        /// <summary>
        /// 营业日期
        /// </summary>		
        public DateTime? work_date { get; set; }
        #endregion Model

    }
}
