/*
 * Brand-level arrival-rate report: RptArrivalRateBrandAppService only passes the key "brand" to
 * the shared base report service, and each row carries the brand code and name beside the
 * ArrivalRateRowDTO columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 到货率报表行 (按品牌)
    /// </summary>
    public partial class RptArrivalRateBrandDTO : ArrivalRateRowDTO
    {
        public string item_brand { get; set; }
        public string item_brandname { get; set; }
    }

    /// <summary>
    /// 到货率报表服务 (按品牌)
    /// </summary>
    public partial class RptArrivalRateBrandAppService : ArrivalRateReportAppService<RptArrivalRateBrandDTO>
    {
        public RptArrivalRateBrandAppService()
            : base("brand")
        {
        }
    }
}
