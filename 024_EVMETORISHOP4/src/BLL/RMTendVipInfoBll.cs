/*
 * Keeps member stored goods: the goods each card level may hold, the quantities each card holds,
 * and the fill sheets that add to them. A fill sheet is created by InFillTendInfo under a new
 * number with flag '0', may be changed by UpFillTendInfo or removed by DelTendSheetNO while
 * unapproved, and is then approved by AppTendSheet. Approval sets the flag to '1' and raises the
 * card's limit_qty and limit_amt from the sheet's stored detail rows, adding rows for goods the
 * card lacks. InTendVipPayFlow records a sheet's payment separately. Multi-step writes go as one
 * list of statements, so a delete and its re-inserts are sent together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员寄存 (计次商品): the goods a card holds (t_rm_tend_vip_info), the fill sheets that add to them
    /// (t_rm_tend_vip_conver_master/detail; approve_flag "0" new, "1" approved) and the goods a member level may
    /// hold (t_rm_tend_vip_type).
    /// </summary>
    public class RMTendVipInfoBll
    {
        #region 等级寄存商品
        /// <summary>
        /// The left join keeps level goods missing from t_bd_item_info, with null name, unit and
        /// price.
        /// </summary>
        private const string LevelItemSql = "select t.card_type, t.item_no, i.item_subno, i.item_name, i.unit_no, i.sale_price from t_rm_tend_vip_type t left join t_bd_item_info i on i.item_no = t.item_no";

        public DataTable GetTendItemno(string cardType)
        {
            return RmSql.Query(LevelItemSql + " where t.card_type = @p0 order by t.item_no", cardType);
        }

        /// <summary>
        /// Returns the same table as GetTendItemno.
        /// </summary>
        public DataTable GetVipLvItemList(string cardType)
        {
            return GetTendItemno(cardType);
        }

        /// <summary>
        /// Returns the level's goods table, empty when the level has none, not a yes or no.
        /// </summary>
        public DataTable IsExistVipLvItem(string cardType)
        {
            return GetTendItemno(cardType);
        }

        public int IsExistVipLvItem(string cardType, string itemNo)
        {
            // How many rows the level has for this goods, 0 when none.
            return Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_tend_vip_type where card_type = @p0 and item_no = @p1", cardType, itemNo));
        }

        public bool IsExistsTendItemNo(string cardType)
        {
            return RmSql.Any("select 1 from t_rm_tend_vip_type where card_type = @p0", cardType);
        }

        /// <summary>Adds the goods "a,b," to the level and takes "c,d," off.</summary>
        public void OperTendItemList(string cardType, string insertItems, string deleteItems)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            // Removals are queued before additions.
            foreach (string item in BdSql.Split(deleteItems)) st.Add(RmSql.St("delete from t_rm_tend_vip_type where card_type = @p0 and item_no = @p1", cardType, item));
            // Each added goods is deleted before it is inserted, so an existing pair isn't
            // doubled, and Distinct drops repeats in the input. Since removals run first, a goods
            // named in both lists ends up held by the level.
            foreach (string item in BdSql.Split(insertItems).Distinct())
            {
                st.Add(RmSql.St("delete from t_rm_tend_vip_type where card_type = @p0 and item_no = @p1", cardType, item));
                st.Add(RmSql.St("insert into t_rm_tend_vip_type (card_type, item_no) values (@p0, @p1)", cardType, item));
            }
            // All deletes and inserts are handed to ExecuteSqlTran as one list.
            DAL.DBHelper.ExecuteSqlTran(st);
        }

        public void DeleteTendItemList(string cardType)
        {
            // Removes every goods of the level.
            RmSql.Exec("delete from t_rm_tend_vip_type where card_type = @p0", cardType);
        }

        /// <summary>The level goods of the card's level, for one goods.</summary>
        public DataTable GetTendVipTypeItemInfo(string cardId, string itemNo)
        {
            // The card's level comes from t_rm_vip_info by card_id; an unknown card gives a null
            // level and no rows.
            return RmSql.Query(LevelItemSql + " where t.card_type = (select card_type from t_rm_vip_info where card_id = @p0) and t.item_no = @p1", cardId, itemNo);
        }
        #endregion

        #region 会员寄存商品
        /// <summary>
        /// leave_qty is limit_qty minus real_qty with nulls taken as 0: a limit of 10 with 3 used
        /// gives 7.
        /// </summary>
        private const string CardItemSql = "select v.card_id, v.card_no, v.item_no, i.item_subno, i.item_name, i.unit_no, v.limit_qty, v.real_qty, cast(isnull(v.limit_qty, 0) - isnull(v.real_qty, 0) as numeric(16, 4)) leave_qty, v.sale_price, v.limit_amt, v.begin_date, v.end_date, v.com_flag, v.comments from t_rm_tend_vip_info v left join t_bd_item_info i on i.item_no = v.item_no";

        public DataTable GetTendVipInfoList(string cardId, string cardNo)
        {
            // Filters on card_id only, ordered by goods number.
            return RmSql.Query(CardItemSql + " where v.card_id = @p0 order by v.item_no", cardId);
        }

        /// <summary>
        /// The card's goods as rows of a fill sheet (储值卡充值's grid): what is left of each (old_qty, old_amt) and the
        /// fill amount and quantity (num1, num2), 0 until entered.
        /// </summary>
        public DataTable GetFillTendVipInfo(string cardId, string cardNo)
        {
            // old_qty is the remaining quantity as in leave_qty and old_amt the limit amount; num1
            // and num2 are typed numeric zeros, so the grid gets editable number columns.
            return RmSql.Query("select v.item_no, i.item_subno, i.item_name, i.unit_no, v.sale_price, cast(isnull(v.limit_qty, 0) - isnull(v.real_qty, 0) as numeric(16, 4)) old_qty, cast(isnull(v.limit_amt, 0) as numeric(16, 4)) old_amt, cast(0 as numeric(16, 4)) num1, cast(0 as numeric(16, 4)) num2, v.comments from t_rm_tend_vip_info v left join t_bd_item_info i on i.item_no = v.item_no where v.card_id = @p0 order by v.item_no", cardId);
        }

        public t_rm_tend_vip_info GetTendVipInfo(string cardId, string cardNo, string itemNo)
        {
            // Null when the card holds no row for the goods.
            DataRow r = BdSql.First(RmSql.Query(CardItemSql + " where v.card_id = @p0 and v.item_no = @p1", cardId, itemNo));
            if (r == null) return null;
            return new t_rm_tend_vip_info
            {
                card_id = RmSql.Str(r["card_id"]), card_no = RmSql.Str(r["card_no"]), item_no = RmSql.Str(r["item_no"]), item_name = RmSql.Str(r["item_name"]),
                limit_qty = RmSql.Dec(r["limit_qty"]), real_qty = RmSql.Dec(r["real_qty"]), sale_price = RmSql.Dec(r["sale_price"]), limit_amt = RmSql.Dec(r["limit_amt"]),
                begin_date = r["begin_date"] == DBNull.Value ? DateTime.Today : Convert.ToDateTime(r["begin_date"]),
                end_date = r["end_date"] == DBNull.Value ? DateTime.MaxValue.Date : Convert.ToDateTime(r["end_date"]),
                com_flag = RmSql.Str(r["com_flag"]), comments = RmSql.Str(r["comments"])
            };
        }

        /// <summary>How many of the goods the card still holds.</summary>
        public int GetTendVipNum(string cardId, string itemNo)
        {
            // Sums limit_qty over the card's rows for the goods, with real_qty not subtracted; the
            // cast to int drops any fraction, so 2.7 gives 2.
            return (int)RmSql.Dec(RmSql.Scalar("select sum(limit_qty) from t_rm_tend_vip_info where card_id = @p0 and item_no = @p1", cardId, itemNo));
        }

        /// <summary>Replaces the card's goods with the list.</summary>
        public void InTendVipInfo(string cardId, string cardNo, List<t_rm_tend_vip_info> items)
        {
            // Every row of the card is deleted first, so the list replaces what the card held; an
            // empty list leaves the card with no goods.
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_rm_tend_vip_info where card_id = @p0", cardId) };
            st.AddRange(items.Select(i => RmSql.St("insert into t_rm_tend_vip_info (card_id, card_no, item_no, limit_qty, real_qty, sale_price, limit_amt, comments, com_flag, begin_date, end_date) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                cardId, cardNo, i.item_no, i.limit_qty, i.real_qty, i.sale_price, i.limit_amt, i.comments, i.com_flag, i.begin_date, i.end_date)));
            DAL.DBHelper.ExecuteSqlTran(st);
        }
        #endregion

        #region 寄存充值单
        /// <summary>
        /// vip_name comes from a left join, so a sheet whose card is unknown still lists, with a
        /// null name.
        /// </summary>
        private const string SheetSql = "select m.*, v.vip_name from t_rm_tend_vip_conver_master m left join t_rm_vip_info v on v.card_id = m.card_id";

        public PagingBase GetTendInfo(string transNo, string text, PagingBase pb)
        {
            // A null text gives "%%", listing every sheet of the transaction type; the text is
            // matched against sheet number, card id and card number.
            return RmSql.Page(pb, SheetSql + " where m.trans_no = @p0 and (m.sheet_no like @p1 or m.card_id like @p1 or m.card_no like @p1)", "sheet_no desc", transNo, "%" + (text ?? "") + "%");
        }

        public t_rm_tend_vip_conver_master GetFillTendInfo(string sheetNo)
        {
            DataRow r = BdSql.First(RmSql.Query("select * from t_rm_tend_vip_conver_master where sheet_no = @p0", sheetNo));
            if (r == null) return null;
            // Reads columns directly, so the model carries what the stored row holds; null dates
            // fall back to now below.
            Func<string, string> s = c => RmSql.Str(r[c]);
            return new t_rm_tend_vip_conver_master
            {
                sheet_no = s("sheet_no"), card_id = s("card_id"), card_no = s("card_no"), approve_flag = s("approve_flag"), branch_no = s("branch_no"),
                comments = s("comments"), confirm_man = s("confirm_man"), oper_id = s("oper_id"), pay_way = s("pay_way"), sale_man_id = s("sale_man_id"),
                ori_item_no = s("ori_item_no"), ori_qty = RmSql.Dec(r["ori_qty"]), sale_price = RmSql.Dec(r["sale_price"]), sheet_amt = RmSql.Dec(r["sheet_amt"]),
                oper_date = r["oper_date"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(r["oper_date"]),
                work_date = r["work_date"] == DBNull.Value ? DateTime.Now : Convert.ToDateTime(r["work_date"])
            };
        }

        /// <summary>The sheet's goods (an empty table of the same columns for ""); the quantity also as num2, the column 储值卡充值's grid binds.</summary>
        public DataTable GetFillTendDetailInfo(string sheetNo)
        {
            // real_qty is selected twice, once as itself and once as num2.
            return RmSql.Query("select d.item_no, i.item_subno, i.item_name, i.unit_no, d.num1, d.real_qty, d.real_qty num2, d.sale_price, d.other_amt, d.old_qty, d.old_amt, d.comments from t_rm_tend_vip_conver_detail d left join t_bd_item_info i on i.item_no = d.item_no where d.sheet_no = @p0 order by d.item_no", sheetNo ?? "");
        }

        /// <summary>The card's sheet not yet approved ("" when none).</summary>
        public string ExistsNoAppTendSheet(string cardId, string cardNo)
        {
            // With several unapproved sheets for the card, the order by sheet_no makes the lowest
            // number come first.
            return RmSql.Str(RmSql.Scalar("select sheet_no from t_rm_tend_vip_conver_master where card_id = @p0 and approve_flag = '0' order by sheet_no", cardId));
        }

        public bool IsSheetNOApprove(string sheetNo)
        {
            // True only for flag '1'; a missing sheet gives false, so update and delete aren't
            // stopped by this check.
            return RmSql.Any("select 1 from t_rm_tend_vip_conver_master where sheet_no = @p0 and approve_flag = '1'", sheetNo);
        }

        private static IEnumerable<KeyValuePair<string, SqlParameter[]>> DetailRows(string sheetNo, List<t_rm_tend_vip_conver_detail> detail)
        {
            // One insert per detail row under the given sheet number; AddRange enumerates the
            // sequence when the caller adds it.
            return detail.Select(d => RmSql.St("insert into t_rm_tend_vip_conver_detail (sheet_no, item_no, num1, real_qty, sale_price, other_amt, old_qty, old_amt, comments) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                sheetNo, d.item_no, d.num1, d.real_qty, d.sale_price, d.other_amt, d.old_qty, d.old_amt, d.comments));
        }

        /// <summary>Saves a new sheet under a new number of the branch; the number (empty on failure).</summary>
        public string InFillTendInfo(string transNo, t_rm_tend_vip_conver_master m, List<t_rm_tend_vip_conver_detail> detail)
        {
            // The number is taken from CommonBLL.GetSheetNo by transaction type and branch before
            // any statement is built.
            string sheetNo = CommonBLL.GetSheetNo(transNo, m.branch_no);
            var st = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("insert into t_rm_tend_vip_conver_master (sheet_no, trans_no, card_id, card_no, branch_no, work_date, oper_date, oper_id, sale_man_id, pay_way, ori_item_no, ori_qty, sale_price, sheet_amt, approve_flag, comments) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, '0', @p14)",
                    sheetNo, transNo, m.card_id, m.card_no, m.branch_no, m.work_date, DateTime.Now, m.oper_id, m.sale_man_id, m.pay_way, m.ori_item_no, m.ori_qty, m.sale_price, m.sheet_amt, m.comments)
            };
            st.AddRange(DetailRows(sheetNo, detail));
            string err = "";
            // The sheet number on success, "" when the batch fails; err isn't passed on.
            return RmSql.Tran(st, ref err) ? sheetNo : "";
        }

        /// <summary>Saves the changes of a sheet not yet approved.</summary>
        public bool UpFillTendInfo(string transNo, t_rm_tend_vip_conver_master m, List<t_rm_tend_vip_conver_detail> detail)
        {
            if (IsSheetNOApprove(m.sheet_no)) return false;
            var st = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_tend_vip_conver_master set card_id = @p1, card_no = @p2, work_date = @p3, oper_id = @p4, sale_man_id = @p5, pay_way = @p6, sheet_amt = @p7, comments = @p8 where sheet_no = @p0",
                    m.sheet_no, m.card_id, m.card_no, m.work_date, m.oper_id, m.sale_man_id, m.pay_way, m.sheet_amt, m.comments),
                RmSql.St("delete from t_rm_tend_vip_conver_detail where sheet_no = @p0", m.sheet_no)
            };
            // The detail rows are deleted and inserted again from the list, so the sheet's goods
            // are replaced.
            st.AddRange(DetailRows(m.sheet_no, detail));
            string err = "";
            return RmSql.Tran(st, ref err);
        }

        /// <summary>Deletes a sheet not yet approved.</summary>
        public bool DelTendSheetNO(string sheetNo)
        {
            if (IsSheetNOApprove(sheetNo)) return false;
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_tend_vip_conver_detail where sheet_no = @p0", sheetNo),
                RmSql.St("delete from t_rm_tend_vip_conver_master where sheet_no = @p0", sheetNo)
            }, ref err);
        }

        /// <summary>
        /// Approves a new sheet: the card's goods grow by the sheet's quantities (a goods the card doesn't hold yet is
        /// added). A sheet approved already, or missing, is refused.
        /// </summary>
        public bool AppTendSheet(string transNo, string sheetNo, string operId)
        {
            t_rm_tend_vip_conver_master m = GetFillTendInfo(sheetNo);
            // The flag is checked here and again in the update's where clause below.
            if (m == null || m.approve_flag != "0") return false;
            var st = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_rm_tend_vip_conver_master set approve_flag = '1', confirm_man = @p1 where sheet_no = @p0 and approve_flag = '0'", sheetNo, operId)
            };
            // Quantities come from the detail rows stored for the sheet, not from any list the
            // caller holds.
            foreach (DataRow d in GetFillTendDetailInfo(sheetNo).Rows)
            {
                string item = RmSql.Str(d["item_no"]);
                decimal qty = RmSql.Dec(d["real_qty"]);
                // Adds a zero row, at the sheet's sale_price, for goods the card doesn't hold yet,
                // so the next update has a row to add to.
                st.Add(RmSql.St("insert into t_rm_tend_vip_info (card_id, card_no, item_no, limit_qty, real_qty, sale_price, limit_amt) select @p0, @p1, @p2, 0, 0, @p3, 0 where not exists (select 1 from t_rm_tend_vip_info where card_id = @p0 and item_no = @p2)", m.card_id, m.card_no, item, RmSql.Dec(d["sale_price"])));
                // limit_qty grows by real_qty and limit_amt by real_qty × sale_price: 5 at 2.50
                // adds 5 and 12.50. A row that already existed keeps its own sale_price.
                st.Add(RmSql.St("update t_rm_tend_vip_info set limit_qty = isnull(limit_qty, 0) + @p2, limit_amt = isnull(limit_amt, 0) + @p3 where card_id = @p0 and item_no = @p1", m.card_id, item, qty, qty * RmSql.Dec(d["sale_price"])));
            }
            string err = "";
            // The flag change and every card update go in one list, so the result reports the
            // batch as a whole.
            return RmSql.Tran(st, ref err);
        }

        /// <summary>The payment of an approved fill sheet (t_rm_payflow, the sheet in memo).</summary>
        public void InTendVipPayFlow(string branchNo, string saleMan, string operId, string flowNo, string cardId, string cardNo, string payWay, decimal amount, string sheetNo, string operGuid)
        {
            // com_no is fixed at 1 and sell_way at 'A'; cardId is stored as pay_card and the sheet
            // number as memo.
            RmSql.Exec("insert into t_rm_payflow (flow_no, com_no, branch_no, sell_way, pay_way, pay_amount, pay_card, oper_id, oper_date, memo) values (@p0, 1, @p1, 'A', @p2, @p3, @p4, @p5, @p6, @p7)",
                flowNo, branchNo, payWay, amount, cardId, operId, DateTime.Now, sheetNo);
        }
        #endregion
    }
}
