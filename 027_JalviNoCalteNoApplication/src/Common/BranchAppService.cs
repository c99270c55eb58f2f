using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Common
{
    /// <summary>
    /// 门店信息
    /// </summary>
    public partial class BranchInfoDTO
    {

    }

    /// <summary>
    /// 门店服务
    /// </summary>
    public partial class BranchAppService : BaseAppService
    {

    }
}
