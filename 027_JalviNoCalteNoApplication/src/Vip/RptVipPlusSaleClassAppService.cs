/*
 * Sets up the member sales report by item class: the constructor passes class and false to the
 * base service, and the row adds the class code and name.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Vip
{
    /// <summary>
    /// 会员销售报表行 (按类别)
    /// </summary>
    public partial class RptVipPlusSaleClassDTO : VipSaleRowDTO
    {
        public string item_clsno { get; set; }
        public string item_clsname { get; set; }
    }

    /// <summary>
    /// 会员销售报表服务 (按类别)
    /// </summary>
    public partial class RptVipPlusSaleClassAppService : VipSaleReportAppService<RptVipPlusSaleClassDTO>
    {
        public RptVipPlusSaleClassAppService()
            : base("class", false)
        {
        }
    }
}
