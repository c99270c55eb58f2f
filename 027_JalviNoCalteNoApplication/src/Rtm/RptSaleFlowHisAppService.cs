using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Rtm
{
    /// <summary>
    /// 历史销售流水报表行
    /// </summary>
    public partial class RptSaleFlowHisDTO
    {

    }

    /// <summary>
    /// DRP 小票预览
    /// </summary>
    public partial class PosPreviewDTO
    {

    }

    /// <summary>
    /// 历史销售流水报表服务
    /// </summary>
    public partial class RptSaleFlowHisAppService : BaseGroupReportAppService<RptSaleFlowHisDTO>
    {

    }
}
