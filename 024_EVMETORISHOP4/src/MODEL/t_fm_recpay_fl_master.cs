using System;
using EVMETOR.Common;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 加盟店返利方案单主表: t_fm_recpay_fl_master. The sheet pages see it as a SheetBase: SheetNo and TransNO are the sheet_no and trans_no columns.
    /// </summary>
    [Serializable]
    public class t_fm_recpay_fl_master : JalviNo.CalteNo.Entity.t_fm_recpay_fl_master, SheetBase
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

        /// <summary>加盟店 (the pages spell the Customer_no column in lower case).</summary>
        public string customer_no { get { return Customer_no; } set { Customer_no = value; } }

        /// <summary>Names of the operator and the approver, read with the sheet for display.</summary>
        public string oper_name { get; set; }
        public string confirm_man_name { get; set; }
    }
}
