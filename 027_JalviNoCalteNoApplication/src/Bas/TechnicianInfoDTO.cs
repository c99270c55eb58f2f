namespace JalviNo.CalteNo.Application.Bas
{
    /// <summary>
    /// 美容师 (t_bd_technician_info, with its grade's and store's names) as the till looks it up
    /// (021 PosService.GetTechnicianInfos).
    /// </summary>
    public partial class TechnicianInfoDTO
    {
        public string technician_no { get; set; }
        public string technician_name { get; set; }
        public string grade_no { get; set; }
        public string grade_name { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public decimal? deduct_amt { get; set; }
        public string memo { get; set; }
    }
}
