using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 门店/仓库选择行
    /// </summary>
    public partial class BranchDTO
    {

    }
}
