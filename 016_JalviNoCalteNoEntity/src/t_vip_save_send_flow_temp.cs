namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// Working copy of a top-up gift flow row. It has no operator, time, memo or sheet fields.
    /// </summary>
    public class t_vip_save_send_flow_temp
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
        ///储值金额 
        /// </summary>
        public decimal curr_amt { get; set; }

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
    }
}
