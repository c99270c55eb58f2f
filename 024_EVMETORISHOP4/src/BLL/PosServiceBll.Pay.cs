using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 储值与小票 (POS): paying with, recharging and paying back a stored-value card (balance kept encrypted in
    /// t_rm_vip_info.residual_amt, every move in t_rm_vip_savelist), the stock and day sales of an item, the amounts and
    /// numbers of receipts, and the serial numbers sold.
    /// </summary>
    public partial class PosServiceBll
    {
        #region 商品
        /// <summary>门店库存 of an item (t_im_branch_stock); 0 when none is kept.</summary>
        public decimal GetItemStockQty(string branchNo, string itemNo)
        {
            return RmSql.Dec(RmSql.Scalar("select isnull(sum(stock_qty), 0) from t_im_branch_stock where branch_no = @p0 and item_no = @p1", branchNo ?? "", itemNo ?? ""));
        }

        /// <summary>条码库存 of an item's barcode (t_im_barcode_stock).</summary>
        public decimal GetItemBarcodeStockQty(string branchNo, string itemNo, string barcode)
        {
            return RmSql.Dec(RmSql.Scalar("select isnull(sum(stock_qty), 0) from t_im_barcode_stock where branch_no = @p0 and item_no = @p1 and item_barcode = @p2", branchNo ?? "", itemNo ?? "", barcode ?? ""));
        }

        /// <summary>自然日销量: today's sales of the item in the store (t_da_jxc_daysum: till sales less returns, plus wholesale).</summary>
        public decimal GetItemDaysum(string branchNo, string itemNo)
        {
            return RmSql.Dec(RmSql.Scalar("select isnull(sum(isnull(pos_qty, 0) - isnull(pos_ret_qty, 0) + isnull(so_qty, 0)), 0) from t_da_jxc_daysum where branch_no = @p0 and item_no = @p1 and oper_date >= @p2 and oper_date < @p3",
                branchNo ?? "", itemNo ?? "", DateTime.Today, DateTime.Today.AddDays(1)));
        }

        /// <summary>会员最近成交价: the price the card last paid for the item (t_rm_saleflow); 0 when it never bought it.</summary>
        public decimal getLastVipPrice(string item_no, string vip_no)
        {
            DataRow r = BdSql.First(RmSql.Query("select sale_price from t_rm_saleflow where item_no = @p0 and (card_id = @p1 or card_no = @p1) and sell_way = 'A' order by oper_date desc, flow_no desc", item_no ?? "", vip_no ?? ""));
            return r == null ? 0 : RmSql.Dec(r["sale_price"]);
        }

        /// <summary>
        /// 商品SN号是否已售: IsSuccess when the serial number of the item was sold (sell_way A) more often than returned (B).
        /// </summary>
        public Result<bool> IsExistItemSn(string itemNo, string itemSn)
        {
            decimal net = RmSql.Dec(RmSql.Scalar("select isnull(sum(case when sell_way = 'B' then -1 else 1 end), 0) from t_rm_saleflow where item_no = @p0 and item_sn = @p1", itemNo ?? "", itemSn ?? ""));
            return new Result<bool> { IsSuccess = net > 0, Data = net > 0 };
        }

        /// <summary>退货SN号: IsSuccess when the serial number was sold on the receipt the return refers to.</summary>
        public Result<bool> IsExistItemSnForReturn(string itemNo, string itemSn, string returnSrcFlowNo)
        {
            bool sold = RmSql.Any("select 1 from t_rm_saleflow where item_no = @p0 and item_sn = @p1 and flow_no = @p2 and sell_way = 'A'", itemNo ?? "", itemSn ?? "", returnSrcFlowNo ?? "");
            var result = new Result<bool> { IsSuccess = sold, Data = sold };
            if (!sold)
            {
                result.Message = "原小票没有销售该SN号";
            }
            return result;
        }
        #endregion

        #region 小票
        /// <summary>小票支付金额: what was paid on the receipt (t_rm_payflow).</summary>
        public decimal GetBillSaleAmt(string branchNo, string flowNo)
        {
            return RmSql.Dec(RmSql.Scalar("select isnull(sum(pay_amount), 0) from t_rm_payflow where branch_no = @p0 and flow_no = @p1", branchNo ?? "", flowNo ?? ""));
        }

        /// <summary>
        /// 历史寄存上一笔、下一笔: the luggage receipt (t_rm_tend_luggage_info) of the store after (bMaxOrMin) or before flowNo;
        /// an empty flowNo gives the newest (or the oldest); "" when there is none.
        /// </summary>
        public string GetHistoryFlowNo(bool bMaxOrMin, string branchNo, string posId, string flowNo)
        {
            return GetHistoryFlowNo(bMaxOrMin, branchNo, posId, flowNo, null);
        }

        /// <summary>as above, for the luggage of the customer's mobile only.</summary>
        public string GetHistoryFlowNo(bool bMaxOrMin, string branchNo, string posId, string flowNo, string mobile)
        {
            string sql = "select " + (bMaxOrMin == string.IsNullOrEmpty(flowNo) ? "max" : "min") + "(flow_no) from t_rm_tend_luggage_info where branch_no = @p0";
            if (!string.IsNullOrEmpty(flowNo))
            {
                sql = "select " + (bMaxOrMin ? "min" : "max") + "(flow_no) from t_rm_tend_luggage_info where branch_no = @p0 and flow_no " + (bMaxOrMin ? ">" : "<") + " @p1";
            }
            if (!string.IsNullOrEmpty(mobile))
            {
                sql += " and cust_tel = @p2";
            }
            return RmSql.Str(RmSql.Scalar(sql, branchNo ?? "", flowNo ?? "", mobile ?? ""));
        }

        /// <summary>
        /// 开单单号 of a luggage ticket: the receipt whose ticket code (other1) is rdm_no; bf (补打) the first one given
        /// for it, otherwise the latest; "" when the code is unknown.
        /// </summary>
        public string GetFlowNo(string rdm_no, bool bf)
        {
            return RmSql.Str(RmSql.Scalar("select " + (bf ? "min" : "max") + "(flow_no) from t_rm_tend_luggage_info where other1 = @p0", rdm_no ?? ""));
        }

        /// <summary>小票号 of a payment voucher (t_rm_saleflow.voucher_no); "" when none.</summary>
        public string GetFlowNoByVoucherNo(string voucherNo)
        {
            return RmSql.Str(RmSql.Scalar("select max(flow_no) from t_rm_saleflow where voucher_no = @p0", voucherNo ?? ""));
        }

        /// <summary>非交易单: the till's non-sale bills (cash in/out and the like) into t_rm_fjy_bill, all or none.</summary>
        public bool SaveFJYBill(DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }
            string err = "";
            return RmSql.Tran(RowsOf("t_rm_fjy_bill", dt, null, "flow_id"), ref err);
        }

        /// <summary>
        /// The inserts of the rows of dt into table: the columns the two have in common (those in skip left out), with
        /// set's values over the row's.
        /// </summary>
        private List<KeyValuePair<string, SqlParameter[]>> RowsOf(string table, DataTable dt, Dictionary<string, object> set, params string[] skip)
        {
            var target = Query("select * from " + table + " where 1 = 0").Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToLower()).Where(c => !skip.Contains(c)).ToList();
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow r in dt.Rows)
            {
                var values = new Dictionary<string, object>();
                foreach (DataColumn c in dt.Columns)
                {
                    if (target.Contains(c.ColumnName.ToLower()))
                    {
                        values[c.ColumnName.ToLower()] = r[c];
                    }
                }
                if (set != null)
                {
                    foreach (var kv in set)
                    {
                        values[kv.Key] = kv.Value;
                    }
                }
                var cols = values.Keys.ToList();
                statements.Add(RmSql.St("insert into " + table + " (" + string.Join(", ", cols) + ") values (" + string.Join(", ", cols.Select((c, i) => "@p" + i)) + ")", cols.Select(c => values[c]).ToArray()));
            }
            return statements;
        }
        #endregion

        #region 储值
        /// <summary>The usable card (by card id, else card number) within the store's area under area management.</summary>
        private DataRow PayCard(string branchNo, bool isManageByArea, string cardId, string cardNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@key", string.IsNullOrEmpty(cardId) ? (cardNo ?? "") : cardId) };
            return BdSql.First(Query("select v.* from t_rm_vip_info v where v." + (string.IsNullOrEmpty(cardId) ? "card_no" : "card_id") + " = @key and v.card_status = '0'" + VipScope(isManageByArea, 2, null, branchNo, ps), ps.ToArray()));
        }

        /// <summary>
        /// Moves amt (negative: pays) onto the card's balance and writes the move to t_rm_vip_savelist; the coupons of
        /// tend (item_no and a quantity) are used (sign +1) or given back (-1) with it. bIsStudy (练习模式) checks only.
        /// </summary>
        private bool MoveBalance(DataRow card, string branchNo, decimal amt, string operType, string operDes, string flowNo, string operId, int payNum, string payCardNum, bool bIsStudy, DataTable tend, int tendSign, out string mess)
        {
            mess = string.Empty;
            decimal balance = AmtDeEncrypt.Decrypt(RmSql.Str(card["residual_amt"]));
            if (balance + amt < 0)
            {
                mess = "储值余额不足";
                return false;
            }
            if (bIsStudy)
            {
                return true;
            }
            string cardId = RmSql.Str(card["card_id"]);
            DateTime now = DateTime.Now;
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set residual_amt = @p1, save_amt = isnull(save_amt, 0) + @p2, consum_amt = isnull(consum_amt, 0) + @p3 where card_id = @p0",
                    cardId, AmtDeEncrypt.Encrypt((balance + amt).ToString()), operType == "CZ" ? amt : 0m, operType == "CZ" ? 0m : -amt),
                RmSql.St("insert into t_rm_vip_savelist (card_id, card_no, card_type, branch_no, flow_no, db_flag, consum_amt, real_amt, remain_amt, pay_num, oper_des, oper_type, oper_id, ope_date, memo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)",
                    cardId, RmSql.Str(card["card_no"]), RmSql.Str(card["card_type"]), branchNo, flowNo, amt < 0 ? "-" : "+", amt < 0 ? -amt : 0m, amt, balance + amt, payNum, operDes, operType, operId, now, payCardNum)
            };
            statements.AddRange(TendMoves(cardId, RmSql.Str(card["card_no"]), branchNo, flowNo, operId, "", tend, tendSign));
            return RmSql.Tran(statements, ref mess);
        }

        /// <summary>储值卡支付: payAmt comes off the card, after the password when the till asks for it. 1 done, -1 refused (mess why).</summary>
        public decimal SavCardPlusAmt(string branchNo, bool isManageByArea, string cardId, string cardNo, string password, decimal payAmt, bool bPayNeedPass, string flowNO, string cashierNo, bool bIsStudy, DataTable dtTendVipInfo, string PayCardNum, out string mess)
        {
            DataRow card = PayCard(branchNo, isManageByArea, cardId, cardNo);
            if (card == null)
            {
                mess = "会员卡不存在或不可用";
                return -1;
            }
            if (bPayNeedPass && RmSql.Str(card["pass"]) != (password ?? "").Trim())
            {
                mess = "储值卡密码错误";
                return -1;
            }
            return MoveBalance(card, branchNo, -payAmt, "XF", "储值消费", flowNO, cashierNo, 0, PayCardNum, bIsStudy, dtTendVipInfo, 1, out mess) ? 1 : -1;
        }

        /// <summary>储值卡支付 with the coupons in the first table of ds; Data 1 done, -1 refused.</summary>
        public Result<decimal> SavCardPlusAmt2(string branchNo, bool isManageByArea, string cardId, string cardNo, string password, decimal payAmt, bool bPayNeedPass, string flowNO, string cashierNo, bool bIsStudy, DataSet ds, string PayCardNum)
        {
            string mess;
            decimal r = SavCardPlusAmt(branchNo, isManageByArea, cardId, cardNo, password, payAmt, bPayNeedPass, flowNO, cashierNo, bIsStudy, FirstTable(ds), PayCardNum, out mess);
            return new Result<decimal> { IsSuccess = r == 1, Message = mess, Data = r };
        }

        /// <summary>储值卡储值: addAmt goes onto the card (oper_type CZ, oriPayNum the payments it took). 1 done, -1 refused.</summary>
        public decimal SavCardAddAmt(string branchNo, bool isManageByArea, string cardId, string cardNo, decimal addAmt, string flowNO, string cashierN0, int oriPayNum, bool bIsStudy, string payCardNum, DataTable dtTendVipInfo, out string mess)
        {
            DataRow card = PayCard(branchNo, isManageByArea, cardId, cardNo);
            if (card == null)
            {
                mess = "会员卡不存在或不可用";
                return -1;
            }
            return MoveBalance(card, branchNo, addAmt, "CZ", "储值充值", flowNO, cashierN0, oriPayNum, payCardNum, bIsStudy, dtTendVipInfo, 1, out mess) ? 1 : -1;
        }

        /// <summary>退货退回储值: addAmt paid by the card goes back onto it, with the coupons used; Data 1 done, 0 refused.</summary>
        public Result<decimal> SavCardRerutnAddAmt(string branchNo, bool isManageByArea, string cardId, string cardNo, decimal addAmt, string flowNO, string cashierN0, bool bIsStudy, DataTable dtTendVipInfo, string payCardNum, out string mess)
        {
            DataRow card = PayCard(branchNo, isManageByArea, cardId, cardNo);
            if (card == null)
            {
                mess = "会员卡不存在或不可用";
                return new Result<decimal> { IsSuccess = false, Message = mess, Data = 0 };
            }
            bool ok = MoveBalance(card, branchNo, addAmt, "TH", "退货退回储值", flowNO, cashierN0, 0, payCardNum, bIsStudy, dtTendVipInfo, -1, out mess);
            return new Result<decimal> { IsSuccess = ok, Message = mess, Data = ok ? 1 : 0 };
        }

        /// <summary>as <see cref="SavCardRerutnAddAmt(string, bool, string, string, decimal, string, string, bool, DataTable, string, out string)"/> with the coupons in the first table of ds.</summary>
        public Result<decimal> SavCardRerutnAddAmt2(string branchNo, bool isManageByArea, string cardId, string cardNo, decimal addAmt, string flowNO, string cashierN0, bool bIsStudy, DataSet ds, string payCardNum, ref string mess)
        {
            return SavCardRerutnAddAmt(branchNo, isManageByArea, cardId, cardNo, addAmt, flowNO, cashierN0, bIsStudy, FirstTable(ds), payCardNum, out mess);
        }

        /// <summary>独立的支付方式检查: the stored-value payments of the receipt (by the cards of payList, comma list, or any) add up to payAmt.</summary>
        public bool CheckSavPay(string flowNO, string payList, decimal payAmt)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@flow", flowNO ?? "") };
            string cards = "";
            string[] list = BdSql.Split(payList);
            if (list.Length > 0)
            {
                cards = " and (card_id in (" + RmSql.In("c", list, ps) + ") or card_no in (" + RmSql.In("n", list, ps) + "))";
            }
            decimal paid = RmSql.Dec(DAL.DBHelper.GetSingle("select isnull(sum(consum_amt), 0) from t_rm_vip_savelist where flow_no = @flow and oper_type = 'XF'" + cards, ps.ToArray()));
            return paid == payAmt;
        }

        /// <summary>
        /// 会员当前消费额: the sale lines' amount (sale_money) of the receipt the till holds; without isStore the part paid by
        /// stored value (pay lines of pay_way SAV) does not count. str tells a table the till sent without those columns.
        /// </summary>
        public decimal GetVipCurConsumeAcc(DataTable saleDt, DataTable payDt, bool isStore, out string str)
        {
            str = string.Empty;
            if (saleDt == null || !saleDt.Columns.Contains("sale_money"))
            {
                str = "销售明细缺少 sale_money";
                return 0;
            }
            decimal amt = saleDt.Rows.Cast<DataRow>().Sum(r => (RmSql.Str(r.Table.Columns.Contains("sell_way") ? r["sell_way"] : "A") == "B" ? -1 : 1) * RmSql.Dec(r["sale_money"]));
            if (!isStore && payDt != null && payDt.Columns.Contains("pay_way") && payDt.Columns.Contains("pay_amount"))
            {
                amt -= payDt.Rows.Cast<DataRow>().Where(r => RmSql.Str(r["pay_way"]).ToUpper() == "SAV").Sum(r => RmSql.Dec(r["pay_amount"]));
            }
            return amt;
        }

        /// <summary>最近一笔 PLUS 会员购买的小票号 of the card (t_rm_vip_plusflow); "" when none.</summary>
        public string LastFlowNoWithVipPLUSSale(string cardId)
        {
            DataRow r = BdSql.First(RmSql.Query("select flow_no from t_rm_vip_plusflow where card_id = @p0 order by oper_date desc, flow_id desc", cardId ?? ""));
            return r == null ? "" : RmSql.Str(r["flow_no"]);
        }

        private static DataTable FirstTable(DataSet ds)
        {
            return ds == null || ds.Tables.Count == 0 ? null : ds.Tables[0];
        }
        #endregion
    }
}
