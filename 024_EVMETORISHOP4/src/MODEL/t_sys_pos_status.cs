using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// POS机 t_sys_pos_status. UseMicroPos is the column ydpos_flag (移动POS).
    /// </summary>
    [Serializable]
    public class t_sys_pos_status : JalviNo.CalteNo.Entity.t_sys_pos_status
    {
        public string UseMicroPos { get { return ydpos_flag; } set { ydpos_flag = value; } }
    }
}
