/*
 * Item-level arrival-rate report: RptArrivalRateItemAppService only passes the key "item" to the
 * shared base report service, and each row adds the item's number, name and unit_no to the
 * ArrivalRateRowDTO columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 到货率报表行 (按商品)
    /// </summary>
    public partial class RptArrivalRateItemDTO : ArrivalRateRowDTO
    {
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string unit_no { get; set; }
    }

    /// <summary>
    /// 到货率报表服务 (按商品)
    /// </summary>
    public partial class RptArrivalRateItemAppService : ArrivalRateReportAppService<RptArrivalRateItemDTO>
    {
        public RptArrivalRateItemAppService()
            : base("item")
        {
        }
    }
}
