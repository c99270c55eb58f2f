using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>门店商品价格 (t_pc_branch_price): an item's prices and sale state at each branch.</summary>
    public class PCBranchPriceBll
    {
        /// <summary>The item's price row at the branch (the item's own prices where the branch has none).</summary>
        public DataTable SelectPCBranchPriceInfo(string branchNo, string itemNo)
        {
            return DBHelper.GetData("SELECT i.item_no, i.item_name, @branch_no AS branch_no, ISNULL(p.price, i.price) AS price, ISNULL(p.base_price, i.base_price) AS base_price,"
                + " ISNULL(p.sale_price, i.sale_price) AS sale_price, ISNULL(p.vip_price, i.vip_price) AS vip_price, ISNULL(p.sale_flag, ISNULL(i.sale_flag, '0')) AS sale_flag,"
                + " p.supcust_no FROM t_bd_item_info i LEFT JOIN t_pc_branch_price p ON p.item_no = i.item_no AND p.branch_no = @branch_no WHERE i.item_no = @item_no",
                P("@branch_no", (branchNo ?? "").Trim()), P("@item_no", (itemNo ?? "").Trim()));
        }

        /// <summary>Removes every price row of a branch (when the branch is deleted).</summary>
        public int DeleteAll(string branchNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_pc_branch_price WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>Sets the item's prices at every branch to the model's (item_price_Info: branch prices follow the item).</summary>
        public int UpdateAllPrice(t_pc_branch_price model)
        {
            return DBHelper.ExecuteSql("UPDATE t_pc_branch_price SET price = @price, base_price = @base_price, sale_price = @sale_price, vip_price = @vip_price,"
                + " scheme_price = @scheme_price, vip_price2 = @vip_price2, vip_price3 = @vip_price3, vip_price4 = @vip_price4, vip_price5 = @vip_price5,"
                + " base_price1 = @base_price1, base_price2 = @base_price2, base_price3 = @base_price3, base_price4 = @base_price4, base_price5 = @base_price5,"
                + " base_price6 = @base_price6, base_price7 = @base_price7, base_price8 = @base_price8 WHERE item_no = @item_no",
                P("@price", model.price), P("@base_price", model.base_price), P("@sale_price", model.sale_price), P("@vip_price", model.vip_price),
                P("@scheme_price", model.scheme_price), P("@vip_price2", model.vip_price2), P("@vip_price3", model.vip_price3), P("@vip_price4", model.vip_price4),
                P("@vip_price5", model.vip_price5), P("@base_price1", model.base_price1), P("@base_price2", model.base_price2), P("@base_price3", model.base_price3),
                P("@base_price4", model.base_price4), P("@base_price5", model.base_price5), P("@base_price6", model.base_price6), P("@base_price7", model.base_price7),
                P("@base_price8", model.base_price8), P("@item_no", (model.item_no ?? "").Trim()));
        }

        /// <summary>The branch's own price row of the item (no row: the item's prices apply).</summary>
        public DataTable Select(string branchNo, string itemNo)
        {
            return DBHelper.GetData("SELECT * FROM t_pc_branch_price WHERE branch_no = @branch_no AND item_no = @item_no",
                P("@branch_no", (branchNo ?? "").Trim()), P("@item_no", (itemNo ?? "").Trim()));
        }
    }
}
