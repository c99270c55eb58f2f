using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 表名：t_sys_mailmsg_info 系统消息
    /// </summary>
    public class t_sys_mailmsg_info : BaseEntity
    {
        /// <summary>
        /// 流水号
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id { get; set; }

        /// <summary>
        /// 接收机构
        /// </summary>
        public string msg_branch { get; set; }

        /// <summary>
        /// 接收操作员
        /// </summary>
        public string msg_oper { get; set; }

        /// <summary>
        /// 消息主题
        /// </summary>
        public string msg_subject { get; set; }

        /// <summary>
        /// 完成标志（1=已完成）
        /// </summary>
        public string com_flag { get; set; }
    }
}
