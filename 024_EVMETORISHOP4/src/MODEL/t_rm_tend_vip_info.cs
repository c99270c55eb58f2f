using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_tend_vip_info: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_tend_vip_info : JalviNo.CalteNo.Entity.t_rm_tend_vip_info
    {
        public string item_name { get; set; }
    }
}
