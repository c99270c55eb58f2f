/*
 * Fills purchase order lines with prices read by SQL from the item master (t_bd_item_info) and the
 * store price table (t_pc_branch_price), and passes purchase settings through from a setting
 * service. CompletePriceInfo takes the order's supplier from queryParams to choose among a store's
 * price rows, then writes the prices, tax, package ratio and amount into each line in place.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;

namespace JalviNo.CalteNo.Application.Pur
{
    public partial class YXAppService
    {
        /// <summary>
        /// Each property below calls this instance on every read, so nothing is cached here.
        /// </summary>
        private readonly IYXSetting _setting = new YXSetting();

        public int POValidDay { get { return _setting.POValidDay(); } }
        public bool UseMainSupply { get { return _setting.UseMainSupply(); } }
        public bool PromptInPriceLargerCost { get { return _setting.PromptInPriceLargerCost(); } }
        public bool PromptInPriceLargerInfoIn { get { return _setting.PromptInPriceLargerInfoIn(); } }
        public bool AutoCalcPrice { get { return _setting.AutoCalcPrice(); } }

        /// <summary>
        /// 价格信息: each line's purchase price at the store (the store's price of the order's
        /// supplier, else any store price, else the item's purchase price) as valid and original
        /// price, its sale price, purchase tax and package ratio, and the amount of its quantity.
        /// </summary>
        public void CompletePriceInfo(List<YXDetailDTO> details, string branchNo, Dictionary<string, object> queryParams, string operId, string curBranchNo)
        {
            object supply = null;
            if (queryParams != null)
            {
                queryParams.TryGetValue("supplyNo", out supply);
            }
            // A missing or null supplyNo becomes "", so the choice below falls back to the first
            // store row.
            string supplyNo = supply == null ? "" : supply.ToString();
            foreach (YXDetailDTO detail in details)
            {
                // Both queries share these parameters; SqlTable copies each into a new
                // SqlParameter per command, so reusing them works.
                var ps = new[] { new SqlParameter("@itemNo", detail.item_no ?? ""), new SqlParameter("@branchNo", branchNo ?? "") };
                YXPriceRow item = SqlRows<YXPriceRow>("select price, sale_price, purchase_tax, package_ratio from t_bd_item_info where item_no = @itemNo", ps).FirstOrDefault();
                if (item == null)
                {
                    // A line whose item is not in the item master keeps its prices unchanged.
                    continue;
                }
                List<YXPriceRow> branchPrices = SqlRows<YXPriceRow>("select supcust_no, price, sale_price from t_pc_branch_price where branch_no = @branchNo and item_no = @itemNo", ps);
                // Example: with rows for suppliers A and B, order supplier B takes B's row;
                // supplier C takes whichever row the query returned first.
                YXPriceRow branchPrice = branchPrices.FirstOrDefault(p => p.supcust_no == supplyNo) ?? branchPrices.FirstOrDefault();
                // A store row whose price is null falls back to the item price, even when that row
                // matched the supplier.
                decimal? price = branchPrice != null && branchPrice.price.HasValue ? branchPrice.price : item.price;
                detail.valid_price = price;
                detail.orgi_price = price;
                detail.sale_price = branchPrice != null && branchPrice.sale_price.HasValue ? branchPrice.sale_price : item.sale_price;
                detail.tax = item.purchase_tax;
                detail.package_ratio = item.package_ratio;
                // Example: quantity 3 at 2.50 gives 7.50; a null price gives a null amount;
                // without a quantity the amount is left as it was.
                if (detail.real_qty.HasValue)
                {
                    detail.sub_amt = detail.real_qty * price;
                }
            }
        }

        /// <summary>
        /// 商品转换: an item split from a combined one (组合方式四) is ordered as the combined item.
        /// </summary>
        public string ItemConvert(string itemNo)
        {
            return new POItemService().GetItemNoForComb4(itemNo);
        }

        /// <summary>
        /// SqlRows fills these by column name with case ignored; columns a query does not select
        /// stay null.
        /// </summary>
        private class YXPriceRow
        {
            public string supcust_no { get; set; }
            public decimal? price { get; set; }
            public decimal? sale_price { get; set; }
            public decimal? purchase_tax { get; set; }
            public int? package_ratio { get; set; }
        }
    }
}
