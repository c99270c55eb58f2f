using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 返利计算: rebates a branch earns on what head office delivered to it (approved 配送出库 DO) in the last month (type 0)
    /// or year (type 1), at the rates of its approved 返利方案 (item before class before brand), recorded in t_fm_rebate_flow.
    /// </summary>
    public class RebateCalculationBll
    {
        /// <summary>Runs the calculation in rounds of <paramref name="pageSize"/> lines; returns the lines rebated.</summary>
        public int Calculate(string branchNo, string type, string operId, int pageSize)
        {
            var rpt = new RptQueryBll();
            DateTime today = DateTime.Today;
            DateTime from = type == "0" ? new DateTime(today.Year, today.Month, 1).AddMonths(-1) : new DateTime(today.Year - 1, 1, 1);
            DateTime to = type == "0" ? from.AddMonths(1).AddDays(-1) : new DateTime(today.Year - 1, 12, 31);
            var conditions = new Dictionary<string, string>
            {
                { "oper_date_start", from.ToString("yyyy-MM-dd") }, { "oper_date_end", to.ToString("yyyy-MM-dd") }, { "branch_no", branchNo }
            };
            DataTable rates = rpt.GetRebateDetail(branchNo);
            if (rates.Rows.Count == 0) return 0;
            List<DataRow> lines = rpt.GetDcmFlowBranch(conditions).Rows.Cast<DataRow>().ToList();
            int done = 0;
            for (int start = 0; start < lines.Count; start += Math.Max(pageSize, 1))
            {
                foreach (DataRow line in lines.Skip(start).Take(Math.Max(pageSize, 1)))
                {
                    DataRow rate = Rate(rates, "1", r => BdSql.Str(r["item_no"]) == BdSql.Str(line["item_no"]))
                                   ?? Rate(rates, "2", r => BdSql.Str(line["item_clsno"]).StartsWith(BdSql.Str(r["item_no"])))
                                   ?? Rate(rates, "3", r => BdSql.Str(r["item_no"]) == BdSql.Str(line["item_brand"]));
                    if (rate == null) continue;
                    int percent = Convert.ToInt32(rate["rebate_rate"]);
                    rpt.InsertRebateFlow(branchNo, Convert.ToDecimal(line["flow_id"]), BdSql.Str(line["sheet_no"]), BdSql.Str(line["item_no"]),
                        Convert.ToDecimal(line["sheet_amt"]), percent, Convert.ToDecimal(line["sub_amt"]) * percent * 0.01M, BdSql.Str(rate["sheet_no"]),
                        BdSql.Str(rate["type_no"]), line["oper_date"].ToString());
                    done++;
                }
            }
            return done;
        }

        private static DataRow Rate(DataTable rates, string typeNo, Func<DataRow, bool> match)
        {
            return rates.Rows.Cast<DataRow>().FirstOrDefault(r => BdSql.Str(r["type_no"]) == typeNo && match(r));
        }
    }
}
