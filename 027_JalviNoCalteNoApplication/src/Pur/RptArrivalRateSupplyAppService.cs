/*
 * Supplier-level arrival-rate report: RptArrivalRateSupplyAppService only passes the key "supply"
 * to the shared base report service, and each row adds supcust_no and sup_name to the
 * ArrivalRateRowDTO columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 到货率报表行 (按供应商)
    /// </summary>
    public partial class RptArrivalRateSupplyDTO : ArrivalRateRowDTO
    {
        public string supcust_no { get; set; }
        public string sup_name { get; set; }
    }

    /// <summary>
    /// 到货率报表服务 (按供应商)
    /// </summary>
    public partial class RptArrivalRateSupplyAppService : ArrivalRateReportAppService<RptArrivalRateSupplyDTO>
    {
        public RptArrivalRateSupplyAppService()
            : base("supply")
        {
        }
    }
}
