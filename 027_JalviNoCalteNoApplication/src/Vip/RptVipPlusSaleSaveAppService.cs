using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// RptVipPlusSaleSave 报表行
    /// </summary>
    public partial class RptVipPlusSaleSaveDTO
    {

    }

    /// <summary>
    /// RptVipPlusSaleSave 报表服务
    /// </summary>
    public partial class RptVipPlusSaleSaveAppService : BaseReportAppService<RptVipPlusSaleSaveDTO>
    {

    }
}
