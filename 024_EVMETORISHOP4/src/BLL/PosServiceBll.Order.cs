using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 包领用/寄存 (t_rm_tend_luggage_info), 客订单 (t_rm_cus_order with its payments in t_rm_cus_order_pay) and the
    /// cashiers' shift accounts (交班, t_rm_pos_account) of the till.
    /// </summary>
    public partial class PosServiceBll
    {
        #region 包领用
        /// <summary>
        /// 保存包领用/退单: the lines of the first table (a return of returnflow with reason reasonNo when returnflow is
        /// given, count-card lines when isJC); answers the lines saved under the receipt.
        /// </summary>
        public DataTable SavePosLuggage(DataSet ds, bool isJC, string returnflow, string reasonNo)
        {
            DataTable dt = FirstTable(ds);
            if (dt == null || dt.Rows.Count == 0)
            {
                return new DataTable("SavePosLuggage");
            }
            var set = new Dictionary<string, object> { { "oper_date", DateTime.Now }, { "com_flag", isJC ? "1" : "0" } };
            if (!string.IsNullOrEmpty(returnflow))
            {
                set["sell_way"] = "B";
                set["other1"] = returnflow;
                set["memo"] = reasonNo;
            }
            string err = "";
            if (!RmSql.Tran(RowsOf("t_rm_tend_luggage_info", dt, set, "id"), ref err))
            {
                throw new InvalidOperationException(err);
            }
            string flowNo = dt.Columns.Contains("flow_no") ? RmSql.Str(dt.Rows[0]["flow_no"]) : "";
            DataTable saved = RmSql.Query("select * from t_rm_tend_luggage_info where flow_no = @p0 order by flow_id", flowNo);
            saved.TableName = "SavePosLuggage";
            return saved;
        }

        /// <summary>包领用退单 of a receipt: the return lines written against it.</summary>
        public DataTable GetPosLuggageJTHByFlowNo(string flow_no)
        {
            return RmSql.Query("select * from t_rm_tend_luggage_info where other1 = @p0 and sell_way = 'B' order by flow_no, flow_id", flow_no ?? "");
        }
        #endregion

        #region 客订单
        /// <summary>保存订单: the order lines (first table) and, when the till sends them, its payments (second table).</summary>
        public bool SavePosCusOrder(DataSet ds)
        {
            DataTable lines = FirstTable(ds);
            if (lines == null || lines.Rows.Count == 0)
            {
                return false;
            }
            var statements = RowsOf("t_rm_cus_order", lines, new Dictionary<string, object> { { "order_status", "0" }, { "oper_date", DateTime.Now } }, "send_qty", "out_flow_no", "out_date");
            if (ds.Tables.Count > 1)
            {
                statements.AddRange(RowsOf("t_rm_cus_order_pay", ds.Tables[1], new Dictionary<string, object> { { "oper_date", DateTime.Now } }, "flow_id"));
            }
            string err = "";
            return RmSql.Tran(statements, ref err);
        }

        /// <summary>保存订单收款: the payments of the first table.</summary>
        public bool SavePosCusAmt(DataSet ds)
        {
            DataTable pays = FirstTable(ds);
            if (pays == null || pays.Rows.Count == 0)
            {
                return false;
            }
            string err = "";
            return RmSql.Tran(RowsOf("t_rm_cus_order_pay", pays, new Dictionary<string, object> { { "oper_date", DateTime.Now } }, "flow_id"), ref err);
        }

        /// <summary>订单信息: the lines of the order with what was paid on it (paid_amt), as table GetPosCusOrder (SOAP needs a name).</summary>
        public DataTable GetPosCusOrder(string flow_no, string branchNo)
        {
            DataTable dt = RmSql.Query("select o.*, (select isnull(sum(p.pay_amount), 0) from t_rm_cus_order_pay p where p.flow_no = o.flow_no and p.branch_no = o.branch_no) as paid_amt from t_rm_cus_order o where o.flow_no = @p0 and o.branch_no = @p1 order by o.flow_id", flow_no ?? "", branchNo ?? "");
            dt.TableName = "GetPosCusOrder";
            return dt;
        }

        /// <summary>订单退货: the order is cancelled (order_status 2) and orderAmt paid back under newFlowNo by the order's first payment way.</summary>
        public bool ReturnPosCusOrder(string newFlowNo, string oldFlowNo, string branchNo, string operId, string counterNo, string saleMan, decimal orderAmt, string checkdata)
        {
            string payWay = string.Empty;
            return ReturnPosCusOrderWithPayWay(newFlowNo, oldFlowNo, branchNo, operId, counterNo, saleMan, orderAmt, ref payWay, null, checkdata);
        }

        /// <summary>订单退货 by payWay (the order's first payment way when empty, answered back) to payCard.</summary>
        public bool ReturnPosCusOrderWithPayWay(string newFlowNo, string oldFlowNo, string branchNo, string operId, string counterNo, string saleMan, decimal orderAmt, ref string payWay, string payCard, string checkdata)
        {
            if (!RmSql.Any("select 1 from t_rm_cus_order where flow_no = @p0 and branch_no = @p1 and order_status = '0'", oldFlowNo ?? "", branchNo ?? ""))
            {
                return false;
            }
            if (string.IsNullOrEmpty(payWay))
            {
                DataRow first = BdSql.First(RmSql.Query("select pay_way, pay_card from t_rm_cus_order_pay where flow_no = @p0 and branch_no = @p1 order by flow_id", oldFlowNo, branchNo));
                payWay = first == null ? "RMB" : RmSql.Str(first["pay_way"]);
                if (payCard == null && first != null)
                {
                    payCard = RmSql.Str(first["pay_card"]);
                }
            }
            DateTime now = DateTime.Now;
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_cus_order set order_status = '2', out_flow_no = @p2, out_date = @p3 where flow_no = @p0 and branch_no = @p1", oldFlowNo, branchNo, newFlowNo, now),
                RmSql.St("insert into t_rm_cus_order_pay (flow_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, counter_no, sale_man, oper_date, memo) values (@p0, @p1, 'B', @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    newFlowNo, branchNo, payWay, -orderAmt, payCard ?? "", operId, counterNo, saleMan, now, oldFlowNo)
            }, ref err);
        }

        /// <summary>订单取货: the order oldFlowNo is sent in full (send_qty) on the sale newFlowNo at outDate.</summary>
        public bool UpdateCusOrder(string newFlowNo, string oldFlowNo, DateTime outDate)
        {
            return RmSql.Exec("update t_rm_cus_order set send_qty = order_qty, order_status = '1', out_flow_no = @p1, out_date = @p2 where flow_no = @p0 and order_status = '0'", oldFlowNo ?? "", newFlowNo ?? "", outDate) > 0;
        }
        #endregion

        #region 交班
        /// <summary>
        /// 交班信息 of a cashier between two times: the payments by way (PayCash: sell_way, pay_way, pay_name, pay_amount,
        /// pay_count) and the sales (SaleSum: sale_qnty, sale_money, flow_count).
        /// </summary>
        public DataSet GetPayCash(string branchNo, string cashierId, DateTime dtFrom, DateTime dtTo)
        {
            var ds = new DataSet();
            DataTable pay = RmSql.Query("select p.sell_way, p.pay_way, max(i.pay_name) as pay_name, isnull(sum(p.pay_amount), 0) as pay_amount, count(distinct p.flow_no) as pay_count from t_rm_payflow p left join t_bd_payment_info i on i.pay_way = p.pay_way where p.branch_no = @p0 and p.oper_id = @p1 and p.oper_date >= @p2 and p.oper_date <= @p3 group by p.sell_way, p.pay_way order by p.sell_way, p.pay_way",
                branchNo ?? "", cashierId ?? "", dtFrom, dtTo);
            pay.TableName = "PayCash";
            DataTable sale = RmSql.Query("select isnull(sum(case when sell_way = 'B' then -sale_qnty else sale_qnty end), 0) as sale_qnty, isnull(sum(case when sell_way = 'B' then -sale_money else sale_money end), 0) as sale_money, count(distinct flow_no) as flow_count from t_rm_saleflow where branch_no = @p0 and oper_id = @p1 and oper_date >= @p2 and oper_date <= @p3",
                branchNo ?? "", cashierId ?? "", dtFrom, dtTo);
            sale.TableName = "SaleSum";
            ds.Tables.Add(pay);
            ds.Tables.Add(sale);
            return ds;
        }

        /// <summary>结帐记录列表 of the cashier at the till (t_rm_pos_account), newest first.</summary>
        public DataTable GetAccountHistoryList(string branchNo, string cashierId, string posId)
        {
            DataTable dt = RmSql.Query("select * from t_rm_pos_account where branch_no = @p0 and cashier_id = @p1 and pos_no = @p2 order by end_time desc", branchNo ?? "", cashierId ?? "", posId ?? "");
            dt.TableName = "GetAccountHistoryList";
            return dt;
        }

        /// <summary>交班记录详细: <see cref="GetPayCash"/> of the shift (open ends taken as far as they go).</summary>
        public DataSet GetAccountHistoryDetail(string branchNo, string cashierId, DateTime? startTime, DateTime? endTime)
        {
            return GetPayCash(branchNo, cashierId, startTime ?? new DateTime(1900, 1, 1), endTime ?? DateTime.Now);
        }

        /// <summary>上次交班时间 of the cashier at the till; DateTime's zero when there was none.</summary>
        public DateTime GetBossAsissAccountLastTime(string branchNo, string cashierId, string posId)
        {
            object last = RmSql.Scalar("select max(end_time) from t_rm_pos_account where branch_no = @p0 and cashier_id = @p1 and pos_no = @p2", branchNo ?? "", cashierId ?? "", posId ?? "");
            return last == null || last == DBNull.Value ? new DateTime() : Convert.ToDateTime(last);
        }

        /// <summary>
        /// 新增交班记录: the shift from dtStart to dtEnd with what the till took (sale_amt, from the payments) and what the
        /// cashier hands in (sumAmt); a shift that overlaps one already kept is refused.
        /// </summary>
        public bool InsertAccountRecord(string branchNo, string cashierId, string posId, DateTime dtStart, DateTime dtEnd, decimal sumAmt, out string errMsg)
        {
            errMsg = string.Empty;
            if (RmSql.Any("select 1 from t_rm_pos_account where branch_no = @p0 and cashier_id = @p1 and pos_no = @p2 and start_time < @p4 and end_time > @p3", branchNo ?? "", cashierId ?? "", posId ?? "", dtStart, dtEnd))
            {
                errMsg = "该时间段已交班";
                return false;
            }
            decimal saleAmt = RmSql.Dec(RmSql.Scalar("select isnull(sum(pay_amount), 0) from t_rm_payflow where branch_no = @p0 and oper_id = @p1 and oper_date >= @p2 and oper_date <= @p3", branchNo ?? "", cashierId ?? "", dtStart, dtEnd));
            return RmSql.Exec("insert into t_rm_pos_account (branch_no, pos_no, cashier_id, oper_date, start_time, end_time, sale_amt, hand_amt, com_flag) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, '0')",
                branchNo, posId, cashierId, DateTime.Now, dtStart, dtEnd, saleAmt, sumAmt) > 0;
        }
        #endregion
    }
}
