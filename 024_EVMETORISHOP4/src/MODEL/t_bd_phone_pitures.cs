using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 手机图片配置 (t_bd_phone_pitures): the pictures the phone shop shows, by position and order.
    /// </summary>
    [Serializable]
    public class t_bd_phone_pitures : JalviNo.CalteNo.Entity.t_bd_phone_pitures
    {
    }
}
