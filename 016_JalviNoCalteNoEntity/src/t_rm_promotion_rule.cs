using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_promotion_rule	
    ///
    /// </summary>
    public class t_rm_promotion_rule : BaseEntity
    {
        /// <summary>
        /// 系统模式下流水号(不用mysql的流水号，因为mysql不支持直接插入空值)
        /// </summary>
        public decimal flow_no { get; set; }
        /// <summary>
        /// 单据号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 机构
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 特价方式
        /// </summary>
        public string special_type { get; set; }
        /// <summary>
        /// 促销类型
        /// </summary>
        public string clspp_flag { get; set; }
        /// <summary>
        /// itme_clsno
        /// </summary>
        public string item_clsno { get; set; }
        /// <summary>
        /// 促销说明
        /// </summary>
        public string pro_des { get; set; }
        /// <summary>
        /// 默认打折
        /// </summary>
        public decimal? discount { get; set; }
        /// <summary>
        /// 每次限金额
        /// </summary>
        public decimal? limit_amt { get; set; }
        /// <summary>
        /// 每次限量
        /// </summary>
        public Int16? limit_qty { get; set; }
        /// <summary>
        /// 赠品方式
        /// </summary>
        public string give_type { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime? start_date { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime? end_date { get; set; }
        /// <summary>
        /// Rate value, with the same name and type as dec_rate on t_rm_protion_flow and the sale
        /// flow records, which document it as the rate. Keep the types in step if either one
        /// changes. Null when the rule sets no rate.
        /// </summary>
        public decimal? dec_rate { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? oper_date { get; set; }
        /// <summary>
        /// Approval state, stored as a string. approve_id and approve_time below record who
        /// approved the rule and when; before approval they stay null.
        /// </summary>
        public string approve_flag { get; set; }
        /// <summary>
        /// 批准人
        /// </summary>
        public string approve_id { get; set; }
        /// <summary>
        /// 批准时间
        /// </summary>
        public DateTime? approve_time { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? modify_date { get; set; }
        /// <summary>
        /// 机构标志 1:所有机构参加 0:参加机构在wbuin_branchflag表指定
        /// </summary>
        public string branch_flag { get; set; }
        /// <summary>
        /// On t_rm_protion_flow the same column is documented as 0 = not uploaded, 1 = uploaded.
        /// </summary>
        public string com_flag { get; set; }
    }
}
