using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Common
{
    /// <summary>
    /// 供应商
    /// </summary>
    public partial class SupplyDTO
    {

    }

    /// <summary>
    /// 往来单位
    /// </summary>
    public partial class SupplyCustomerDTO
    {

    }

    /// <summary>
    /// 盘点批号
    /// </summary>
    public partial class CheckNoDTO
    {

    }

    /// <summary>
    /// 单据状态
    /// </summary>
    public partial class OrderStatusDTO
    {

    }

    /// <summary>
    /// 公共查询服务
    /// </summary>
    public partial class CommonAppService : BaseAppService
    {

    }
}
