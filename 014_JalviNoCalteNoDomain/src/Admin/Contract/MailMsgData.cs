using System.Collections.Generic;


namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 提示邮件信息
    /// </summary>
    public class MailMsgData
    {
        /// <summary>
        /// 菜单ID
        /// </summary>
        public string MenuID { get; set; }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string MenuName { get; set; }
        /// <summary>
        /// 菜单URL
        /// </summary>
        public string MenuUrl { get; set; }

        /// <summary>
        /// 信息数量
        /// </summary>
        public string MsgNum { get; set; }
        /// <summary>
        /// 信息列表
        /// </summary>
        public List<string> MsgList { get; set; }

    }
}
