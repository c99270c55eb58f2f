using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Pur
{
    /// <summary>
    /// RptPurAnalysis 报表行
    /// </summary>
    public partial class RptPurAnalysisDTO
    {

    }

    /// <summary>
    /// RptPurAnalysis 报表服务
    /// </summary>
    public partial class RptPurAnalysisAppService : BaseReportAppService<RptPurAnalysisDTO>
    {

    }
}
