using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 机构区域 (t_bd_branch_area): a tree by branch_cls_parent; branch_flag B marks branch areas. A branch's
    /// area is t_bd_branch_info.branch_clsno.
    /// </summary>
    public class BDBranchAreaBll
    {
        private const string Columns = "branch_clsno, branch_clsname, branch_flag, branch_cls_parent, branch_display_flag";

        public bool Exists(string clsNo, string flag)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_area WHERE branch_clsno = @no AND ISNULL(branch_flag, 'B') = @flag",
                P("@no", (clsNo ?? "").Trim()), P("@flag", flag))) > 0;
        }

        /// <summary>True when another area has the name.</summary>
        public bool ExistsBranchClsName(string clsName, string clsNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_area WHERE branch_clsname = @name AND branch_clsno <> @no",
                P("@name", (clsName ?? "").Trim()), P("@no", (clsNo ?? "").Trim()))) > 0;
        }

        public bool IsHaveSubCls(string clsNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_area WHERE branch_cls_parent = @no", P("@no", (clsNo ?? "").Trim()))) > 0;
        }

        public int Insert(t_bd_branch_area model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_branch_area (" + Columns + ") VALUES (@no, @name, @flag, @parent, @display)",
                P("@no", (model.branch_clsno ?? "").Trim()), P("@name", model.branch_clsname), P("@flag", model.branch_flag ?? "B"),
                P("@parent", model.branch_cls_parent ?? ""), P("@display", model.branch_display_flag ?? "1"));
        }

        public int Update(t_bd_branch_area model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_branch_area SET branch_clsname = @name, branch_cls_parent = @parent WHERE branch_clsno = @no",
                P("@no", (model.branch_clsno ?? "").Trim()), P("@name", model.branch_clsname), P("@parent", model.branch_cls_parent ?? ""));
        }

        public int Delete(string clsNo, string flag)
        {
            return DBHelper.ExecuteSql("DELETE FROM t_bd_branch_area WHERE branch_clsno = @no AND ISNULL(branch_flag, 'B') = @flag",
                P("@no", (clsNo ?? "").Trim()), P("@flag", flag));
        }

        /// <summary>The areas under a parent and below it (all areas for ""), has_child 1 for an area with sub-areas (the area tree).</summary>
        public DataTable GetBranchAreaAll(string parentNo)
        {
            return DBHelper.GetData("SELECT " + Columns + ", CASE WHEN EXISTS (SELECT 1 FROM t_bd_branch_area c WHERE c.branch_cls_parent = t_bd_branch_area.branch_clsno) THEN '1' ELSE '0' END AS has_child"
                + " FROM t_bd_branch_area WHERE branch_clsno LIKE @parent ORDER BY branch_clsno", P("@parent", (parentNo ?? "").Trim() + "%"));
        }

        public DataTable GetBranchClsInfo(string clsNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_area WHERE branch_clsno = @no", P("@no", (clsNo ?? "").Trim()));
        }

        /// <summary>The areas whose number or name holds the key (all for "").</summary>
        public DataTable GetBranch(string key)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_area WHERE branch_clsno LIKE @key OR branch_clsname LIKE @key ORDER BY branch_clsno",
                P("@key", "%" + (key ?? "").Trim() + "%"));
        }

        /// <summary>The branches and stores of the area and its sub-areas.</summary>
        public DataTable GetBranchByareaNo(string clsNo)
        {
            return DBHelper.GetData("SELECT branch_no, branch_name, branch_clsno FROM t_bd_branch_info WHERE branch_clsno LIKE @no ORDER BY branch_no",
                P("@no", (clsNo ?? "").Trim() + "%"));
        }

        /// <summary>
        /// The area tree a branch may pick from (has_child 1 for an area with sub-areas): the head office (0000)
        /// all areas, another branch the area it is in.
        /// </summary>
        public PagingBase GetBranchByID(string branchNo, string text, PagingBase page)
        {
            branchNo = (branchNo ?? "").Trim();
            PagingHelper.Fill(page, "SELECT a.branch_clsno, a.branch_clsname, a.branch_cls_parent,"
                + " CASE WHEN EXISTS (SELECT 1 FROM t_bd_branch_area c WHERE c.branch_cls_parent = a.branch_clsno) THEN '1' ELSE '0' END AS has_child"
                + " FROM t_bd_branch_area a WHERE (a.branch_clsno LIKE @text OR a.branch_clsname LIKE @text)"
                + " AND (@branch_no = '' OR @branch_no = '0000' OR a.branch_clsno IN (SELECT b.branch_clsno FROM t_bd_branch_info b WHERE b.branch_no = @branch_no))",
                "branch_clsno", P("@text", "%" + (text ?? "").Trim() + "%"), P("@branch_no", branchNo));
            return page;
        }

        /// <summary>All areas.</summary>
        public DataTable Select()
        {
            return GetBranchAreaAll("");
        }
    }
}
