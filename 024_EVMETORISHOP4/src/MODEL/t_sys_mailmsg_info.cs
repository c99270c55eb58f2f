using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 系统公告 t_sys_mailmsg_info: one row per receiving store (msg_branch); toBranch is the receivers as
    /// entered on the page.
    /// </summary>
    [Serializable]
    public class t_sys_mailmsg_info : JalviNo.CalteNo.Entity.t_sys_mailmsg_info
    {
        public string msg_detail { get; set; }

        public string msg_from { get; set; }

        public string oper_id { get; set; }

        public DateTime? oper_date { get; set; }

        public string toBranch { get; set; }
    }
}
