namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 在线用户: one operator as the licence service lists it (till and back office online flags "是"/"否", the till's guid).
    /// </summary>
    public class OnlineUser
    {
        public string oper_id { get; set; }
        public string branch_no { get; set; }
        public string pos_online { get; set; }
        public string web_online { get; set; }
        public string guid { get; set; }
    }
}
