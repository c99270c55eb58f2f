using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 储值送品商品清单
    /// </summary>
    public class t_vip_save_send_flow
    {
        /// <summary>
        ///会员卡号 
        /// </summary>
        public string card_id { get; set; }

        /// <summary>
        ///计划编号 
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        ///引用ID 
        /// </summary>
        public decimal ref_id{ get; set; }

        /// <summary>
        ///储值金额 
        /// </summary>
        public decimal curr_amt { get; set; }

        /// <summary>
        ///操作人员 
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        ///操作时间 
        /// </summary>
        public DateTime oper_date { get; set; }

        /// <summary>
        ///备注 
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        ///次数 
        /// </summary>
        public int num { get; set; }

        /// <summary>
        ///送品单号 
        /// </summary>
        public string sg_no { get; set; }

        /// <summary>
        ///流水单号 
        /// </summary>
        public decimal flow_id { get; set; }

        /// <summary>
        ///工单号 
        /// </summary>
        public string sheet_no { get; set; } 

    }
}
