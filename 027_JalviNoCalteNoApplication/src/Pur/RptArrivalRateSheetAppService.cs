/*
 * Per-sheet arrival-rate report: RptArrivalRateSheetAppService only passes the key "sheet" to the
 * base report service, and each row names the sheet, its oper_date, and the branch and supplier it
 * belongs to, each as a number and a name, on top of ArrivalRateRowDTO.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 到货率报表行 (按单据)
    /// </summary>
    public partial class RptArrivalRateSheetDTO : ArrivalRateRowDTO
    {
        public string sheet_no { get; set; }
        public Nullable<DateTime> oper_date { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string supcust_no { get; set; }
        public string sup_name { get; set; }
    }

    /// <summary>
    /// 到货率报表服务 (按单据)
    /// </summary>
    public partial class RptArrivalRateSheetAppService : ArrivalRateReportAppService<RptArrivalRateSheetDTO>
    {
        public RptArrivalRateSheetAppService()
            : base("sheet")
        {
        }
    }
}
