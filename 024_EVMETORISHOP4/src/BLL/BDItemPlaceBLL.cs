using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 商品货位 (t_bd_item_place): a branch's shelves and places, a tree by parent_place; status 0 usable.
    /// The items kept on a place are in t_bd_place_item_info.
    /// </summary>
    public class BDItemPlaceBLL
    {
        private const string Columns = "place_no, place_name, parent_place, status, place_desc, branch_no";
        // has_child 1 for a place with places under it (the item place tree expands it)
        private const string HasChild = ", CASE WHEN EXISTS (SELECT 1 FROM t_bd_item_place c WHERE c.parent_place = t_bd_item_place.place_no) THEN '1' ELSE '0' END AS has_child";

        public bool Exists(string placeNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_place WHERE place_no = @no", P("@no", (placeNo ?? "").Trim()))) > 0;
        }

        public DataTable SelectByPlaceNo(string placeNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_place WHERE place_no = @no", P("@no", (placeNo ?? "").Trim()));
        }

        /// <summary>The branch's top places (no parent).</summary>
        public DataTable SelectByBranchNo(string branchNo)
        {
            return DBHelper.GetData("SELECT " + Columns + HasChild + " FROM t_bd_item_place WHERE branch_no = @branch_no AND ISNULL(parent_place, '') = '' ORDER BY place_no",
                P("@branch_no", (branchNo ?? "").Trim()));
        }

        public DataTable SelectByParentPlace(string parentPlace)
        {
            return DBHelper.GetData("SELECT " + Columns + HasChild + " FROM t_bd_item_place WHERE parent_place = @parent ORDER BY place_no", P("@parent", (parentPlace ?? "").Trim()));
        }

        /// <summary>The places under a place, at any depth (a place with any is not deleted).</summary>
        public DataTable SelectAllItemPlaceByParentPlace(string placeNo)
        {
            DataTable all = null;
            var pending = new Queue<string>(new[] { (placeNo ?? "").Trim() });
            while (pending.Count > 0)
            {
                DataTable children = SelectByParentPlace(pending.Dequeue());
                foreach (DataRow r in children.Rows) pending.Enqueue(Str(r["place_no"]));
                if (all == null) all = children; else foreach (DataRow r in children.Rows) all.Rows.Add(r.ItemArray);
            }
            return all;
        }

        /// <summary>The items kept on the place (t_bd_place_item_info).</summary>
        public DataTable SelectImStockInfo(string placeNo)
        {
            return new BDPlaceItemInfoBll().GetPlaceStockInfo(placeNo);
        }

        /// <summary>The numbers of the list that are places already.</summary>
        public List<string> FindPlaceNosWithNos(string[] placeNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT place_no FROM t_bd_item_place WHERE place_no IN (" + In("p", placeNos ?? new string[0], ps) + ")", ps.ToArray())
                .Rows.Cast<DataRow>().Select(r => Str(r["place_no"])).ToList();
        }

        private static KeyValuePair<string, SqlParameter[]> InsertStatement(t_bd_item_place m)
        {
            return new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_item_place (" + Columns + ") VALUES (@no, @name, @parent, @status, @desc, @branch_no)", new[]
            {
                P("@no", (m.place_no ?? "").Trim()), P("@name", m.place_name), P("@parent", (m.parent_place ?? "").Trim()), P("@status", m.status ?? "0"),
                P("@desc", m.place_desc), P("@branch_no", (m.branch_no ?? "").Trim()),
            });
        }

        public int Insert(t_bd_item_place model)
        {
            return DBHelper.ExecuteSqlTran(new[] { InsertStatement(model) });
        }

        /// <summary>Saves the imported places all together (none when one fails).</summary>
        public int BatchInsert(List<t_bd_item_place> places)
        {
            return DBHelper.ExecuteSqlTran((places ?? new List<t_bd_item_place>()).Select(InsertStatement).ToList());
        }

        public int Update(t_bd_item_place model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_item_place SET place_name = @name, parent_place = @parent, status = @status, place_desc = @desc, branch_no = @branch_no WHERE place_no = @no",
                P("@no", (model.place_no ?? "").Trim()), P("@name", model.place_name), P("@parent", (model.parent_place ?? "").Trim()), P("@status", model.status ?? "0"),
                P("@desc", model.place_desc), P("@branch_no", (model.branch_no ?? "").Trim()));
        }

        public int Delete(string placeNo)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_place WHERE place_no = @no", P("@no", (placeNo ?? "").Trim()));
        }

        /// <summary>The login's branch condition: the head office sees every branch, another branch its own places.</summary>
        private static string BranchWhere(string loginBranchNo, List<SqlParameter> ps)
        {
            string login = (loginBranchNo ?? "").Trim();
            if (login.Length == 0 || login == "0000") return "";
            ps.Add(P("@login", (login.Length > 4 ? login.Substring(0, 4) : login) + "%"));
            return " AND p.branch_no LIKE @login";
        }

        private const string PageSelect = "SELECT p.place_no, p.place_name, p.parent_place, p.status, p.place_desc, p.branch_no, b.branch_name"
            + " FROM t_bd_item_place p LEFT JOIN t_bd_branch_info b ON b.branch_no = p.branch_no WHERE 1 = 1";

        /// <summary>A shelf's places (or the places whose number or name holds the key), one page.</summary>
        public PagingBase GetPlaceByID(string placeNo, string query, string loginBranchNo, string operId, bool isAreaOper, string areaNo, string tradeType, PagingBase page)
        {
            var ps = new List<SqlParameter> { P("@no", (placeNo ?? "").Trim()), P("@like", "%" + (placeNo ?? "").Trim() + "%") };
            PagingHelper.Fill(page, PageSelect + " AND (p.parent_place = @no OR p.place_no LIKE @like OR p.place_name LIKE @like)" + BranchWhere(loginBranchNo, ps),
                "place_no", ps.ToArray());
            return page;
        }

        /// <summary>The places of a branch (every branch for ""), one page.</summary>
        public PagingBase GetPlaceByBranchNo(string branchNo, string query, string loginBranchNo, string operId, bool isAreaOper, string areaNo, string tradeType, PagingBase page)
        {
            var ps = new List<SqlParameter> { P("@branch_no", (branchNo ?? "").Trim() + "%") };
            PagingHelper.Fill(page, PageSelect + " AND p.branch_no LIKE @branch_no" + BranchWhere(loginBranchNo, ps), "place_no", ps.ToArray());
            return page;
        }

        /// <summary>The places under a place (all places for ""), one page, with their branch's area and has_child 1 for a place with places under it (the place picker's tree).</summary>
        public PagingBase GetPlaceByQuery(string parentPlace, string text, PagingBase page)
        {
            PagingHelper.Fill(page, PageSelect.Replace(" FROM", ", b.branch_clsno, CASE WHEN EXISTS (SELECT 1 FROM t_bd_item_place c WHERE c.parent_place = p.place_no) THEN '1' ELSE '0' END AS has_child FROM") + " AND (@parent = '' OR p.parent_place = @parent OR p.place_no = @parent)", "place_no", P("@parent", (parentPlace ?? "").Trim()));
            return page;
        }
    }
}
