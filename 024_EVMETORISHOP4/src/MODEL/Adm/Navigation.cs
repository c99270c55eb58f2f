using System;

namespace EVMETOR.ISHOP4.MODEL.Adm
{
    /// <summary>
    /// 业务导航 of a module: the HTML the navigation page shows (Content, HTML-encoded as stored).
    /// </summary>
    [Serializable]
    public class Navigation
    {
        public string MenuId { get; set; }

        public string TradeType { get; set; }

        public string Content { get; set; }
    }
}
