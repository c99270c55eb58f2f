using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 券类型
    /// </summary>
    public partial class CouponTypeDTO
    {

    }
}
