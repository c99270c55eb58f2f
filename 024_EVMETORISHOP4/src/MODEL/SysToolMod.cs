using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 待办提醒: one reminder of the tool bar (a menu with the count of its sheets waiting).
    /// </summary>
    [Serializable]
    public class SysToolMod
    {
        public string ShowType { get; set; }

        public string MenuID { get; set; }

        public string MenuName { get; set; }

        public string MenuUrl { get; set; }

        public bool IsShow { get; set; }

        public bool IsShowNum { get; set; }

        public string MsgNum { get; set; }

        public string Param { get; set; }
    }
}
