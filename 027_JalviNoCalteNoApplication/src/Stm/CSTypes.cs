/*
 * Gives the picker row types of the combination/split pages their summaries; CSItemDTO keeps
 * item_no here and its other columns beside the queries that fill them.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Stm
{
    /// <summary>
    /// 组合拆分商品选择行
    /// </summary>
    public partial class CSItemDTO
    {
        public string item_no { get; set; }
    }

    /// <summary>
    /// 商品条码
    /// </summary>
    public partial class ItemBarcodeDTO
    {

    }

    /// <summary>
    /// 门店区域
    /// </summary>
    public partial class BranchAreaDTO
    {

    }
}
