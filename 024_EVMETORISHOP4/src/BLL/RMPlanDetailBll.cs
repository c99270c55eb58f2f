using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 促销方案参数 (t_rm_plan_detail: row_id, rule_para ITEMn/CLSn/BRANDn for the range, Tn/Rn/Gn for thresholds,
    /// results and groups, rule_val the value) and the goods, classes and brands they name.
    /// </summary>
    public class RMPlanDetailBll
    {
        private const string DetailSql = "select d.plan_no, d.row_id, d.rule_para, d.rule_val, d.stop_flag, i.item_no, i.item_subno, i.item_name, i.unit_no, i.sale_price, c.item_clsno, c.item_clsname, p.item_brand as brand_no, p.item_brandname as brand_name from t_rm_plan_detail d left join t_bd_item_info i on d.rule_para like 'ITEM%' and i.item_no = d.rule_val left join t_bd_item_cls c on d.rule_para like 'CLS%' and c.item_clsno = d.rule_val left join t_bd_item_brand p on d.rule_para like 'BRAND%' and p.item_brand = d.rule_val";

        /// <summary>The plan's parameters (an empty table of the same columns for "").</summary>
        public DataTable GetDetail(string planNo)
        {
            return RmSql.Query("select plan_no, row_id, rule_para, rule_val, stop_flag from t_rm_plan_detail where plan_no = @p0 order by row_id, rule_para", planNo ?? "");
        }

        /// <summary>The parameters with the goods (item_no, item_name), class or brand (brand_no, brand_name) each names.</summary>
        public DataTable GetDetail(string planNo, string ruleNo, string rangeFlag)
        {
            return RmSql.Query(DetailSql + " where d.plan_no = @p0 order by d.row_id, d.rule_para", planNo);
        }

        public DataTable GetWOGvListInfo(string planNo)
        {
            return GetDetail(planNo, null, null);
        }

        /// <summary>The plan's goods rows (ITEM parameters) with their quantity (item_number) and picture.</summary>
        public DataTable GetMuInfo(string planNo)
        {
            return RmSql.Query("select d.row_id, i.item_no, i.item_name, i.unit_no, i.sale_price, i.item_picture, isnull((select max(q.rule_val) from t_rm_plan_detail q where q.plan_no = d.plan_no and q.row_id = d.row_id and q.rule_para like 'T%'), '1') as item_number from t_rm_plan_detail d join t_bd_item_info i on i.item_no = d.rule_val where d.plan_no = @p0 and d.rule_para like 'ITEM%' order by d.row_id", planNo);
        }

        public DataTable GetbrandData(string planNo, string ruleNo, string rangeFlag)
        {
            return RmSql.Query(DetailSql + " where d.plan_no = @p0 and d.rule_para like 'BRAND%' order by d.row_id", planNo);
        }

        public DataTable Getbarcodeitem(string planNo)
        {
            return RmSql.Query(DetailSql + " where d.plan_no = @p0 and d.rule_para like 'ITEM%' order by d.row_id", planNo);
        }

        /// <summary>The plan's excluded goods (t_rm_plan_exceptgoods).</summary>
        public DataTable GetExtItemInfo(string planNo)
        {
            return RmSql.Query("select i.item_no, i.item_subno, i.item_name, i.sale_price from t_rm_plan_exceptgoods e join t_bd_item_info i on i.item_no = e.item_no where e.plan_no = @p0 order by i.item_no", planNo);
        }

        public bool ExsitGoods(string itemNo)
        {
            return RmSql.Any("select 1 from t_bd_item_info where item_no = @p0", itemNo);
        }

        /// <summary>The branches the login may use (dic loginBranchNo; an area login its area's, dic areaNo).</summary>
        public DataTable GetAllBranchInfo(Dictionary<string, string> dic)
        {
            string area;
            if (dic != null && dic.TryGetValue("areaNo", out area) && !string.IsNullOrEmpty(area))
            {
                return RmSql.Query("select branch_no, branch_name from t_bd_branch_info where branch_clsno like @p0 order by branch_no", area + "%");
            }
            return RmSql.Query("select branch_no, branch_name from t_bd_branch_info order by branch_no");
        }

        /// <summary>
        /// The plan's goods, classes or brands for the partial stop (code, name, stop_flag), by code or name text;
        /// selectType "1" only those stopped, "0" only those running.
        /// </summary>
        private DataTable Parts(string planNo, string prefix, string nameSql, string text, string selectType)
        {
            return RmSql.Query("select d.rule_val as code, " + nameSql + " as name, isnull(d.stop_flag, '0') as stop_flag from t_rm_plan_detail d where d.plan_no = @p0 and d.rule_para like @p1 and (@p2 = '' or d.rule_val like @p2 or " + nameSql + " like @p2) and (@p3 not in ('0', '1') or isnull(d.stop_flag, '0') = @p3) order by d.rule_val",
                planNo, prefix + "%", string.IsNullOrEmpty(text) ? "" : "%" + text + "%", selectType ?? "");
        }

        public DataTable GetPromotionItemAndNo(string planNo, string text, string selectType)
        {
            return Parts(planNo, "ITEM", "(select item_name from t_bd_item_info where item_no = d.rule_val)", text, selectType);
        }

        public DataTable GetPromotionClsAndNo(string planNo, string text, string selectType)
        {
            return Parts(planNo, "CLS", "(select item_clsname from t_bd_item_cls where item_clsno = d.rule_val)", text, selectType);
        }

        public DataTable GetPromotionBrandAndNo(string planNo, string text, string selectType)
        {
            return Parts(planNo, "BRAND", "(select item_brandname from t_bd_item_brand where item_brand = d.rule_val)", text, selectType);
        }

        /// <summary>Stops (partial stop) the plan's goods, classes or brands (type ITEM/CLS/BRAND) of the codes.</summary>
        public bool Update_PromotionStopflag(string planNo, string type, List<string> codes, ref string err)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@plan", planNo), new SqlParameter("@type", type + "%") };
            string list = RmSql.In("c", codes, ps);
            try
            {
                DAL.DBHelper.ExecuteSql("update t_rm_plan_detail set stop_flag = '1' where plan_no = @plan and rule_para like @type and rule_val in (" + list + ")", ps.ToArray());
                return true;
            }
            catch (SqlException e)
            {
                err = e.Message;
                return false;
            }
        }
    }
}
