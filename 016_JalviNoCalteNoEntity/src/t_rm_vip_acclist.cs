using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_rm_vip_acclist	
    ///
    /// </summary>
    public class t_rm_vip_acclist : BaseEntity
    {

        /// <summary>
        /// 流水号
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Key]
        public decimal flow_id { get; set; }
        /// <summary>
        /// 卡编号
        /// </summary>
        public string card_id { get; set; }
        /// <summary>
        /// VIP卡号(客户编码)
        /// </summary>
        public string card_no { get; set; }
        /// <summary>
        /// 卡类型(01-VIP)
        /// </summary>
        public string card_type { get; set; }
        /// <summary>
        /// 机构编码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public string flow_no { get; set; }
        /// <summary>
        /// 新卡号
        /// </summary>
        public string new_cardno { get; set; }
        /// <summary>
        /// 挂起标志(0-未处理 1-已处理 -1-不用处理)
        /// </summary>
        public short db_flag { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        public decimal? acc_num { get; set; }
        /// <summary>
        /// 剩余积分
        /// </summary>
        public decimal? remain_acc { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string oper_des { get; set; }
        /// <summary>
        /// 积分描述
        /// </summary>
        public string oper_type { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }
        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime? ope_date { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
        /// <summary>
        /// 交易积分(会员储值)
        /// </summary>
        public decimal? vip_acc { get; set; }
    }
}
