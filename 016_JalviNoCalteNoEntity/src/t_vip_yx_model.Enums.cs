using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 营销模板类型
    /// </summary>
    public enum t_vip_yx_model_talk_type
    {
        /// <summary>
        /// 电话
        /// </summary>
        [Description("电话")]
        Phone = 0,
        /// <summary>
        /// 短信
        /// </summary>
        [Description("短信")]
        SMS = 1,
        /// <summary>
        /// 微信
        /// </summary>
        [Description("微信")]
        WeChat = 2,
        /// <summary>
        /// QQ
        /// </summary>
        [Description("QQ")]
        QQ = 3,
        /// <summary>
        /// 邮件
        /// </summary>
        [Description("邮件")]
        Email = 4
    }

    /// <summary>
    /// 营销模板状态
    /// </summary>
    public enum t_vip_yx_model_status
    {
        /// <summary>
        /// 可用
        /// </summary>
        [Description("可用")]
        Normal = 0,
        /// <summary>
        /// 停用
        /// </summary>
        [Description("停用")]
        Stopped = 1
    }
}
