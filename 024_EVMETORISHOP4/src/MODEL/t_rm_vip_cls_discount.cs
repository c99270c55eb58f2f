using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_cls_discount: the table's entity.
    /// </summary>
    public class t_rm_vip_cls_discount : JalviNo.CalteNo.Entity.t_rm_vip_cls_discount
    {
    }
}
