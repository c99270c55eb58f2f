using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 操作日志查询条件 (OperatorLog): OperId, BranchNo, TranNo and Description are LIKE patterns; SheetNo carries the
    /// login branch.
    /// </summary>
    [Serializable]
    public class RptQuery
    {
        public string OperId { get; set; }
        public string BranchNo { get; set; }
        public string TranNo { get; set; }
        public string Description { get; set; }
        public string SheetNo { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
