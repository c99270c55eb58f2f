/*
 * Builds the receipt preview of one sale. It loads the sale's lines through BuildSql, checks that
 * the operator may see the sale's branch, then adds the payments, the operator's name and the line
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Rtm
{
    public partial class RptSaleFlowHisAppService
    {
        /// <summary>
        /// DRP 小票 of a sale flow; null with the reason in message when there is none.
        /// </summary>
        public PosPreviewDTO QueryPos(string flowNo, string operId, string branchNo, string tradeType, bool isArea, string areaNo, ref string message)
        {
            ReportFilter f = new ReportFilter(new Dictionary<string, JToken> { { "flow_no", flowNo } });
            // The filter holds only the flow number and no granted branches are passed in, so
            // access is checked below on the rows that come back.
            List<RptSaleFlowHisDTO> items = SqlRows<RptSaleFlowHisDTO>(BuildSql(f, null, operId, branchNo), f.Params);
            if (items.Count == 0)
            {
                message = string.Format("小票[{0}]不存在", flowNo);
                return null;
            }
            // A null grant list lets every branch through.
            List<string> grants = GrantBranchNos(operId, branchNo, isArea, areaNo);
            string flowBranch = items[0].branch_no ?? "";
            // The first line's branch decides. It passes if it is granted as is or through its
            // first four characters, so a grant of 0001 covers branch 000101.
            if (grants != null && !grants.Contains(flowBranch) && !grants.Contains(flowBranch.Length > 4 ? flowBranch.Substring(0, 4) : flowBranch))
            {
                message = string.Format("无权查看门店[{0}]的小票", flowBranch);
                return null;
            }
            RptSaleFlowHisDTO head = items[0];
            // pay_name comes from a max subquery, so a pay_way with several rows in
            // t_bd_payment_info still gives one name.
            List<PosPreviewPayDTO> pays = SqlRows<PosPreviewPayDTO>(
                "select p.pay_way, (select max(i.pay_name) from t_bd_payment_info i where i.pay_way = p.pay_way) pay_name, p.pay_amount, p.pay_card"
                + " from t_rm_payflow p where p.flow_no = @flowNo order by p.flow_id",
                new[] { new SqlParameter("@flowNo", flowNo) });
            List<PosPreviewDTO> oper = SqlRows<PosPreviewDTO>("select oper_name from t_sys_operator where oper_id = @operId",
                new[] { new SqlParameter("@operId", head.oper_id ?? "") });
            // Returned lines (sell_way B) count negative in the totals, while pay_amount sums the
            // payment rows without a sign. oper_name stays null when the operator is not found.
            return new PosPreviewDTO
            {
                flow_no = head.flow_no,
                branch_no = head.branch_no,
                branch_name = head.branch_name,
                oper_date = head.oper_date,
                oper_id = head.oper_id,
                oper_name = oper.Count > 0 ? oper[0].oper_name : null,
                sale_man = head.sale_man,
                card_id = head.card_id,
                sale_qnty = items.Sum(i => (i.sell_way == "B" ? -1 : 1) * (i.sale_qnty ?? 0)),
                sale_money = items.Sum(i => (i.sell_way == "B" ? -1 : 1) * (i.sale_money ?? 0)),
                pay_amount = pays.Sum(p => p.pay_amount ?? 0),
                items = items,
                pays = pays
            };
        }
    }
}
