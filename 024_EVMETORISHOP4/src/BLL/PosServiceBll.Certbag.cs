using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 券包销售 (POS): the bags of certificates (t_vip_certbags_set / _detail) a card buys at the till and
    /// returns, written to t_vip_certbags_flow. mod / certDetail rows carry certbags_id, sale_num and
    /// certbags_price (the entity columns of the flow).
    /// </summary>
    public partial class PosServiceBll
    {
        private static string Cell(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? RmSql.Str(row[column]).Trim() : "";
        }

        private static bool CardUsable(string card_id, out string message)
        {
            message = string.Empty;
            DataTable card = RmSql.Query("select card_status from t_rm_vip_info where card_id = @p0", card_id ?? "");
            if (card.Rows.Count == 0)
            {
                message = "会员卡不存在";
                return false;
            }
            if (RmSql.Str(card.Rows[0][0]).Trim() != "0")
            {
                message = "会员卡状态不正常";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 手机支付是否已记账: the bag sales paid with the mobile-payment order out_no.
        /// </summary>
        public DataTable GetCertbagsMobilePayExist(string out_no)
        {
            return RmSql.Query("select * from t_vip_certbags_flow where pay_card = @p0 order by flow_id", out_no ?? "");
        }

        /// <summary>
        /// 券包校验: the card is usable, every bag of certbags_ids (comma list) exists and every row of
        /// certDetail names one of those bags.
        /// </summary>
        public bool CertbagFlowValidator(string card_id, string certbags_ids, DataTable certDetail, out string message)
        {
            if (!CardUsable(card_id, out message))
            {
                return false;
            }
            List<string> ids = (certbags_ids ?? "").Split(',').Select(i => i.Trim()).Where(i => i != "").Distinct().ToList();
            if (ids.Count == 0)
            {
                message = "未选择券包";
                return false;
            }
            foreach (string id in ids)
            {
                if (!RmSql.Any("select 1 from t_vip_certbags_set where cast(flow_id as varchar(20)) = @p0", id))
                {
                    message = "券包 " + id + " 不存在";
                    return false;
                }
            }
            foreach (DataRow row in certDetail == null ? new DataRow[0] : certDetail.Rows.Cast<DataRow>().ToArray())
            {
                string id = Cell(row, "certbags_id");
                if (id != "" && !ids.Contains(id))
                {
                    message = "券包明细 " + id + " 不在所选券包中";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 券包销售记账: one flow row per bag of mod, with the payment (pay_way, pay_card, amt) of the
        /// whole sale; a flow_no already written is refused.
        /// </summary>
        public bool InCertbagFlow(string card_id, string flow_no, string oper_id, string sale_man, string branch_no, decimal amt, string pay_way, string pay_card, string memo, DataTable mod, out string message, string checkdata, string retmemo)
        {
            string ids = mod == null ? "" : string.Join(",", mod.Rows.Cast<DataRow>().Select(r => Cell(r, "certbags_id")));
            if (!CertbagFlowValidator(card_id, ids, mod, out message))
            {
                return false;
            }
            if (RmSql.Any("select 1 from t_vip_certbags_flow where flow_no = @p0", flow_no ?? ""))
            {
                message = "流水号已存在";
                return false;
            }
            var statements = mod.Rows.Cast<DataRow>().Select(r => RmSql.St(
                "insert into t_vip_certbags_flow (card_id, certbags_id, sale_num, certbags_price, flow_no, branch_no, oper_date, oper_id, sale_man, pay_way, pay_card, pay_amt, flow_type, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, '1', @p12)",
                card_id, Cell(r, "certbags_id"), (int)RmSql.Dec(Cell(r, "sale_num") == "" ? (object)1 : Cell(r, "sale_num")), RmSql.Dec(Cell(r, "certbags_price")),
                flow_no, branch_no, DateTime.Now, oper_id, sale_man ?? "", pay_way ?? "", pay_card ?? "", amt, string.IsNullOrEmpty(retmemo) ? memo ?? "" : retmemo)).ToList();
            return RmSql.Tran(statements, ref message);
        }

        /// <summary>
        /// 券包退货: the bags of the card's sale oriflow_no are written back negated under flow_no
        /// (flow_type -1), the refund amt paid back by pay_way, and acc_num points taken off the card.
        /// A sale is returned once.
        /// </summary>
        public bool ReturnCertbagFlow(string card_id, string flow_no, string oper_id, string sale_man, string branch_no, decimal amt, string pay_way, string pay_card, string memo, DataTable mod, out string message, string checkdata, string oriflow_no, decimal acc_num)
        {
            message = string.Empty;
            DataTable sold = RmSql.Query("select * from t_vip_certbags_flow where card_id = @p0 and flow_no = @p1 and flow_type = '1'", card_id ?? "", oriflow_no ?? "");
            if (sold.Rows.Count == 0)
            {
                message = "原销售流水不存在";
                return false;
            }
            if (RmSql.Any("select 1 from t_vip_certbags_flow where ori_flow_no = @p0 and flow_type = '-1'", oriflow_no))
            {
                message = "该流水已退货";
                return false;
            }
            var statements = sold.Rows.Cast<DataRow>().Select(r => RmSql.St(
                "insert into t_vip_certbags_flow (card_id, certbags_id, sale_num, certbags_price, flow_no, branch_no, oper_date, oper_id, sale_man, pay_way, pay_card, pay_amt, flow_type, ori_flow_no, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, '-1', @p12, @p13)",
                card_id, Cell(r, "certbags_id"), -(int)RmSql.Dec(r["sale_num"]), RmSql.Dec(r["certbags_price"]), flow_no, branch_no, DateTime.Now, oper_id, sale_man ?? "", pay_way ?? "", pay_card ?? "", -amt, oriflow_no, memo ?? "")).ToList();
            if (acc_num != 0)
            {
                statements.Add(RmSql.St("update t_rm_vip_info set acc_num = coalesce(acc_num, 0) - @p1 where card_id = @p0", card_id, acc_num));
            }
            return RmSql.Tran(statements, ref message);
        }
    }
}
