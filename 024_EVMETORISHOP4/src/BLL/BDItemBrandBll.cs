using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 商品品牌 (t_bd_item_brand): a tree by brand_parent; top brands carry 2-character numbers, sub-brands more.
    /// </summary>
    public class BDItemBrandBll
    {
        private const string Columns = "item_brand, item_brandname, item_flag, brand_parent, display_flag, return_rate, comp_rate, licence_type";
        private const string HasChild = ", CASE WHEN EXISTS (SELECT 1 FROM t_bd_item_brand c WHERE c.brand_parent = t_bd_item_brand.item_brand) THEN '1' ELSE '0' END AS has_child";

        public bool Exists(string brandNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_brand WHERE item_brand = @item_brand",
                P("@item_brand", (brandNo ?? "").Trim()))) > 0;
        }

        public string getBrandName(string brandNo)
        {
            return Str(DBHelper.GetSingle("SELECT item_brandname FROM t_bd_item_brand WHERE item_brand = @item_brand", P("@item_brand", (brandNo ?? "").Trim())));
        }

        public DataTable getBrandInfo(string brandNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_brand WHERE item_brand = @item_brand", P("@item_brand", (brandNo ?? "").Trim()));
        }

        /// <summary>The brands of the operator's grant under a parent ("" for the top brands); has_child 1 for a brand with brands under it (the brand trees expand it).</summary>
        public DataTable SelectBrandList(string grant, string parentNo)
        {
            var ps = new List<SqlParameter> { P("@parent", (parentNo ?? "").Trim()) };
            return DBHelper.GetData("SELECT " + Columns + HasChild + " FROM t_bd_item_brand WHERE ISNULL(brand_parent, '') = @parent AND " + Grant("item_brand", grant, "g", ps)
                + " ORDER BY item_brand", ps.ToArray());
        }

        /// <summary>The granted brands whose number or name is like the pattern ("%text%").</summary>
        public DataTable SelectBrand(string grant, string pattern)
        {
            var ps = new List<SqlParameter> { P("@text", string.IsNullOrEmpty(pattern) ? "%" : pattern) };
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_brand WHERE (item_brand LIKE @text OR item_brandname LIKE @text) AND "
                + Grant("item_brand", grant, "g", ps) + " ORDER BY item_brand", ps.ToArray());
        }

        public DataTable SelectBrand(string grant)
        {
            return SelectBrand(grant, "%");
        }

        public DataTable SelectMoreBrand(string pattern)
        {
            return SelectBrand("", pattern);
        }

        /// <summary>The brands an operator is granted (SYSOperatorBll.GetItemBrandDataGrant), under a parent.</summary>
        public DataTable SelectBrandByOperDataGrant(string operId, string parentNo)
        {
            string grant = new SYSOperatorBll().GetItemBrandDataGrant(operId);
            var ps = new List<SqlParameter>();
            string sql = "SELECT " + Columns + HasChild + " FROM t_bd_item_brand WHERE " + Grant("item_brand", grant, "g", ps);
            if (!string.IsNullOrEmpty(parentNo))
            {
                sql += " AND brand_parent = @parent";
                ps.Add(P("@parent", parentNo.Trim()));
            }
            return DBHelper.GetData(sql + " ORDER BY item_brand", ps.ToArray());
        }

        /// <summary>Adds the brand under its parent ("" a top brand), or renames it when it exists.</summary>
        public bool Save(string brandNo, string brandName, string parentNo)
        {
            var ps = new[] { P("@item_brand", (brandNo ?? "").Trim()), P("@item_brandname", (brandName ?? "").Trim()), P("@brand_parent", (parentNo ?? "").Trim()) };
            if (DBHelper.ExecuteSql("UPDATE t_bd_item_brand SET item_brandname = @item_brandname WHERE item_brand = @item_brand", ps) > 0)
            {
                return true;
            }
            return DBHelper.ExecuteSql("INSERT INTO t_bd_item_brand (item_brand, item_brandname, item_flag, brand_parent, display_flag, comp_rate) "
                + "VALUES (@item_brand, @item_brandname, '0', @brand_parent, '1', 0)", PagingHelper.Copy(ps)) > 0;
        }

        /// <summary>Deletes the brand; false (nothing deleted) while items or sub-brands use it.</summary>
        public bool Delete(string brandNo)
        {
            var no = P("@item_brand", (brandNo ?? "").Trim());
            if (Convert.ToInt32(DBHelper.GetSingle("SELECT (SELECT COUNT(1) FROM t_bd_item_info WHERE item_brand = @item_brand) + (SELECT COUNT(1) FROM t_bd_item_brand WHERE brand_parent = @item_brand)", no)) > 0)
            {
                return false;
            }
            return DBHelper.ExecuteSql("DELETE FROM t_bd_item_brand WHERE item_brand = @item_brand", P("@item_brand", (brandNo ?? "").Trim())) > 0;
        }

        /// <summary>The top brands (厂家) for the operator's grant page.</summary>
        public DataTable SelectOneItemBrand()
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_item_brand WHERE ISNULL(brand_parent, '') = '' ORDER BY item_brand");
        }

        /// <summary>True when some brand number has 6 characters or more.</summary>
        public bool IsHave6bitBrandNo()
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_brand WHERE LEN(item_brand) >= 6")) > 0;
        }

        /// <summary>True when some top brand has sub-brands.</summary>
        public bool IsHaveSubBrandForTopBrand()
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_brand WHERE ISNULL(brand_parent, '') <> ''")) > 0;
        }

        /// <summary>True when every top brand number has 2 characters.</summary>
        public bool IsOnlyHave2bitBrandNo()
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_item_brand WHERE ISNULL(brand_parent, '') = '' AND LEN(item_brand) <> 2")) == 0;
        }

        /// <summary>
        /// The branch areas (t_bd_branch_area) the operator may pick: an area operator his area and below, the head
        /// office all of them (columns branch_clsno, branch_clsname, branch_cls_parent).
        /// </summary>
        public DataTable SelectArea(string text, string operId, string branchNo, bool isAreaOper, string areaNo)
        {
            string area = isAreaOper ? (areaNo ?? "").Trim() : "";
            return DBHelper.GetData("SELECT branch_clsno, branch_clsname, branch_cls_parent FROM t_bd_branch_area WHERE branch_clsno LIKE @area"
                + " AND (branch_clsno LIKE @text OR branch_clsname LIKE @text) ORDER BY branch_clsno",
                P("@area", area + "%"), P("@text", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>The print settings of the items of a brand and its sub-brands.</summary>
        public DataTable GetItemPrintInfoByBrand(string brandNo)
        {
            return BDItemInfoBll.ItemPrintInfo("i.item_brand LIKE @p", P("@p", (brandNo ?? "").Trim() + "%"));
        }
    }
}
