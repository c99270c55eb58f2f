using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 条码(批次)库存: t_im_barcode_stock.
    /// </summary>
    [Serializable]
    public class t_im_barcode_stock : JalviNo.CalteNo.Entity.t_im_barcode_stock
    {
    }
}
