using System;
using EVMETOR.Common;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 批发单据主表: t_wm_sheet_master. The sheet pages see it as a SheetBase: SheetNo and TransNO are the sheet_no and trans_no columns.
    /// </summary>
    [Serializable]
    public class t_wm_sheet_master : JalviNo.CalteNo.Entity.t_wm_sheet_master, SheetBase
    {
        public string SheetNo { get { return sheet_no; } set { sheet_no = value; } }
        public string TransNO { get { return trans_no; } set { trans_no = value; } }
        public string TempSheetNo { get; set; }
        public string CheckNo { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string SupcustNo { get; set; }
        public string PriceFormat { get; set; }
        public SheetState NowState { get; set; }
    }
}
