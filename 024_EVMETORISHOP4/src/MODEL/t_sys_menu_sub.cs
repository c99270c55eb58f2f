using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 菜单分组 t_sys_menu_sub: the groups of a module (the module is the first character of sub_id).
    /// </summary>
    [Serializable]
    public class t_sys_menu_sub : JalviNo.CalteNo.Entity.t_sys_menu_sub
    {
    }
}
