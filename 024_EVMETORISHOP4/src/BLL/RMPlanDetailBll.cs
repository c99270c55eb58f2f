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

        /// <summary>
        /// The plan's rows as the promotion grid of the rule and range shows them: one row per row_id, with the goods
        /// (range I), class (C, and W/O for most rules) or brand (B) the row names and the rule's value columns, read
        /// back from the parameters the page saves them to (ITEM1/CLS1/BRAND1; T1, T2, R1, L1, L2, Gn).
        /// </summary>
        public DataTable GetDetail(string planNo, string ruleNo, string rangeFlag)
        {
            ruleNo = (ruleNo ?? "").Trim().ToUpper();
            rangeFlag = (rangeFlag ?? "").Trim().ToUpper();
            bool wo = rangeFlag == "W" || rangeFlag == "O";
            var cols = new List<string> { "row_id" };
            // FF/FO list their goods and brands in grids of their own (ResetNewGridData), read from these columns too
            if (rangeFlag == "I")
                cols.AddRange(new[] { "item_no", "item_name", "item_subno", "sale_price", "in_price", "vip_price", "bfIsStop" });
            else if (rangeFlag == "B")
                cols.AddRange(new[] { "brand_no", "brand_name", "bfIsStop" });
            else if (rangeFlag == "C" && ruleNo != "FO" || wo && "MS/FS/FR/FI/FN/FO/FG/MP/FT/FH/FB/FD/DF/FM".IndexOf(ruleNo) < 0)
                cols.AddRange(new[] { "cls_no", "cls_name", "bfIsStop" });
            string values;
            var ruleCols = new Dictionary<string, string> {
                { "DD", "discount" }, { "DE", "discount" }, { "DA", "full_amt,discount" }, { "DQ", "full_qty,discount" },
                { "PS", "spec_price,limit_qty" }, { "PQ", "full_qty,spec_price" }, { "PE", "spec_price" }, { "FS", "full_amt,send_amt" },
                { "MS", "full_qty,pay_amt" }, { "FN", "full_qty,add_amt,limit_qty,limit_amt" }, { "FO", "full_qty,add_amt,limit_qty,limit_amt" },
                { "FG", "full_qty,limit_qty,limit_amt" }, { "FF", "full_qty,limit_qty,limit_amt" }, { "PG", "full_qty,spec_price,group_no" },
                { "PV", "spec_price,vip_num" }, { "FH", "full_amt" }, { "FT", "full_amt" }, { "FA", "full_qty,reduce_amt" },
                { "FC", "full_qty" }, { "FD", "full_qty" }, { "FP", "full_qty,add_amt" },
                { "FR", wo ? "full_amt,send_amt" : "full_amt,reduce_amt" }, { "FU", wo ? "full_amt,send_amt" : "full_amt,reduce_amt" },
                { "FM", wo ? "full_amt,send_amt" : "full_amt,reduce_amt" }, { "MP", rangeFlag == "I" ? "" : "full_qty,send_qty" },
                { "FB", rangeFlag == "I" ? "" : "full_qty,reduce_amt" }, { "FI", "full_amt,add_amt,limit_qty,limit_amt" },
                { "FK", wo ? "full_amt,add_amt,limit_qty,limit_amt" : "full_amt,add_amt" } };
            if (ruleCols.TryGetValue(ruleNo, out values))
                cols.AddRange(values.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
            var dt = new DataTable();
            foreach (string c in cols) dt.Columns.Add(c);
            DataTable raw = RmSql.Query(DetailSql + " where d.plan_no = @p0 order by d.row_id, d.rule_para", planNo ?? "");
            foreach (var g in raw.Rows.Cast<DataRow>().GroupBy(r => RmSql.Dec(r["row_id"])))
            {
                DataRow row = dt.NewRow();
                row["row_id"] = g.Key.ToString("0");
                System.Func<string, string> val = k => g.Where(r => RmSql.Str(r["rule_para"]).Trim() == k).Select(r => RmSql.Str(r["rule_val"])).FirstOrDefault();
                string rowNo = g.Key.ToString("0");
                var from = new Dictionary<string, string> {
                    { "discount", "R1" }, { "spec_price", ruleNo == "PG" ? "R" + rowNo : "R1" }, { "reduce_amt", "R1" }, { "send_amt", "R1" },
                    { "pay_amt", "R1" }, { "send_qty", "R1" }, { "add_amt", "T1" }, { "vip_num", "T1" },
                    { "full_amt", ruleNo == "FI" || ruleNo == "FK" ? "T2" : "T1" },
                    { "full_qty", ruleNo == "FN" ? "T2" : ruleNo == "PG" ? "T" + rowNo : "T1" },
                    { "limit_qty", ruleNo == "PS" ? "T2" : "L1" }, { "limit_amt", "L2" }, { "group_no", "G" + rowNo } };
                foreach (DataRow r in g)
                {
                    string para = RmSql.Str(r["rule_para"]).Trim().ToUpper();
                    if (para.StartsWith("ITEM") && dt.Columns.Contains("item_no"))
                    {
                        foreach (string c in new[] { "item_no", "item_name", "item_subno", "sale_price" }) row[c] = RmSql.Str(r[c]);
                    }
                    else if (para.StartsWith("CLS") && dt.Columns.Contains("cls_no"))
                    {
                        row["cls_no"] = RmSql.Str(r["item_clsno"]);
                        row["cls_name"] = RmSql.Str(r["item_clsname"]);
                    }
                    else if (para.StartsWith("BRAND") && dt.Columns.Contains("brand_no"))
                    {
                        row["brand_no"] = RmSql.Str(r["brand_no"]);
                        row["brand_name"] = RmSql.Str(r["brand_name"]);
                    }
                    else continue;
                    if (dt.Columns.Contains("bfIsStop")) row["bfIsStop"] = RmSql.Str(r["stop_flag"]) == "1" ? "是" : "否";
                }
                foreach (var f in from)
                    if (dt.Columns.Contains(f.Key)) row[f.Key] = val(f.Value);
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>The parameters with the goods, class or brand each names (rule_para/rule_val rows).</summary>
        public DataTable GetWOGvListInfo(string planNo)
        {
            return RmSql.Query(DetailSql + " where d.plan_no = @p0 order by d.row_id, d.rule_para", planNo);
        }

        /// <summary>The plan's goods rows (ITEM parameters) with their quantity (item_number) and picture.</summary>
        public DataTable GetMuInfo(string planNo)
        {
            return RmSql.Query("select d.row_id, i.item_no, i.item_name, i.unit_no, i.sale_price, i.item_picture, isnull((select max(q.rule_val) from t_rm_plan_detail q where q.plan_no = d.plan_no and q.row_id = d.row_id and q.rule_para like 'T%'), '1') as item_number from t_rm_plan_detail d join t_bd_item_info i on i.item_no = d.rule_val where d.plan_no = @p0 and d.rule_para like 'ITEM%' order by d.row_id", planNo);
        }

        public DataTable GetbrandData(string planNo, string ruleNo, string rangeFlag)
        {
            // with bfIsStop (是 once stopped), which the guide's brand list reads
            return RmSql.Query(DetailSql.Replace(" from t_rm_plan_detail d ", ", case when isnull(d.stop_flag, '0') = '1' then '是' else '否' end as bfIsStop from t_rm_plan_detail d ")
                + " where d.plan_no = @p0 and d.rule_para like 'BRAND%' order by d.row_id", planNo);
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
        /// The plan's goods, classes or brands (rule_para prefix) for the partial-stop window, under the columns it binds:
        /// row_number, the code and name columns given, and bfIsStop (是 once stopped); text filters code or name, selectType
        /// '0'/'1' the stop flag.
        /// </summary>
        private DataTable Parts(string planNo, string prefix, string nameSql, string text, string selectType, string codeColumn, string nameColumn, string otherColumns)
        {
            return RmSql.Query("select row_number() over (order by d.rule_val) as [row_number], d.rule_val as " + codeColumn + ", " + nameSql + " as " + nameColumn + otherColumns
                + ", case when isnull(d.stop_flag, '0') = '1' then '是' else '否' end as bfIsStop from t_rm_plan_detail d where d.plan_no = @p0 and d.rule_para like @p1"
                + " and (@p2 = '' or d.rule_val like @p2 or " + nameSql + " like @p2) and (@p3 not in ('0', '1') or isnull(d.stop_flag, '0') = @p3) order by d.rule_val",
                planNo, prefix + "%", string.IsNullOrEmpty(text) ? "" : "%" + text + "%", selectType ?? "");
        }

        public DataTable GetPromotionItemAndNo(string planNo, string text, string selectType)
        {
            return Parts(planNo, "ITEM", "(select item_name from t_bd_item_info where item_no = d.rule_val)", text, selectType, "item_no", "item_name",
                ", (select item_subno from t_bd_item_info where item_no = d.rule_val) as item_subno");
        }

        public DataTable GetPromotionClsAndNo(string planNo, string text, string selectType)
        {
            return Parts(planNo, "CLS", "(select item_clsname from t_bd_item_cls where item_clsno = d.rule_val)", text, selectType, "item_clsno", "item_clsname", "");
        }

        public DataTable GetPromotionBrandAndNo(string planNo, string text, string selectType)
        {
            return Parts(planNo, "BRAND", "(select item_brandname from t_bd_item_brand where item_brand = d.rule_val)", text, selectType, "brand_no", "item_brandname", "");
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
