using System;
using System.Collections.Generic;
using System.Data;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 退货与换货 (POS): a return line (sell_way B) or an exchange line keeps the receipt it goes back to in
    /// t_rm_saleflow.voucher_no; the till reads the receipt, what was already taken back, and the money paid on it.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>The lines of a receipt with the quantity and money already returned against each item.</summary>
        private const string LinesWithReturned = "select f.*, i.item_name, (select isnull(sum(r.sale_qnty), 0) from t_rm_saleflow r where r.voucher_no = f.flow_no and r.sell_way = 'B' and r.item_no = f.item_no) as ret_qnty,"
            + " (select isnull(sum(r.sale_money), 0) from t_rm_saleflow r where r.voucher_no = f.flow_no and r.sell_way = 'B' and r.item_no = f.item_no) as ret_money"
            + " from t_rm_saleflow f left join t_bd_item_info i on i.item_no = f.item_no where f.flow_no = @p0 and f.sell_way <> 'B'";

        /// <summary>已预退款金额: the money paid back on the return receipts of flowno.</summary>
        public Result<decimal> GetThFlownoAcc(string flowno)
        {
            decimal amt = RmSql.Dec(RmSql.Scalar("select sum(p.pay_amount) from t_rm_payflow p where p.sell_way = 'B' and p.flow_no in (select r.flow_no from t_rm_saleflow r where r.voucher_no = @p0 and r.sell_way = 'B')", flowno ?? ""));
            return new Result<decimal> { Data = amt };
        }

        /// <summary>退货商品销售信息: the receipt's lines of itemNo (all items when empty) with what was returned.</summary>
        public DataTable GetReturnSaleFlow(string branchNo, string flowNo, string itemNo)
        {
            return RmSql.Query(LinesWithReturned + " and f.branch_no = @p1 and (@p2 = '' or f.item_no = @p2) order by f.flow_id", flowNo ?? "", branchNo ?? "", itemNo ?? "");
        }

        /// <summary>换货合计: each exchange receipt of billNo with its net money (sold less returned).</summary>
        public DataTable IsJCSheetNO(string branchNo, string billNo)
        {
            return RmSql.Query("select flow_no, sum(case when sell_way = 'B' then -sale_money else sale_money end) as jc_amt from t_rm_saleflow where branch_no = @p0 and voucher_no = @p1 group by flow_no", branchNo ?? "", billNo ?? "");
        }

        /// <summary>客户付款记录 of the receipt; the A trade version reads it from any store.</summary>
        public DataTable GetReturnPay(string branchNo, string billNo, bool isA)
        {
            return RmSql.Query("select * from t_rm_payflow where flow_no = @p0 and (@p2 = 1 or branch_no = @p1) order by flow_id", billNo ?? "", branchNo ?? "", isA ? 1 : 0);
        }

        /// <summary>
        /// 取消赠券: the certificates given on the receipt become void ("3"); false, and nothing changed, when one of
        /// them was already used.
        /// </summary>
        public bool CanalGiftTempNo(string flowNo)
        {
            if (RmSql.Any("select 1 from t_rm_gift_certificate where send_flowno = @p0 and status = '2'", flowNo ?? ""))
            {
                return false;
            }
            RmSql.Exec("update t_rm_gift_certificate set status = '3' where send_flowno = @p0", flowNo ?? "");
            return true;
        }

        /// <summary>退款检测: per item of the receipt, what was sold and what was already returned.</summary>
        public DataTable GetSaleFlowGatherWeb(string branchNo, string billNo)
        {
            return RmSql.Query("select f.item_no, sum(f.sale_qnty) as sale_qnty, sum(f.sale_money) as sale_money,"
                + " (select isnull(sum(r.sale_qnty), 0) from t_rm_saleflow r where r.voucher_no = @p1 and r.sell_way = 'B' and r.item_no = f.item_no) as ret_qnty,"
                + " (select isnull(sum(r.sale_money), 0) from t_rm_saleflow r where r.voucher_no = @p1 and r.sell_way = 'B' and r.item_no = f.item_no) as ret_money"
                + " from t_rm_saleflow f where f.branch_no = @p0 and f.flow_no = @p1 and f.sell_way <> 'B' group by f.item_no", branchNo ?? "", billNo ?? "");
        }

        /// <summary>小票总金额: the receipt's money, returns counted negative.</summary>
        public decimal GetSaleFlowByAmount(string flowNo)
        {
            return RmSql.Dec(RmSql.Scalar("select sum(case when sell_way = 'B' then -sale_money else sale_money end) from t_rm_saleflow where flow_no = @p0", flowNo ?? ""));
        }

        /// <summary>退货记录: the return lines made against the receipt in the store.</summary>
        public DataTable GetListRetSaleFlow(string storeNo, string flowNo)
        {
            return RmSql.Query("select * from t_rm_saleflow where branch_no = @p0 and voucher_no = @p1 and sell_way = 'B' order by flow_no, flow_id", storeNo ?? "", flowNo ?? "");
        }

        /// <summary>销售换回流程: the receipt's own lines followed by every line made against it in the store.</summary>
        public DataTable GetSaleReturnList(string storeNo, string flowNo)
        {
            return RmSql.Query("select * from t_rm_saleflow where branch_no = @p0 and (flow_no = @p1 or voucher_no = @p1) order by case when flow_no = @p1 then 0 else 1 end, oper_date, flow_id", storeNo ?? "", flowNo ?? "");
        }

        /// <summary>销售记录: the sold lines of the receipt in the store.</summary>
        public DataTable GetSaleList(string storeNo, string flowNo)
        {
            return RmSql.Query("select * from t_rm_saleflow where branch_no = @p0 and flow_no = @p1 and sell_way <> 'B' order by flow_id", storeNo ?? "", flowNo ?? "");
        }

        /// <summary>换回流程: every line made against the receipt in the store.</summary>
        public DataTable GetReturnList(string storeNo, string flowNo)
        {
            return RmSql.Query("select * from t_rm_saleflow where branch_no = @p0 and voucher_no = @p1 order by oper_date, flow_id", storeNo ?? "", flowNo ?? "");
        }

        /// <summary>换货: the receipt's lines in the store with what was already taken back.</summary>
        public DataTable GetListJCSaleFlow(string storeNo, string flowNo)
        {
            return RmSql.Query(LinesWithReturned + " and f.branch_no = @p1 order by f.flow_id", flowNo ?? "", storeNo ?? "");
        }

        /// <summary>换货 in any store: the receipt's lines with what was already taken back.</summary>
        public DataTable GetListJCSaleFlowNoNLimitBranchNo(string flowNo)
        {
            return RmSql.Query(LinesWithReturned + " order by f.flow_id", flowNo ?? "");
        }

        /// <summary>换回的商品: every exchange line made against the receipt, any store.</summary>
        public DataTable GetJCData(string flowNo)
        {
            return RmSql.Query("select f.*, i.item_name from t_rm_saleflow f left join t_bd_item_info i on i.item_no = f.item_no where f.voucher_no = @p0 order by f.oper_date, f.flow_id", flowNo ?? "");
        }

        /// <summary>已退回的商品 of the receipt and the store each was taken back at (原门店退回).</summary>
        public DataTable GetYJCGoods(string flowNo)
        {
            return RmSql.Query("select item_no, branch_no, sum(sale_qnty) as sale_qnty, sum(sale_money) as sale_money from t_rm_saleflow where voucher_no = @p0 and sell_way = 'B' group by item_no, branch_no", flowNo ?? "");
        }

        /// <summary>换出的商品: the items given out against the receipt.</summary>
        public DataTable GetYJCCHGoods(string flowNo)
        {
            return RmSql.Query("select item_no, branch_no, sum(sale_qnty) as sale_qnty, sum(sale_money) as sale_money from t_rm_saleflow where voucher_no = @p0 and sell_way <> 'B' group by item_no, branch_no", flowNo ?? "");
        }

        /// <summary>换回打印: the lines of the exchange receipt in the store with the item names.</summary>
        public DataTable GetPrintJC(string storeNo, string flowNo)
        {
            return RmSql.Query("select f.*, i.item_name from t_rm_saleflow f left join t_bd_item_info i on i.item_no = f.item_no where f.branch_no = @p0 and f.flow_no = @p1 order by f.sell_way, f.flow_id", storeNo ?? "", flowNo ?? "");
        }

        /// <summary>The money (returns negative) and the number of receipts sold between two dates (whole days).</summary>
        public DataTable GetHistorySaleAmtAndSaleCount(string startDate, string endDate)
        {
            return RmSql.Query("select isnull(sum(case when sell_way = 'B' then -sale_money else sale_money end), 0) as sale_amt, count(distinct flow_no) as sale_count from t_rm_saleflow where oper_date >= @p0 and oper_date < @p1",
                DateTime.Parse(startDate).Date, DateTime.Parse(endDate).Date.AddDays(1));
        }

        /// <summary>卡支付已记账: the money the card's consumption on the receipt booked (t_rm_vip_savelist).</summary>
        public decimal CheckSaveCardPayStatus(string branchNo, string flowNo, string cardId, string cardNo, decimal payAmt, decimal payNum)
        {
            return RmSql.Dec(RmSql.Scalar("select isnull(sum(consum_amt), 0) from t_rm_vip_savelist where branch_no = @p0 and flow_no = @p1 and card_id = @p2", branchNo ?? "", flowNo ?? "", cardId ?? ""));
        }

        /// <summary>储值余额验证: the receipt's card consumption is booked and the card's balance is now remainAcc.</summary>
        public bool CheckVipPayStatus(string branchNo, string flowNo, string cardId, string cardNo, decimal accNum, decimal remainAcc)
        {
            return RmSql.Any("select 1 from t_rm_vip_savelist where branch_no = @p0 and flow_no = @p1 and card_id = @p2", branchNo ?? "", flowNo ?? "", cardId ?? "")
                && GetResidualAmtByVip(cardId) == remainAcc;
        }
    }
}
