using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Common.Implement
{
    /// <summary>
    /// 负库存控制 (the rule JOValidator/KOValidator apply, shared by the out-going sheets whose own copy was lost):
    /// prompt "0" skips the check; a shortage writes err and marks the detail rows; only the refusing prompt value fails,
    /// and with promptOnlyHQ "1" only head-office warehouses ("0000…") are refused.
    /// </summary>
    internal static class StockZeroRule
    {
        internal static bool Check<TDetail>(EvmetorRepository rep, string branchNo, IList<TDetail> details, string prompt, string refusingPrompt,
            string promptOnlyHQ, ref string err, DetailErrors detailErrors) where TDetail : BaseBusinessDetail
        {
            if (prompt == "0" || details == null || details.Count == 0)//未开启负库存控制
            {
                return true;
            }
            var itemNos = details.Select(d => d.item_no).Distinct().ToList();
            var stocks = rep.t_im_branch_stock.Where(s => s.branch_no == branchNo && itemNos.Contains(s.item_no))
                .Select(s => new { s.item_no, s.stock_qty }).ToList();
            var error = new StringBuilder();
            // Lines of the same item are added up; an item with no stock row has stock 0.
            foreach (var g in details.GroupBy(d => d.item_no))
            {
                var qty = g.Sum(d => d.real_qty ?? 0);
                var stock = stocks.Where(s => s.item_no == g.Key).Sum(s => s.stock_qty ?? 0);
                if (qty > 0 && qty > stock)
                {
                    error.Append("商品[" + g.Key + "]\r\n");
                    if (detailErrors != null)
                    {
                        detailErrors.AddDetailError(g.Key, "库存不足！");
                    }
                }
            }
            if (error.Length == 0)
            {
                return true;
            }
            error.Append("库存不足！");
            err = error.ToString();
            if (prompt != refusingPrompt)
            {
                return true;
            }
            if (promptOnlyHQ == "1" && branchNo.Substring(0, 4) != "0000")//总部业务控制负库存
            {
                return true;
            }
            return false;
        }
    }
}
