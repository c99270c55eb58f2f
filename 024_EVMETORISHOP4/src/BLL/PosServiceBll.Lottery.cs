using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 抽奖与线上活动 (POS): the draws (t_wx_lottery_draw_info, t_sys_branch_draw_set), the draw chances of the
    /// sales (t_wx_lottery_his: flag 0 未抽, 1 已抽, 2 作废), the online prizes (t_rm_online_prize) and the online
    /// score exchange (t_rm_olscore_flow).
    /// </summary>
    public partial class PosServiceBll
    {
        private static List<RptOnlinePrizeDTO> Prizes(string where, params object[] values)
        {
            return RmSql.Query("select * from t_rm_online_prize where " + where + " order by oper_date, id", values).Rows.Cast<DataRow>().Select(RmSql.Model<RptOnlinePrizeDTO>).ToList();
        }

        /// <summary>线上活动奖品: the store's prizes added or taken since lastTime.</summary>
        public List<RptOnlinePrizeDTO> GetOnlinePrizeList(DateTime lastTime, string branchNo)
        {
            return Prizes("branch_no = @p0 and (oper_date > @p1 or get_date > @p1)", branchNo ?? "", lastTime);
        }

        /// <summary>a member's (mobile) prizes of the shop won between the times.</summary>
        public List<RptOnlinePrizeDTO> GetOnlinePrize(string startTime, string endTime, string mobile, string shopid)
        {
            return Prizes("mobile = @p0 and shopid = @p1 and oper_date >= @p2 and oper_date <= @p3", mobile ?? "", shopid ?? "", DateTime.Parse(startTime), DateTime.Parse(endTime));
        }

        /// <summary>
        /// 领奖: each prize of the list (by id) is marked taken with the till's flow, operator and time; one
        /// already taken refuses the whole list (message says which).
        /// </summary>
        public bool SavePrize(string shop_id, List<RptOnlinePrizeDTO> prizes, ref string message)
        {
            var statements = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (RptOnlinePrizeDTO p in prizes ?? new List<RptOnlinePrizeDTO>())
            {
                DataTable dt = RmSql.Query("select get_flag from t_rm_online_prize where id = @p0 and shopid = @p1", p.id, shop_id ?? "");
                if (dt.Rows.Count == 0 || RmSql.Str(dt.Rows[0][0]) == "1")
                {
                    message = (dt.Rows.Count == 0 ? "奖品不存在: " : "奖品已领取: ") + p.id;
                    return false;
                }
                statements.Add(RmSql.St("update t_rm_online_prize set get_flag = '1', get_date = @p1, get_oper = @p2, flow_no = @p3, branch_no = coalesce(@p4, branch_no) where id = @p0",
                    p.id, DateTime.Now, p.get_oper, p.flow_no, string.IsNullOrEmpty(p.branch_no) ? null : p.branch_no));
            }
            if (statements.Count == 0)
            {
                message = "没有奖品";
                return false;
            }
            return RmSql.Tran(statements, ref message);
        }

        /// <summary>抽奖设置: the draws in force (DrawInfo) and the stores' draw settings (BranchDrawSet).</summary>
        public DataSet GetDrawInfo()
        {
            var ds = new DataSet("GetDrawInfo");
            DataTable info = RmSql.Query("select * from t_wx_lottery_draw_info where endtime >= @p0 and (useflag is null or useflag <> '0') order by starttime", DateTime.Now);
            info.TableName = "DrawInfo";
            DataTable set = RmSql.Query("select * from t_sys_branch_draw_set order by branch_no");
            set.TableName = "BranchDrawSet";
            ds.Tables.Add(info);
            ds.Tables.Add(set);
            return ds;
        }

        /// <summary>抽奖记录: the draw chances of the store (and card, when given) between the times.</summary>
        public DataTable GetLotteryHis(string startTime, string endTime, string cardNo, string branchNo)
        {
            return RmSql.Query("select * from t_wx_lottery_his where branch_no = @p0 and oper_date >= @p1 and oper_date <= @p2 and (@p3 = '' or card_id = @p3) order by oper_date",
                branchNo ?? "", DateTime.Parse(startTime), DateTime.Parse(endTime), cardNo ?? "");
        }

        /// <summary>抽奖作废: the undrawn chances of the sales listed become void (isLoss) or usable again.</summary>
        public bool UpdateLotteryLoss(List<string> flow_nos, bool isLoss)
        {
            var ps = new List<SqlParameter>();
            string list = RmSql.In("f", flow_nos ?? new List<string>(), ps);
            return DAL.DBHelper.ExecuteSql("update t_wx_lottery_his set flag = '" + (isLoss ? "2" : "0") + "' where flow_no in (" + list + ") and (flag is null or flag <> '1')", ps.ToArray()) > 0;
        }

        /// <summary>
        /// 线上积分兑换: the card pays adAcc points (not more than it has) and adAmt money for the items
        /// (item_no, item_barcode, qty) taken from the store's stock, sent (isSend) or taken at once. A call
        /// repeated with the same operGuid does nothing more.
        /// </summary>
        public bool OLScoreUpdateStock(DataTable olScoreItem, bool isSend, string branchNo, string card_id, string operId, decimal adAcc, decimal adAmt, string flowNo, string operGuid)
        {
            if (!string.IsNullOrEmpty(operGuid) && RmSql.Any("select 1 from t_rm_olscore_flow where oper_guid = @p0", operGuid))
            {
                return true;
            }
            DataTable card = RmSql.Query("select card_no, card_type, acc_num from t_rm_vip_info where card_id = @p0", card_id ?? "");
            if (card.Rows.Count == 0)
            {
                throw new ArgumentException("会员卡不存在: " + card_id);
            }
            decimal remain = RmSql.Dec(card.Rows[0]["acc_num"]) - adAcc;
            if (remain < 0)
            {
                throw new InvalidOperationException("会员积分不足");
            }
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_vip_info set acc_num = @p1 where card_id = @p0", card_id, remain),
                RmSql.St("insert into t_rm_vip_acclist (card_id, card_no, card_type, branch_no, flow_no, db_flag, acc_num, remain_acc, oper_des, oper_type, oper_id, ope_date) values (@p0, @p1, @p2, @p3, @p4, -1, @p5, @p6, '线上积分兑换', 'DH', @p7, @p8)",
                    card_id, RmSql.Str(card.Rows[0]["card_no"]), RmSql.Str(card.Rows[0]["card_type"]), branchNo, flowNo, -adAcc, remain, operId, DateTime.Now)
            };
            foreach (DataRow row in olScoreItem == null ? new DataRow[0] : olScoreItem.Rows.Cast<DataRow>().ToArray())
            {
                decimal qty = RmSql.Dec(Cell(row, olScoreItem.Columns.Contains("qty") ? "qty" : "sale_qnty"));
                statements.Add(RmSql.St("insert into t_rm_olscore_flow (flow_no, branch_no, card_id, item_no, item_barcode, qty, send_flag, acc_num, amt, oper_id, oper_guid, oper_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                    flowNo, branchNo, card_id, Cell(row, "item_no"), Cell(row, "item_barcode"), qty, isSend ? "1" : "0", adAcc, adAmt, operId, operGuid, DateTime.Now));
                statements.Add(RmSql.St("update t_im_branch_stock set stock_qty = coalesce(stock_qty, 0) - @p2, oper_date = @p3 where branch_no = @p0 and item_no = @p1", branchNo, Cell(row, "item_no"), qty, DateTime.Now));
            }
            string err = "";
            if (!RmSql.Tran(statements, ref err))
            {
                throw new InvalidOperationException(err);
            }
            return true;
        }

        /// <summary>线上积分兑换的条码: the barcodes the exchange flow gave out for the item.</summary>
        public DataTable OLScoreItembarcode(string oLScoreFlowNo, string item_no)
        {
            return RmSql.Query("select flow_no, item_no, item_barcode, qty, send_flag, oper_date from t_rm_olscore_flow where flow_no = @p0 and item_no = @p1 order by flow_id", oLScoreFlowNo ?? "", item_no ?? "");
        }
    }
}
