using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Adm
{
    /// <summary>
    /// 审核权限设置服务
    /// </summary>
    public partial class AuditBaseSetAppService : BaseAppService
    {

    }
}
