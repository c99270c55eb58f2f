using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 单据取价 (POS): the price of each item_no of the till's item table under the condition's first row
    /// (branch_no, supcust_no), returned as item_no / price.
    /// </summary>
    public partial class PosServiceBll
    {
        private static string Condition(DataTable condition, string column)
        {
            return condition == null || condition.Rows.Count == 0 ? "" : Cell(condition.Rows[0], column);
        }

        private static DataTable PriceTable(DataTable items, Func<string, decimal> price)
        {
            var result = new DataTable("Price");
            result.Columns.Add("item_no", typeof(string));
            result.Columns.Add("price", typeof(decimal));
            foreach (string itemNo in items == null ? new string[0] : items.Rows.Cast<DataRow>().Select(r => Cell(r, "item_no")).Where(i => i != "").Distinct())
            {
                result.Rows.Add(itemNo, price(itemNo));
            }
            return result;
        }

        /// <summary>the store's price of the kind (t_pc_branch_price), else the item's (t_bd_item_info)</summary>
        private static decimal BranchPrice(string column, string itemNo, string branchNo)
        {
            return RmSql.Dec(DBHelper.GetSingle("select coalesce(b." + column + ", i." + column + ") from t_bd_item_info i left join t_pc_branch_price b on b.item_no = i.item_no and b.branch_no = @branch_no where i.item_no = @item_no",
                new SqlParameter("@branch_no", branchNo), new SqlParameter("@item_no", itemNo)));
        }

        /// <summary>进货价: the supplier's contract price, else the store's or the item's purchase price.</summary>
        public DataTable GetPurchasePrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            string supcustNo = Condition(focusDataTable, "supcust_no"), branchNo = Condition(focusDataTable, "branch_no");
            return PriceTable(priceSheetDataTable, itemNo => CommonDAL.GetValidPrice(itemNo, supcustNo, branchNo));
        }

        /// <summary>配送价 (scheme_price) of the store.</summary>
        public DataTable GetDeliveryPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            string branchNo = Condition(focusDataTable, "branch_no");
            return PriceTable(priceSheetDataTable, itemNo => BranchPrice("scheme_price", itemNo, branchNo));
        }

        /// <summary>吊牌价: the retail price (sale_price) of the store.</summary>
        public DataTable GetPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            string branchNo = Condition(focusDataTable, "branch_no");
            return PriceTable(priceSheetDataTable, itemNo => BranchPrice("sale_price", itemNo, branchNo));
        }

        /// <summary>成本价: the item's average cost at the store.</summary>
        public DataTable GetCostPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            string branchNo = Condition(focusDataTable, "branch_no");
            var pc = new PCPriceFlowMasterBll();
            return PriceTable(priceSheetDataTable, itemNo => pc.GetCostPrice(itemNo, branchNo));
        }

        /// <summary>批发价: the item's wholesale price 1 (base_price1).</summary>
        public DataTable GetWsPrice(DataTable focusDataTable, DataTable priceSheetDataTable)
        {
            return PriceTable(priceSheetDataTable, itemNo => RmSql.Dec(DBHelper.GetSingle("select base_price1 from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo))));
        }

        /// <summary>包装比: the package_ratio of each item of the list.</summary>
        public DataTable GetPackageRatioList(DataTable dataTable)
        {
            var result = PriceTable(dataTable, itemNo => RmSql.Dec(DBHelper.GetSingle("select package_ratio from t_bd_item_info where item_no = @item_no", new SqlParameter("@item_no", itemNo))));
            result.TableName = "PackageRatio";
            result.Columns["price"].ColumnName = "package_ratio";
            return result;
        }
    }
}
