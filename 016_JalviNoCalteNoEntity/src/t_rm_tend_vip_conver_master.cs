using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_tend_vip_conver_master	
    ///
    /// </summary>
    public class t_rm_tend_vip_conver_master : BaseSheetMaster
    {
        /// <summary>
        /// 卡种类型
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 工作日期
        /// </summary>
        public DateTime? work_date { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>
        public string confirm_man { get; set; }
        /// <summary>
        /// 原条码
        /// </summary>
        public string ori_item_no { get; set; }
        /// <summary>
        /// 原数量
        /// </summary>
        public decimal? ori_qty { get; set; }
        /// <summary>
        /// 剩余数量
        /// </summary>
        public decimal? remain_qty { get; set; }
        /// <summary>
        /// 物品单位折扣后价格
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 总折扣后的金额
        /// </summary>
        public decimal? sheet_amt { get; set; }
        /// <summary>
        /// 确认状态(已领取,待审核,已审核,已冻结)
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        /// 法人标志
        /// </summary>
        public string com_flag { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string comments { get; set; }
        /// <summary>
        /// 门店
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 营业员条码
        /// </summary>
        public string sale_man_id { get; set; }
        /// <summary>
        /// 付款方式
        /// </summary>
        public string pay_way { get; set; }
    }
}
