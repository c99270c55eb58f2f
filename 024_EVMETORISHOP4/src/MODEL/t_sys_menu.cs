using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 菜单 t_sys_menu: a module (menu_type "MODU") or a page of a group (menu_type "MENU", menu_parent = the
    /// group's sub_id); menu_code is the page's address.
    /// </summary>
    [Serializable]
    public class t_sys_menu : JalviNo.CalteNo.Entity.t_sys_menu
    {
        public string menu_name { get; set; }

        public string menu_code { get; set; }

        public string menu_type { get; set; }

        public string menu_parent { get; set; }

        public int? menu_order { get; set; }

        public string trade_type { get; set; }

        public string expl_flag { get; set; }
    }
}
