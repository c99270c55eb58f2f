using System;

namespace JalviNo.CalteNo.Entity.Cav
{
    /// <summary>
    /// One cav payment of a sale (summed per flow), as UploadCavData posts it.
    /// </summary>
    public class CavDetail
    {
        public string flow_no { get; set; }
        public DateTime? oper_date { get; set; }
        public string branch_no { get; set; }
        public string posid { get; set; }
        public string cashier_no { get; set; }
        public decimal convert_amt { get; set; }
        /// <summary>
        /// A CavUploadType value.
        /// </summary>
        public int cav_type { get; set; }
    }

    /// <summary>
    /// Where a cav record came from: t_temp_payflow (the sale's pay flow not written yet) or
    /// t_cav_payflow (written).
    /// </summary>
    public enum CavUploadType
    {
        CurrentNoPayFlow,
        CurrentHasPayFlow
    }
}
