using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>货位商品 (t_bd_place_item_info): the items kept on a place (t_bd_item_place).</summary>
    public class BDPlaceItemInfoBll
    {
        /// <summary>True when the place is on file and usable (status 0).</summary>
        public bool Exists(string placeNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_place WHERE place_no = @no AND ISNULL(status, '0') = '0'",
                P("@no", (placeNo ?? "").Trim()))) > 0;
        }

        public DataTable GetPlaceStockInfo(string placeNo)
        {
            return DBHelper.GetData("SELECT s.place_no, s.item_no, i.item_name, i.unit_no, i.item_size, s.branch_no FROM t_bd_place_item_info s"
                + " LEFT JOIN t_bd_item_info i ON i.item_no = s.item_no WHERE s.place_no = @no ORDER BY s.item_no", P("@no", (placeNo ?? "").Trim()));
        }

        /// <summary>Puts the items of one place on another as well (those not there yet), in the target place's branch.</summary>
        public int CopyPlaceStockInfo(string basePlaceNo, string targetPlaceNo)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_place_item_info (place_no, item_no, branch_no)"
                + " SELECT @target, s.item_no, ISNULL((SELECT MAX(p.branch_no) FROM t_bd_item_place p WHERE p.place_no = @target), s.branch_no) FROM t_bd_place_item_info s"
                + " WHERE s.place_no = @base AND NOT EXISTS (SELECT 1 FROM t_bd_place_item_info t WHERE t.place_no = @target AND t.item_no = s.item_no)",
                P("@base", (basePlaceNo ?? "").Trim()), P("@target", (targetPlaceNo ?? "").Trim()));
        }
    }
}
