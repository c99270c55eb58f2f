/*
 * Holds one labelled nullable decimal value for multi-terminal sales statistics.
 */
using System;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 销售统计多端执行程序的数据
    /// </summary>
    public class SaleTabResult
    {
        public String item { get; set; }

        public decimal? value { get; set; }

    }
}
