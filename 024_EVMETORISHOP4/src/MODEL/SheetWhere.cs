using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 单据查询条件 of the sheet query pages (kept in ViewState and passed on in the "general" query string as JSON).
    /// </summary>
    [Serializable]
    public class SheetWhere
    {
        public string TransNo { get; set; }
        public string SheetNo { get; set; }
        public string SupcustNo { get; set; }
        public int? OrderStatus { get; set; }
        public string ApproveFlag { get; set; }
        public string Begindate { get; set; }
        public string Enddate { get; set; }
        public string Memo { get; set; }
        public string OperID { get; set; }
        public string LoginOperId { get; set; }
        public string TradeType { get; set; }
        public string BranchHeader { get; set; }
        public string BranchFlag { get; set; }
        public string BranchArea { get; set; }
        public bool IsBranchLeague { get; set; }
        public bool IsDefault { get; set; }
        public int CurrentPageIndex { get; set; }
    }
}
