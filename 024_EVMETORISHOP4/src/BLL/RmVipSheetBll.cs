using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员活动单据 shared by the points-rule, points-gift and cumulative-gift sheets: a master (approve_flag "0" new,
    /// "1" approved, "2" stopped; branch_list the branches, "," joined) and its rows (var_code a goods, class or brand
    /// by the sheet's range_flag I/C/B, var_value the row's value, send_flag "1" for a gift row).
    /// </summary>
    public abstract class RmVipSheetBll<TMaster> where TMaster : new()
    {
        private readonly string _master;
        private readonly string _detail;
        private readonly string[] _columns;

        protected RmVipSheetBll(string master, string detail, params string[] columns)
        {
            _master = master;
            _detail = detail;
            _columns = columns;
        }

        private static string Val(Dictionary<string, string> dic, string key)
        {
            string v;
            return dic != null && dic.TryGetValue(key, out v) && v != null ? v.Trim() : "";
        }

        /// <summary>
        /// The sheet number as stored: the lists show it split by "-" (SIFunctions.FormatSheetNo), and a row's click
        /// hands it on so to their approve, stop, suspend and delete.
        /// </summary>
        protected static string StoredSheetNo(string sheetNo)
        {
            return (sheetNo ?? "").Replace("-", "");
        }

        /// <summary>The list's columns: the master's (m) and its maker's name (o.oper_name).</summary>
        protected virtual string ListColumns { get { return "m.*, o.oper_name"; } }

        public PagingBase GetList(PagingBase pb, Dictionary<string, string> dic)
        {
            var ps = new List<SqlParameter>();
            var sb = new StringBuilder("select " + ListColumns + " from " + _master + " m left join t_sys_operator o on o.oper_id = m.oper_man where 1 = 1");
            Action<string, string, object> add = (c, n, v) => { sb.Append(c); ps.Add(new SqlParameter(n, v)); };
            if (Val(dic, "sheet_no") != "") add(" and m.sheet_no like @no", "@no", "%" + Val(dic, "sheet_no") + "%");
            if (Val(dic, "approve_flag") != "" && Val(dic, "approve_flag") != "ALL") add(" and m.approve_flag = @flag", "@flag", Val(dic, "approve_flag"));
            if (Val(dic, "oper_man") != "") add(" and m.oper_man = @man", "@man", Val(dic, "oper_man"));
            if (Val(dic, "vip_type") != "") add(" and m.vip_type like @vip", "@vip", "%" + Val(dic, "vip_type") + "%");
            if (Val(dic, "oper_date_start") != "") add(" and m.oper_date >= @start", "@start", Convert.ToDateTime(Val(dic, "oper_date_start")).Date);
            if (Val(dic, "oper_date_end") != "") add(" and m.oper_date < @end", "@end", Convert.ToDateTime(Val(dic, "oper_date_end")).Date.AddDays(1));
            DAL.PagingHelper.Fill(pb, sb.ToString(), "sheet_no desc", ps.ToArray());
            return pb;
        }

        public TMaster GetMaster(string sheetNo)
        {
            return RmSql.Model<TMaster>(BdSql.First(RmSql.Query("select * from " + _master + " where sheet_no = @p0", sheetNo)));
        }

        public string GetApproveFlag(string sheetNo)
        {
            return RmSql.Str(RmSql.Scalar("select approve_flag from " + _master + " where sheet_no = @p0", StoredSheetNo(sheetNo)));
        }

        /// <summary>The sheet's rows ("" gives an empty table of the same columns).</summary>
        public DataTable GetDetail(string sheetNo)
        {
            return RmSql.Query("select sheet_no, var_code, var_value, send_flag from " + _detail + " where sheet_no = @p0 order by var_code", sheetNo ?? "");
        }

        /// <summary>
        /// The sheet's rows with the goods (range I: item_no, item_name, prices), class (C: cls_no, cls_name) or brand
        /// (B: brand_no, brand_name) they name; only the range's own columns, which the sheet pages test for.
        /// </summary>
        public DataTable GetDetail(string sheetNo, string rangeFlag)
        {
            return OwnColumns(Named(sheetNo, null), rangeFlag);
        }

        /// <summary>The rows with only the range's own columns of goods (I), class (C) or brand (B).</summary>
        protected static DataTable OwnColumns(DataTable dt, string rangeFlag)
        {
            string[] own;
            switch ((rangeFlag ?? "").Trim().ToUpper())
            {
                case "I": own = new[] { "item_no", "item_name", "sale_price", "in_price" }; break;
                case "C": own = new[] { "cls_no", "cls_name" }; break;
                case "B": own = new[] { "brand_no", "brand_name" }; break;
                default: own = new string[0]; break;
            }
            foreach (string c in new[] { "item_no", "item_name", "sale_price", "in_price", "cls_no", "cls_name", "brand_no", "brand_name" })
            {
                if (Array.IndexOf(own, c) < 0) dt.Columns.Remove(c);
            }
            return dt;
        }

        protected DataTable Named(string sheetNo, string sendFlag)
        {
            return RmSql.Query("select d.sheet_no, d.var_code, d.var_value, d.var_value as price, d.send_flag, i.item_no, i.item_name, i.sale_price, i.price as in_price, c.item_clsno as cls_no, c.item_clsname as cls_name, b.item_brand as brand_no, b.item_brandname as brand_name from " + _detail
                + " d left join t_bd_item_info i on i.item_no = d.var_code left join t_bd_item_cls c on c.item_clsno = d.var_code left join t_bd_item_brand b on b.item_brand = d.var_code where d.sheet_no = @p0 and (@p1 = '' or isnull(d.send_flag, '0') = @p1) order by d.var_code",
                sheetNo, sendFlag ?? "");
        }

        /// <summary>
        /// Saves the sheet and its rows (code from item_no, cls_no, brand_no or var_code; value from var_value or price),
        /// replacing what it had; an approved or stopped sheet is refused. msg is what the sheet pages show either way.
        /// </summary>
        public virtual bool SavaData(TMaster m, DataTable rows, ref string msg)
        {
            string sheetNo = RmSql.Str(typeof(TMaster).GetProperty("sheet_no").GetValue(m, null));
            string flag = GetApproveFlag(sheetNo);
            if (flag == "1" || flag == "2")
            {
                msg = "单据已审核或已终止，不能修改！";
                return false;
            }
            typeof(TMaster).GetProperty("approve_flag").SetValue(m, "0", null);
            var st = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from " + _detail + " where sheet_no = @p0", sheetNo),
                RmSql.St("delete from " + _master + " where sheet_no = @p0", sheetNo),
                RmSql.InsertOf(_master, m, new[] { "sheet_no", "approve_flag" }.Concat(_columns).ToArray())
            };
            Func<DataRow, string, string> s = (r, c) => r.Table.Columns.Contains(c) ? RmSql.Str(r[c]) : "";
            foreach (DataRow r in (rows ?? new DataTable()).Rows)
            {
                if (r.RowState == DataRowState.Deleted) continue;
                string code = new[] { "item_no", "cls_no", "brand_no", "var_code" }.Select(c => s(r, c)).FirstOrDefault(v => v != "");
                if (code == null) continue;
                string value = s(r, "var_value") != "" ? s(r, "var_value") : s(r, "price");
                st.Add(RmSql.St("insert into " + _detail + " (sheet_no, var_code, var_value, send_flag) values (@p0, @p1, @p2, @p3)", sheetNo, code, RmSql.Dec(value), s(r, "send_flag") == "1" ? "1" : "0"));
            }
            if (!RmSql.Tran(st, ref msg)) return false;
            msg = "保存成功!";
            return true;
        }

        /// <summary>Approves a new sheet ("0" to "1"); any other state is refused.</summary>
        public bool ApproveSheet(string sheetNo, string operId)
        {
            return RmSql.Exec("update " + _master + " set approve_flag = '1', confirm_man = @p1, confirm_date = @p2 where sheet_no = @p0 and approve_flag = '0'", StoredSheetNo(sheetNo), operId, DateTime.Now) > 0;
        }

        /// <summary>Stops an approved sheet ("1" to "2").</summary>
        public bool StopSheet(string sheetNo, string operId)
        {
            return RmSql.Exec("update " + _master + " set approve_flag = '2', stop_man = @p1, stop_date = @p2 where sheet_no = @p0 and approve_flag = '1'", StoredSheetNo(sheetNo), operId, DateTime.Now) > 0;
        }

        /// <summary>Deletes a sheet not yet approved.</summary>
        public bool DeleteSheet(string sheetNo)
        {
            if (GetApproveFlag(sheetNo) != "0") return false;
            sheetNo = StoredSheetNo(sheetNo);
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from " + _detail + " where sheet_no = @p0", sheetNo),
                RmSql.St("delete from " + _master + " where sheet_no = @p0", sheetNo)
            }, ref err);
        }

        /// <summary>How many branches the sheet covers.</summary>
        public int IsBranchList(string sheetNo)
        {
            return BdSql.Split(RmSql.Str(RmSql.Scalar("select branch_list from " + _master + " where sheet_no = @p0", StoredSheetNo(sheetNo)))).Length;
        }

        /// <summary>The sheet's branches outside the area manager's area (t_sys_operator.area_no); 0 when he manages them all.</summary>
        public int GetContainBranchList(string operId, string sheetNo)
        {
            string area = RmSql.Str(RmSql.Scalar("select area_no from t_sys_operator where oper_id = @p0", operId));
            string[] branches = BdSql.Split(RmSql.Str(RmSql.Scalar("select branch_list from " + _master + " where sheet_no = @p0", StoredSheetNo(sheetNo))));
            if (branches.Length == 0) return 0;
            var ps = new List<SqlParameter> { new SqlParameter("@area", area + "%") };
            return Convert.ToInt32(DAL.DBHelper.GetSingle("select count(1) from t_bd_branch_info where branch_no in (" + RmSql.In("b", branches, ps) + ") and isnull(branch_clsno, '') not like @area", ps.ToArray()));
        }
    }
}
