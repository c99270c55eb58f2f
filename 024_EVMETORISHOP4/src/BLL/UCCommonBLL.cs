/*
 * Turns a picker's kind into one paged query of base data. The kind is the name of the UCType
 * value, and the three public entry points all hand it to Select. General-code kinds read
 * t_bd_base_code, optionally narrowed to one type_no. Every other kind is looked up in a fixed
 * table of sources, which is built once and only read afterwards. Select then wraps the base query
 * in a code-or-name filter when the user has typed text. Finally it numbers the rows by code, so
 * that PagingHelper can page them by rownum.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EVMETOR.Common;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 基础代码选择: the pickers of base data (operators, suppliers and customers, item classes and brands,
    /// stores and warehouses, areas, roles, member levels, items, payment ways, salesmen, visit subjects, member goods, members,
    /// general codes). Each page of
    /// a picker has the columns rownum, code, name, memo (the pickers read them by position; the member level
    /// page of CommonPage_UCBaseCode (MemberGrade) reads code and name first, so it gets no rownum). With
    /// flag "Y" (the picker's query button) the query text filters codes and names, else the code typed in
    /// the field does. A picker of another kind is refused.
    /// </summary>
    public static class UCCommonBLL
    {
        /// <summary>
        /// One picker's data: Table is a table name or a whole derived table, and Code and Name are
        /// its columns, aliased to code and name. Where is a fixed condition pasted after "where",
        /// with "1 = 1" meaning every row.
        /// </summary>
        private sealed class Source
        {
            public string Table;
            public string Code;
            public string Name;
            public string Where;
        }

        /// <summary>
        /// Built once, when the class is first used, and only read by Select. Keys are matched
        /// case-sensitively against the UCType name.
        /// </summary>
        private static readonly Dictionary<string, Source> Sources = Build();

        private static Dictionary<string, Source> Build()
        {
            var sources = new Dictionary<string, Source>();
            // Assigns through the indexer, so a kind listed under two sources keeps the later one
            // instead of throwing.
            Action<Source, string[]> add = (source, kinds) => { foreach (string kind in kinds) sources[kind] = source; };
            add(new Source { Table = "t_sys_operator", Code = "oper_id", Name = "oper_name", Where = "1 = 1" },
                new[] { "User", "Oper", "员工", "经手人", "当前经办人", "当前收单员", "EmpInfo", "Control_WebControlBaseCode_Usr", "Control_WebControlBaseCode_Emp",
                    "Control_WebControlBaseCode_Clerk", "BasicCode_Worker", "BasicCode_ApproveUser" });
            // The same table serves suppliers (supcust_flag 'S'), customers ('C', next source) and
            // both together (no flag filter).
            add(new Source { Table = "t_bd_supcust_info", Code = "supcust_no", Name = "sup_name", Where = "supcust_flag = 'S'" },
                new[] { "Supplier", "供应商", "Vend", "Control_WebControlBaseCode_Vendor", "BasicCode_Vendor" });
            add(new Source { Table = "t_bd_supcust_info", Code = "supcust_no", Name = "sup_name", Where = "supcust_flag = 'C'" },
                new[] { "Custom", "Cust", "Cust_new", "客户", "ALLCustom", "Control_WebControlBaseCode_Customer", "WholesaleSaleCust", "ByCondWholesaleSaleCust" });
            add(new Source { Table = "t_bd_supcust_info", Code = "supcust_no", Name = "sup_name", Where = "1 = 1" },
                new[] { "SupplierOrCustom", "供应商或客户", "供应商客户", "SupOrCus", "Control_WebControlBaseCode_SupplierOrCustomer", "Handler" });
            add(new Source { Table = "t_bd_item_cls", Code = "item_clsno", Name = "item_clsname", Where = "1 = 1" },
                new[] { "ItemCls", "ItemClass", "商品类别", "Control_WebControlBaseCode_StcClass", "BasicCode_StcClass" });
            add(new Source { Table = "t_bd_item_brand", Code = "item_brand", Name = "item_brandname", Where = "1 = 1" },
                new[] { "TrandMark", "ItemBrand", "品牌", "Control_WebControlBaseCode_Brand" });
            // Branch codes exactly four characters long are the branches proper. Longer codes, for
            // example six characters, go only to the warehouse kinds below.
            add(new Source { Table = "t_bd_branch_info", Code = "branch_no", Name = "branch_name", Where = "len(branch_no) = 4" },
                new[] { "Branch", "BranchInfo", "BranchBase", "BRANCHNO", "BranchList", "Control_WebControlBaseCode_Branch", "Control_WebControlBaseCode_Store" });
            add(new Source { Table = "t_bd_branch_info", Code = "branch_no", Name = "branch_name", Where = "len(branch_no) > 4" },
                new[] { "StoreHouse", "当前仓库", "BranchStm" });
            add(new Source { Table = "t_bd_branch_area", Code = "branch_clsno", Name = "branch_clsname", Where = "1 = 1" },
                new[] { "BranchArea", "分店区域", "当前分店区域", "BasicCode_Area" });
            add(new Source { Table = "t_sys_role", Code = "role_id", Name = "role_name", Where = "1 = 1" },
                new[] { "Role", "角色", "SysfrmRole", "Control_WebControlBaseCode_Role" });
            add(new Source { Table = "t_rm_vip_type", Code = "type_id", Name = "type_name", Where = "1 = 1" },
                new[] { "VipType", "VipTypeAll", "MemberGrade", "会员等级", "VipGrade", "VipGrade_new", "Control_WebControlBaseCode_MemberType",
                    "Control_WebControlBaseCode_MemberTypeAll", "ControlSPMemberType" });
            add(new Source { Table = "t_bd_item_info", Code = "item_no", Name = "item_name", Where = "1 = 1" },
                new[] { "Item", "ItemNo", "ItemInfo", "Control_WebControlBaseCode_Item" });
            add(new Source { Table = "t_bd_payment_info", Code = "pay_way", Name = "pay_name", Where = "1 = 1" },
                new[] { "PaymentType", "IPayMode" });
            add(new Source { Table = "t_rm_saleman", Code = "sale_id", Name = "sale_name", Where = "1 = 1" },
                new[] { "Saleman" });
            add(new Source { Table = "t_rm_vip_visit_master", Code = "visit_subjectno", Name = "visit_subject", Where = "1 = 1" },
                new[] { "VisitSubject" });
            // The derived table lists each member-good item once. Its left join keeps an item
            // whose t_bd_item_info row is gone, with a null name.
            add(new Source { Table = "(select distinct g.item_no, i.item_name from t_rm_vip_good g left join t_bd_item_info i on i.item_no = g.item_no) v", Code = "item_no", Name = "item_name", Where = "1 = 1" },
                new[] { "VipItemInfo" });
            add(new Source { Table = "t_rm_vip_info", Code = "card_id", Name = "vip_name", Where = "1 = 1" },
                new[] { "VipInfo" });
            return sources;
        }

        public static PagingBase GetBaseCode(UCType ucType, PageType pageType, string branchNo, string code, string flag, string query, string operId, string tradeType,
            string isVipOnly, PagingBase page, Dictionary<string, string> conditions)
        {
            // Passes no code type, so general-code kinds return every type_no.
            return Select(ucType, string.Empty, code, flag, query, page);
        }

        /// <summary>As above; classNo narrows general codes to their kind (type_no).</summary>
        public static PagingBase GetBaseCode(UCType ucType, PageType pageType, string branchNo, string code, string flag, string query, string operId, string tradeType,
            PagingBase page, string classNo, Dictionary<string, string> conditions)
        {
            // classNo becomes the type_no filter, which only the general-code branch of Select
            // reads.
            return Select(ucType, classNo, code, flag, query, page);
        }

        /// <summary>The general codes (t_bd_base_code) of one kind (cid), or of the picker's kind.</summary>
        public static PagingBase GetBaseCodeByBasicCode(UCType ucType, PageType pageType, string branchNo, string code, string flag, string query, string operId,
            PagingBase page, string codeType)
        {
            // Always queries general codes, whatever the picker's kind, with codeType as the
            // type_no filter. An empty codeType lists every kind.
            return Select(UCType.Code, codeType, code, flag, query, page);
        }

        private static PagingBase Select(UCType ucType, string codeType, string code, string flag, string query, PagingBase page)
        {
            // The enum name is the lookup key. This is why enum members with Chinese names, such
            // as 代码, work directly.
            string kind = ucType.ToString();
            var param = new List<SqlParameter>();
            string sql;
            Source source;
            // For example, ProCode3 becomes kind "Code" with type_no "S3".
            if (kind.StartsWith("ProCode")) { codeType = "S" + kind.Substring(7); kind = "Code"; } // 商品扩展属性 N: its general codes, type_no SN
            if (kind == "Code" || kind == "代码" || kind == "BasicCode" || kind == "GroupBasicCode")
            {
                // An empty @type_no makes the first test true, so all kinds come back. A null
                // codeType is sent as empty for that reason.
                sql = "select code_id as code, code_name as name, type_no as memo from t_bd_base_code where (@type_no = '' or type_no = @type_no)";
                param.Add(new SqlParameter("@type_no", codeType ?? string.Empty));
            }
            else if (Sources.TryGetValue(kind, out source))
            {
                // Unlike the general-code query, memo is always an empty string here. Every page
                // therefore still has the same four columns.
                sql = "select " + source.Code + " as code, " + source.Name + " as name, '' as memo from " + source.Table + " where " + source.Where;
            }
            else
            {
                // An unknown kind fails here, before any query is run.
                throw new NotSupportedException("基础代码选择不支持: " + kind);
            }
            // With flag "Y" the query box is used and the code typed in the field is ignored.
            // Without it, the opposite holds.
            string text = flag == "Y" ? query : code;
            if (!string.IsNullOrEmpty(text))
            {
                // The base query is wrapped first, so one filter on the aliases code and name
                // works for both query shapes.
                sql = "select * from (" + sql + ") c where (c.code like @text or c.name like @text)";
                // With flag "Y" the text matches anywhere: "01" becomes "%01%". Otherwise it must
                // be a prefix: "01" becomes "01%".
                param.Add(new SqlParameter("@text", (flag == "Y" ? "%" : string.Empty) + text + "%"));
            }
            // kind is still the enum name at this point; ProCode kinds were rewritten to "Code"
            // above, so they never reach this branch.
            if (kind == "MemberGrade")
            {
                PagingHelper.Fill(page, sql, "code", param.ToArray());
            }
            else
            {
                // Numbers the rows by code from 1 and pages by that number. Page order therefore
                // follows code, even across pages.
                PagingHelper.Fill(page, "select row_number() over (order by code) as rownum, s.* from (" + sql + ") s", "rownum", param.ToArray());
            }
            return page;
        }
    }
}
