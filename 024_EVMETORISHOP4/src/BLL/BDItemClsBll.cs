using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 商品类别 (t_bd_item_cls): a tree by cls_parent, the child's number starting with its parent's.
    /// </summary>
    public class BDItemClsBll
    {
        private const string Columns = "item_clsno, item_clsname, item_flag, cls_parent, display_flag, return_rate, comp_rate,"
            + " CASE WHEN EXISTS (SELECT 1 FROM t_bd_item_cls k WHERE k.cls_parent = t_bd_item_cls.item_clsno) THEN '1' ELSE '0' END AS has_child";

        /// <summary>True when the class exists with the item flag (0: 商品类别).</summary>
        public bool Exists(string clsNo, string itemFlag)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_cls WHERE item_clsno = @item_clsno AND ISNULL(item_flag, '0') = @item_flag",
                P("@item_clsno", (clsNo ?? "").Trim()), P("@item_flag", itemFlag ?? "0"))) > 0;
        }

        public string GetClsName(string clsNo)
        {
            return Str(DBHelper.GetSingle("SELECT item_clsname FROM t_bd_item_cls WHERE item_clsno = @item_clsno", P("@item_clsno", (clsNo ?? "").Trim())));
        }

        public DataTable GetClsInfo(string clsNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_cls WHERE item_clsno = @item_clsno", P("@item_clsno", (clsNo ?? "").Trim()));
        }

        /// <summary>The granted classes under a parent ("" for the top classes).</summary>
        public DataTable SelectByParentNo(string parentNo, string grant)
        {
            var ps = new List<SqlParameter> { P("@parent", (parentNo ?? "").Trim()) };
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_cls WHERE ISNULL(cls_parent, '') = @parent AND "
                + Grant("item_clsno", grant, "g", ps) + " ORDER BY item_clsno", ps.ToArray());
        }

        /// <summary>The granted classes whose number or name holds the key word (for the dynamic picker).</summary>
        public DataTable SelectByParentNoPD(string grant, string keyWord)
        {
            var ps = new List<SqlParameter> { P("@text", "%" + (keyWord ?? "").Trim() + "%") };
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_cls WHERE (item_clsno LIKE @text OR item_clsname LIKE @text) AND "
                + Grant("item_clsno", grant, "g", ps) + " ORDER BY item_clsno", ps.ToArray());
        }

        /// <summary>The classes granted to the operator (SYSOperatorBll.GetItemClsDataGrant).</summary>
        public DataTable SelectClsByOperDataGrant(string operId)
        {
            string grant = new SYSOperatorBll().GetItemClsDataGrant(operId);
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_cls WHERE " + Grant("item_clsno", grant, "g", ps) + " ORDER BY item_clsno", ps.ToArray());
        }

        /// <summary>Adds the class under its parent ("" a top class), or renames it when it exists.</summary>
        public bool Save(string clsNo, string clsName, string parentNo)
        {
            var ps = new[] { P("@item_clsno", (clsNo ?? "").Trim()), P("@item_clsname", (clsName ?? "").Trim()), P("@cls_parent", (parentNo ?? "").Trim()) };
            if (DBHelper.ExecuteSql("UPDATE t_bd_item_cls SET item_clsname = @item_clsname WHERE item_clsno = @item_clsno", ps) > 0)
            {
                return true;
            }
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_cls (item_clsno, item_clsname, item_flag, cls_parent, display_flag, comp_rate) "
                + "VALUES (@item_clsno, @item_clsname, '0', @cls_parent, '1', 0)", PagingHelper.Copy(ps)) > 0;
        }

        /// <summary>Deletes the class; false (nothing deleted) while items or sub-classes use it.</summary>
        public bool Delete(string clsNo)
        {
            var no = P("@item_clsno", (clsNo ?? "").Trim());
            if (Convert.ToInt32(DBHelper.GetSingle("SELECT (SELECT COUNT(1) FROM t_bd_item_info WHERE item_clsno = @item_clsno) + (SELECT COUNT(1) FROM t_bd_item_cls WHERE cls_parent = @item_clsno)", no)) > 0)
            {
                return false;
            }
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_cls WHERE item_clsno = @item_clsno", P("@item_clsno", (clsNo ?? "").Trim())) > 0;
        }

        /// <summary>The top classes (大类).</summary>
        public DataTable SelectOneItemCls()
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_cls WHERE ISNULL(cls_parent, '') = '' ORDER BY item_clsno");
        }

        public DataTable SelectBigItemCls()
        {
            return SelectOneItemCls();
        }

        /// <summary>The granted classes whose number or name holds the text.</summary>
        public DataTable SelectTable(string text, string grant)
        {
            return SelectByParentNoPD(grant, text);
        }

        /// <summary>The print settings of the items of a class and its sub-classes.</summary>
        public DataTable GetItemPrintInfoByCls(string clsNo)
        {
            return BDItemInfoBll.ItemPrintInfo("i.item_clsno LIKE @p", P("@p", (clsNo ?? "").Trim() + "%"));
        }

        /// <summary>The class picker: granted classes under the tree's class whose number or name holds the text, one page.</summary>
        public void Select(string parentNo, string text, PagingBase page, string grant)
        {
            var ps = new List<SqlParameter> { P("@parent", (parentNo ?? "").Trim() + "%"), P("@text", "%" + (text ?? "").Trim() + "%") };
            PagingHelper.Fill(page, "SELECT " + Columns + " FROM t_bd_item_cls WHERE item_clsno LIKE @parent AND (item_clsno LIKE @text OR item_clsname LIKE @text) AND "
                + Grant("item_clsno", grant, "g", ps), "item_clsno", ps.ToArray());
        }

        /// <summary>The WeChat shop's classes (t_bd_item_cls_weixin) whose number or name holds the text, one page.</summary>
        public void SelectWOrder(string parentNo, string text, PagingBase page)
        {
            PagingHelper.Fill(page, "SELECT item_clsno, item_clsname FROM t_bd_item_cls_weixin WHERE item_clsno LIKE @text OR item_clsname LIKE @text", "item_clsno",
                P("@text", "%" + (text ?? "").Trim() + "%"));
        }
    }
}
