/*
 * Class-level arrival-rate report: RptArrivalRateClassAppService only passes the key "class" to
 * the shared base report service, and each row adds item_clsno and item_clsname to the
 * ArrivalRateRowDTO columns.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// 到货率报表行 (按类别)
    /// </summary>
    public partial class RptArrivalRateClassDTO : ArrivalRateRowDTO
    {
        public string item_clsno { get; set; }
        public string item_clsname { get; set; }
    }

    /// <summary>
    /// 到货率报表服务 (按类别)
    /// </summary>
    public partial class RptArrivalRateClassAppService : ArrivalRateReportAppService<RptArrivalRateClassDTO>
    {
        public RptArrivalRateClassAppService()
            : base("class")
        {
        }
    }
}
