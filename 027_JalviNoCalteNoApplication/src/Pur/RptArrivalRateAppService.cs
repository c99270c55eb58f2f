/*
 * Branch-level arrival-rate report: RptArrivalRateAppService only hands the base report service
 * the key "branch", and each row adds the branch's number and name to the shared ArrivalRateRowDTO
 * columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 到货率报表行 (按门店)
    /// </summary>
    public partial class RptArrivalRateDTO : ArrivalRateRowDTO
    {
        public string branch_no { get; set; }
        public string branch_name { get; set; }
    }

    /// <summary>
    /// 到货率报表服务 (按门店)
    /// </summary>
    public partial class RptArrivalRateAppService : ArrivalRateReportAppService<RptArrivalRateDTO>
    {
        public RptArrivalRateAppService()
            : base("branch")
        {
        }
    }
}
