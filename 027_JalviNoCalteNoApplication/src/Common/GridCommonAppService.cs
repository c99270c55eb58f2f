using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Common
{
    /// <summary>
    /// 表格公共服务
    /// </summary>
    public partial class GridCommonAppService : BaseAppService
    {

    }
}
