using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 门店库存: t_im_branch_stock.
    /// </summary>
    [Serializable]
    public class t_im_branch_stock : JalviNo.CalteNo.Entity.t_im_branch_stock
    {
    }
}
