namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 回访统计条件: a visit subject with the names of its details (detail1..7), a branch, a period and a visit status.
    /// </summary>
    public class VisitCard
    {
        public string visit_subject { get; set; }
        public string branch_no { get; set; }
        public string beginTime { get; set; }
        public string endTime { get; set; }
        public string visitStatus { get; set; }
        public string detail1 { get; set; }
        public string detail2 { get; set; }
        public string detail3 { get; set; }
        public string detail4 { get; set; }
        public string detail5 { get; set; }
        public string detail6 { get; set; }
        public string detail7 { get; set; }
    }
}
