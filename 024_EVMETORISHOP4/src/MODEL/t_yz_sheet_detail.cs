using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 有赞订单明细: t_yz_sheet_detail.
    /// </summary>
    [Serializable]
    public class t_yz_sheet_detail : JalviNo.CalteNo.Entity.t_yz_sheet_detail
    {
    }
}
