using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 有赞订单主表: t_yz_sheet_master.
    /// </summary>
    [Serializable]
    public class t_yz_sheet_master : JalviNo.CalteNo.Entity.t_yz_sheet_master
    {
    }
}
