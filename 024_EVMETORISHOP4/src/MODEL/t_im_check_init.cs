using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 盘点批次申请: t_im_check_init.
    /// </summary>
    [Serializable]
    public class t_im_check_init : JalviNo.CalteNo.Entity.t_im_check_init
    {
    }
}
