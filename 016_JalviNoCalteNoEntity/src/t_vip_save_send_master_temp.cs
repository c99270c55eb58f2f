using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// Working copy of a top-up plan header. Unlike the main header, begin_date and end_date are
    /// not nullable, so a row always carries both dates.
    /// </summary>
    public class t_vip_save_send_master_temp
    {
        /// <summary>
        ///计划编号 
        /// </summary>
        public string plan_no { get; set; }

        /// <summary>
        ///开始日期 
        /// </summary>
        public DateTime begin_date { get; set; }

        /// <summary>
        ///结束日期 
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        ///储值类型 
        /// </summary>
        public string save_type { get; set; }

        /// <summary>
        ///分店范围 
        /// </summary>
        public string branch_list { get; set; }

        /// <summary>
        ///计算方法 
        /// </summary>
        public string calc_flag { get; set; }
    }
}
