using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity.Vip
{
    /// <summary>
    /// 会员管理费
    /// </summary>
    public class t_rm_vip_plusinfo:BaseEntity 
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public decimal flow_id{get;set;}
        /// <summary>
        /// 服务项目
        /// </summary>
        public string plus_no{get;set;}        
        /// <summary>
        /// 生效日期
        /// </summary>
        public DateTime? start_date{get;set;}
        /// <summary>
        /// 有效期止
        /// </summary>
        public DateTime? end_date{get;set;}
        /// <summary>
        /// 停止服务。1停止 2正常服务
        /// </summary>
        public string stop_flag{get;set;}
        /// <summary>
        /// 停止日期
        /// </summary>
        public DateTime? stop_date{get;set;}
        /// <summary>
        /// 上次扣费日期
        /// </summary>
        public DateTime? last_date{get;set;}
        /// <summary>
        /// 最后的警告日期
        /// </summary>
        public DateTime? last_showmsgdate{get;set;}
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string card_id{get;set;}
        /// <summary>
        /// 提示标志 1开启 0 关闭
        /// </summary>
        public string tip_flag{get;set;}
        /// <summary>
        /// 限制消费
        /// </summary>
        public decimal? limit_consume{get;set;}
        /// <summary>
        /// Raw byte array with no mapping attribute declared here. Null until a value is loaded or
        /// assigned.
        /// </summary>
        public byte[] time_stamp { get; set; }
    }
}
