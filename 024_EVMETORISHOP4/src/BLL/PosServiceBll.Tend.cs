using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Application.Core;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 会员优惠券 (卡送, t_rm_tend_vip_info: limit_qty given, real_qty used, per card and item) and the sheets that
    /// give them (发劵单, t_rm_tend_vip_conver_master/detail): what a card holds, using and giving back coupons at
    /// the till (each move in t_rm_tend_vip_flow), and the stored-value card payment lines.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>the columns a till's coupon table may carry the quantity in</summary>
        private static readonly string[] TendQtyColumns = { "qty", "real_qty", "use_qty", "sale_qnty", "num" };

        /// <summary>
        /// The statements that use (sign 1) or give back (sign -1) the coupons of tend (item_no and a quantity) of the card,
        /// each written to the coupon flow.
        /// </summary>
        private List<KeyValuePair<string, SqlParameter[]>> TendMoves(string cardId, string cardNo, string branchNo, string flowNo, string operId, string saleMan, DataTable tend, int sign)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            if (tend == null || !tend.Columns.Contains("item_no"))
            {
                return statements;
            }
            string qtyColumn = TendQtyColumns.FirstOrDefault(c => tend.Columns.Contains(c));
            DateTime now = DateTime.Now;
            foreach (DataRow r in tend.Rows)
            {
                decimal qty = qtyColumn == null ? 1 : RmSql.Dec(r[qtyColumn]);
                string itemNo = RmSql.Str(r["item_no"]);
                statements.Add(RmSql.St("update t_rm_tend_vip_info set real_qty = isnull(real_qty, 0) + @p2 where card_id = @p0 and item_no = @p1", cardId, itemNo, sign * qty));
                statements.Add(RmSql.St("insert into t_rm_tend_vip_flow (branch_no, flow_no, card_id, card_no, item_no, qty, sell_way, oper_id, sale_man, oper_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    branchNo, flowNo, cardId, cardNo, itemNo, qty, sign > 0 ? "A" : "B", operId, saleMan, now));
            }
            return statements;
        }

        /// <summary>购物券单号是否存在 (发劵单).</summary>
        public bool IsTendSheetNO(string sheetNO)
        {
            return RmSql.Any("select 1 from t_rm_tend_vip_conver_master where sheet_no = @p0", sheetNO ?? "");
        }

        /// <summary>购物券单号是否存在 for the card.</summary>
        public bool IsTendVipSheetNO(string sheetNO, string cardID)
        {
            return RmSql.Any("select 1 from t_rm_tend_vip_conver_master where sheet_no = @p0 and card_id = @p1", sheetNO ?? "", cardID ?? "");
        }

        /// <summary>发劵单信息 of a card: its approved sheets with their lines.</summary>
        public DataTable GetSaleTendItem(string card_id)
        {
            return RmSql.Query("select m.sheet_no, m.branch_no, m.oper_date, m.card_id, m.card_no, d.item_no, i.item_name, d.num1, d.real_qty, d.sale_price, d.comments from t_rm_tend_vip_conver_master m join t_rm_tend_vip_conver_detail d on d.sheet_no = m.sheet_no left join t_bd_item_info i on i.item_no = d.item_no where m.card_id = @p0 and m.approve_flag = '1' order by m.sheet_no, d.item_no", card_id ?? "");
        }

        private const string TendSelect = "select t.*, i.item_name, t.limit_qty - isnull(t.real_qty, 0) as remain_qty from t_rm_tend_vip_info t left join t_bd_item_info i on i.item_no = t.item_no where t.card_id = @p0";

        /// <summary>会员当前可用的优惠券: those of the card with some left and in date; itemNo "" for all items.</summary>
        public DataTable GetTendVipInfo(string cardId, string itemNo)
        {
            return RmSql.Query(TendSelect + " and t.limit_qty - isnull(t.real_qty, 0) > 0 and (t.begin_date is null or t.begin_date <= @p1) and (t.end_date is null or t.end_date >= @p2) and (@p3 = '' or t.item_no = @p3) order by t.item_no",
                cardId ?? "", DateTime.Now, DateTime.Today, itemNo ?? "");
        }

        /// <summary>可用的优惠券 of the card whose item or remark matches condition.</summary>
        public DataTable GetTendVipInfoOfSearch(string cardId, string condition)
        {
            return RmSql.Query(TendSelect + " and t.limit_qty - isnull(t.real_qty, 0) > 0 and (t.end_date is null or t.end_date >= @p1) and (t.item_no = @p2 or i.item_name like @p3 or t.comments like @p3) order by t.item_no",
                cardId ?? "", DateTime.Today, condition ?? "", "%" + condition + "%");
        }

        /// <summary>会员全部优惠券, used up or out of date included.</summary>
        public DataTable GetAllTendVipInfo(string cardId)
        {
            return RmSql.Query(TendSelect + " order by t.item_no", cardId ?? "");
        }

        /// <summary>优惠券使用明细 of a receipt (t_rm_tend_vip_flow).</summary>
        public DataTable GetAllTendItemInfo(string flowNo)
        {
            return RmSql.Query("select f.*, i.item_name from t_rm_tend_vip_flow f left join t_bd_item_info i on i.item_no = f.item_no where f.flow_no = @p0 order by f.flow_id", flowNo ?? "");
        }

        /// <summary>优惠券支付: the coupons of dtTendVipInfo are used on the receipt, none past what the card holds.</summary>
        public Result<bool> SVPPay(string branchNo, string flowNo, string cashierNo, string saleMan, string cardId, string cardNo, DataTable dtTendVipInfo)
        {
            var result = new Result<bool>();
            string qtyColumn = dtTendVipInfo == null ? null : TendQtyColumns.FirstOrDefault(c => dtTendVipInfo.Columns.Contains(c));
            if (dtTendVipInfo != null && dtTendVipInfo.Columns.Contains("item_no"))
            {
                foreach (DataRow r in dtTendVipInfo.Rows)
                {
                    decimal left = RmSql.Dec(RmSql.Scalar("select isnull(sum(limit_qty - isnull(real_qty, 0)), 0) from t_rm_tend_vip_info where card_id = @p0 and item_no = @p1", cardId ?? "", RmSql.Str(r["item_no"])));
                    if (left < (qtyColumn == null ? 1 : RmSql.Dec(r[qtyColumn])))
                    {
                        result.IsSuccess = false;
                        result.Message = "优惠券不足: " + RmSql.Str(r["item_no"]);
                        return result;
                    }
                }
            }
            string err = "";
            result.Data = RmSql.Tran(TendMoves(cardId, cardNo, branchNo, flowNo, cashierNo, saleMan, dtTendVipInfo, 1), ref err);
            result.IsSuccess = result.Data;
            result.Message = err;
            return result;
        }

        /// <summary>退卷: the coupons of dtTendVipInfo used on the receipt go back to the card.</summary>
        public bool ReturnTend(string branchNo, string flowNo, string cashierNo, string saleMan, string cardId, string cardNo, DataTable dtTendVipInfo)
        {
            string err = "";
            return RmSql.Tran(TendMoves(cardId, cardNo, branchNo, flowNo, cashierNo, saleMan, dtTendVipInfo, -1), ref err);
        }

        /// <summary>储值卡支付流水: the card's payment line of the receipt (t_rm_payflow, the shift in memo).</summary>
        public bool InTendVipPayFlow(string branchNo, string cashierNO, string shiftNumber, string flowNO, string cardId, string cardNo, string payWay, decimal payAmt, string checkdata)
        {
            return RmSql.Exec("insert into t_rm_payflow (flow_no, com_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) values (@p0, 1, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                flowNO, branchNo, payAmt < 0 ? "B" : "A", payWay, payAmt, string.IsNullOrEmpty(cardNo) ? cardId : cardNo, cashierNO, DateTime.Now, shiftNumber) > 0;
        }
    }
}
