using System;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员预约 (t_rm_vip_appointment, with the member's name and phone, the service's and the technician's names)
    /// as the till lists, adds and changes it (021 PosService *Appointment*).
    /// </summary>
    public partial class VipAppointmentDto
    {
        public string VGuid { get; set; }
        public string BranchNo { get; set; }
        public string CardId { get; set; }
        public string VipName { get; set; }
        public string VipTel { get; set; }
        public DateTime AppointmentDate { get; set; }
        public string BeginDate { get; set; }
        public string EndDate { get; set; }
        public DateTime OperDate { get; set; }
        public string OperId { get; set; }
        public DateTime? CheckDate { get; set; }
        public string CheckOperId { get; set; }
        public DateTime? CancelDate { get; set; }
        public string CancelOperId { get; set; }
        public DateTime? ArriveDate { get; set; }
        public string ArriveOperId { get; set; }
        public string Memo { get; set; }
        public ApponintmentStatusEnum ApponintmentStatus { get; set; }
        public string ServerNo { get; set; }
        public string ServerName { get; set; }
        public string TechnicianNo { get; set; }
        public string TechnicianName { get; set; }
    }
}
