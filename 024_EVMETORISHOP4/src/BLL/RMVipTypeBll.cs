/*
 * Reads and writes member levels in t_rm_vip_type, together with their points quotas
 * (t_rm_vip_multiaccamt), their upgrade thresholds and the shop-wide member-day discounts. Every
 * query goes through RmSql with positional parameters @p0, @p1… filled in the order the values are
 * passed. The multi-statement writes (delete, quota replace, discount replace) collect statements
 * with RmSql.St and hand them to RmSql.Tran as one list, reporting its outcome. Insert starts the
 * four upgrade columns at zero, and UpdateVipUpgrade is their only writer after that, so the
 * general edit leaves them alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员等级 (t_rm_vip_type) with its multi-level points quotas (t_rm_vip_multiaccamt), upgrade thresholds
    /// and member-day discounts (t_rm_vip_day_discount).
    /// </summary>
    public class RMVipTypeBll
    {
        /// <summary>
        /// Shared column list for the level reads below, so Select, GetVipTypeAcc, SelectTable and
        /// paging all return the same columns. A column added here is not written until Insert and
        /// UpdateVipType are extended too.
        /// </summary>
        private const string TypeSql = "select type_id, type_name, sale_way, discount, acc_flag, acc_amt, sale_amt, limit_times, card_type, saving_flag, memo, price_type, item_flag, multiaccamt_flag, branch_clsno, quota_type, stored_discount, update_acc, update_amt, update_now_acc, update_rec_amt, oper_id, oper_date from t_rm_vip_type";

        public DataTable Select()
        {
            return RmSql.Query(TypeSql + " order by type_id");
        }

        /// <summary>
        /// The levels a branch may use: with member management by area (vipManageByArea "1") an area login
        /// sees the levels of its area and the shared ones (no area, or "ALL").
        /// </summary>
        public DataTable Select(string branchNo, string vipManageByArea, bool isAreaLogin, string areaNo)
        {
            // Only area management "1" together with an area login narrows the list. Any other
            // value, null included, falls through to every level.
            if (vipManageByArea == "1" && isAreaLogin)
            {
                // A level whose branch_clsno is null, empty or "ALL" is shared and always listed.
                // Otherwise branch_clsno must equal areaNo.
                return RmSql.Query(TypeSql + " where isnull(branch_clsno, '') in ('', 'ALL') or branch_clsno = @p0 order by type_id", areaNo);
            }
            return Select();
        }

        public DataTable getVipTypeInfoByArea(string branchNo, string vipManageByArea, bool isAreaLogin, string areaNo)
        {
            return Select(branchNo, vipManageByArea, isAreaLogin, areaNo);
        }

        public DataTable getVipTypeInfo()
        {
            return Select();
        }

        /// <summary>Levels that keep points (acc_flag "1").</summary>
        public DataTable GetVipTypeAcc()
        {
            return RmSql.Query(TypeSql + " where acc_flag = '1' order by type_id");
        }

        public DataTable GetVipTypeById(string typeId)
        {
            // TypeSql is wrapped as a derived table so the operator's name can be joined on. The
            // left join keeps a level whose oper_id has no operator row, with oper_name null.
            return RmSql.Query("select t.*, o.oper_name from (" + TypeSql + ") t left join t_sys_operator o on o.oper_id = t.oper_id where t.type_id = @p0", typeId);
        }

        public DataTable GetVipType(string typeId)
        {
            return GetVipTypeById(typeId);
        }

        /// <summary>Levels whose id or name contains the text (picker).</summary>
        public DataTable SelectTable(string text)
        {
            // A null text becomes "%%", which lists every level; the same @p0 is matched against
            // both id and name.
            return RmSql.Query(TypeSql + " where type_id like @p0 or type_name like @p0 order by type_id", "%" + (text ?? "") + "%");
        }

        /// <summary>Stored-value levels (saving_flag "1") whose id or name contains the text.</summary>
        public DataTable SelectSavTable(string text)
        {
            return RmSql.Query(TypeSql + " where saving_flag = '1' and (type_id like @p0 or type_name like @p0) order by type_id", "%" + (text ?? "") + "%");
        }

        public PagingBase GetVipTypeInfo(PagingBase pb)
        {
            return RmSql.Page(pb, TypeSql, "type_id");
        }

        public bool Exists(string typeId)
        {
            return RmSql.Any("select 1 from t_rm_vip_type where type_id = @p0", typeId);
        }

        /// <summary>Another level (not <paramref name="typeId"/>) already has this name.</summary>
        public bool IsExistsSameTypeName(string typeName, string typeId)
        {
            // A null typeId becomes "", so a new level's name is compared with every level. On
            // edit, the level's own row is excluded.
            return RmSql.Any("select 1 from t_rm_vip_type where type_name = @p0 and type_id <> @p1", typeName, typeId ?? "");
        }

        /// <summary>Cards of this level exist (the level can't be deleted).</summary>
        public bool IsTypeExistsBll(string typeId)
        {
            return RmSql.Any("select 1 from t_rm_vip_info where card_type = @p0", typeId);
        }

        /// <summary>Cards of this level were issued by branches of the area.</summary>
        public bool IsExistVipInArea(string branchClsNo, string typeId)
        {
            // Each card is joined to its issuing branch and that branch's area is matched, so a
            // card whose branch_no has no branch row never counts.
            return RmSql.Any("select 1 from t_rm_vip_info v join t_bd_branch_info b on b.branch_no = v.branch_no where v.card_type = @p0 and b.branch_clsno = @p1", typeId, branchClsNo);
        }

        public int Delete(string typeId)
        {
            // Quotas are deleted before the level so no quota rows keep a removed type_id. Cards
            // of the level are not checked here; IsTypeExistsBll answers that.
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_multiaccamt where type_id = @p0", typeId),
                RmSql.St("delete from t_rm_vip_type where type_id = @p0", typeId)
            };
            string err = "";
            // 1 when RmSql.Tran reports success, else 0; the error text it fills is dropped.
            return RmSql.Tran(statements, ref err) ? 1 : 0;
        }

        public int Insert(t_rm_vip_type model)
        {
            // The thresholds update_acc, update_amt, update_now_acc and update_rec_amt are literal
            // zeros, so a new level has none. A null oper_date becomes the current time.
            return RmSql.Exec("insert into t_rm_vip_type (type_id, type_name, sale_way, discount, oper_id, oper_date, acc_flag, acc_amt, sale_amt, limit_times, card_type, saving_flag, memo, price_type, item_flag, multiaccamt_flag, branch_clsno, quota_type, stored_discount, update_acc, update_amt, update_now_acc, update_rec_amt) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, 0, 0, 0, 0)",
                model.type_id, model.type_name, model.sale_way, model.discount, model.oper_id, model.oper_date ?? DateTime.Now, model.acc_flag, model.acc_amt, model.sale_amt, model.limit_times, model.card_type, model.saving_flag, model.memo, model.price_type, model.item_flag, model.multiaccamt_flag, model.branch_clsno, model.quota_type, model.stored_discount);
        }

        public int UpdateVipType(t_rm_vip_type model)
        {
            // Every editable column is overwritten from the model, keyed on type_id (@p0). The
            // upgrade columns are left out, so thresholds set through UpdateVipUpgrade survive an
            // edit.
            return RmSql.Exec("update t_rm_vip_type set type_name = @p1, sale_way = @p2, discount = @p3, oper_id = @p4, oper_date = @p5, acc_flag = @p6, acc_amt = @p7, sale_amt = @p8, limit_times = @p9, card_type = @p10, saving_flag = @p11, memo = @p12, price_type = @p13, item_flag = @p14, multiaccamt_flag = @p15, branch_clsno = @p16, quota_type = @p17, stored_discount = @p18 where type_id = @p0",
                model.type_id, model.type_name, model.sale_way, model.discount, model.oper_id, model.oper_date ?? DateTime.Now, model.acc_flag, model.acc_amt, model.sale_amt, model.limit_times, model.card_type, model.saving_flag, model.memo, model.price_type, model.item_flag, model.multiaccamt_flag, model.branch_clsno, model.quota_type, model.stored_discount);
        }

        /// <summary>The first level of branch areas (t_bd_branch_area), for the level's area choice.</summary>
        public DataTable GetBranchAreaLevel1()
        {
            // A top-level area is one whose branch_cls_parent is null or empty.
            return RmSql.Query("select branch_clsno, branch_clsname from t_bd_branch_area where isnull(branch_cls_parent, '') = '' order by branch_clsno");
        }

        /// <summary>The branch group of a branch (group_id), for sharing points within a group.</summary>
        public DataTable GetVipBranchGroupMes(string branchNo)
        {
            return RmSql.Query("select group_id, group_name, branch_no from t_rm_vip_branch_group where branch_no = @p0", branchNo);
        }

        public DataTable GetVipBranchGroupMes()
        {
            return RmSql.Query("select group_id, group_name, branch_no from t_rm_vip_branch_group order by group_id, branch_no");
        }

        #region 多等级额度
        public DataTable GetVipMultiAccAmt(string typeId)
        {
            return RmSql.Query("select type_id, acc_val, amt_val from t_rm_vip_multiaccamt where type_id = @p0 order by acc_val", typeId);
        }

        public bool ExistMultiAccAmt(string typeId)
        {
            return RmSql.Any("select 1 from t_rm_vip_multiaccamt where type_id = @p0", typeId);
        }

        /// <summary>
        /// Replaces the level's quotas with "acc$amt|acc$amt..." (as the page builds them).
        /// </summary>
        public bool SaveVipMultiAccAmt(string list, string typeId, string operId, ref string err)
        {
            // The delete goes first, so the list replaces the level's quotas rather than adding to
            // them. A null or empty list leaves only the delete and clears all quotas.
            var statements = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_rm_vip_multiaccamt where type_id = @p0", typeId) };
            // Empty segments are dropped, so a trailing or doubled "|" is harmless.
            // "100$10|200$25" adds acc_val 100 with amt_val 10 and acc_val 200 with amt_val 25.
            foreach (string pair in (list ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = pair.Split('$');
                // A segment without "$" returns before RmSql.Tran is reached, so the old quotas
                // stay untouched. Text after a second "$" is ignored.
                if (v.Length < 2)
                {
                    err = "额度格式错误：" + pair;
                    return false;
                }
                statements.Add(RmSql.St("insert into t_rm_vip_multiaccamt (type_id, acc_val, amt_val, oper_id, oper_date) values (@p0, @p1, @p2, @p3, @p4)", typeId, RmSql.Dec(v[0]), RmSql.Dec(v[1]), operId, DateTime.Now));
            }
            return RmSql.Tran(statements, ref err);
        }
        #endregion

        #region 会员升级
        public DataTable GetUpgradeList()
        {
            return RmSql.Query("select type_id, type_name, branch_clsno, update_acc, update_amt, update_now_acc, update_rec_amt from t_rm_vip_type order by type_id");
        }

        public PagingBase GetUpgradeAll(PagingBase pb)
        {
            return RmSql.Page(pb, "select type_id, type_name, branch_clsno, update_acc, update_amt, update_now_acc, update_rec_amt from t_rm_vip_type", "type_id");
        }

        /// <summary>
        /// True when no other level of the same area has the same threshold for this upgrade mode
        /// (points modes 0, 2, 3 compare jifen; spending modes compare xiaofei).
        /// </summary>
        public bool UpdateVipUpgradeExit(string typeId, string upgradeStyle, string jifen, string xiaofei, string branchClsNo)
        {
            // Modes "0", "2" and "3" work on points (update_acc); any other value, null or "1"
            // included, works on spending (update_amt). The column name concatenated below can
            // only be one of these two.
            bool byPoints = upgradeStyle == "0" || upgradeStyle == "2" || upgradeStyle == "3";
            string column = byPoints ? "update_acc" : "update_amt";
            decimal value = RmSql.Dec(byPoints ? jifen : xiaofei);
            // Levels whose threshold is 0 are excluded, so 0 never clashes. A null branchClsNo
            // becomes "" and then matches only levels with no area. Example: mode "1" with xiaofei
            // "500" is a clash when another level of the same area has update_amt 500.
            return !RmSql.Any("select 1 from t_rm_vip_type where type_id <> @p0 and isnull(branch_clsno, '') = @p1 and " + column + " = @p2 and " + column + " <> 0", typeId, branchClsNo ?? "", value);
        }

        /// <summary>
        /// Writes the level's threshold of the upgrade mode only (points modes 0, 2, 3 update_acc; spending modes update_amt),
        /// as UpdateVipUpgradeExit compares them; the level's other threshold stays.
        /// </summary>
        public int UpdateVipUpgrade(string typeId, string jifen, string xiaofei, string operId, string upgradeStyle, string downStyle)
        {
            bool byPoints = upgradeStyle == "0" || upgradeStyle == "2" || upgradeStyle == "3";
            // Uses the same mode rule as UpdateVipUpgradeExit, so the column checked there is the
            // one written here. oper_id and oper_date are stamped as on a normal edit.
            return RmSql.Exec("update t_rm_vip_type set " + (byPoints ? "update_acc" : "update_amt") + " = @p1, oper_id = @p2, oper_date = @p3 where type_id = @p0",
                typeId, RmSql.Dec(byPoints ? jifen : xiaofei), operId, DateTime.Now);
        }
        #endregion

        #region 会员日折扣
        private const string DayDisSql = "select code_name, code_id, discount from t_rm_vip_day_discount";

        public int GetVipDayDisCount()
        {
            return Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_vip_day_discount"));
        }

        public PagingBase GetVipDayDis(PagingBase pb)
        {
            return RmSql.Page(pb, DayDisSql, "code_id");
        }

        /// <summary>
        /// Replaces the member-day discounts with "code$discount|code$discount..."; failures come back in
        /// <paramref name="message"/> (empty when saved).
        /// </summary>
        public void SaveVipDayDis(string rateList, ref string message)
        {
            // Deleting every row first makes the list a full replacement of all member-day
            // discounts; an empty list clears them all.
            var statements = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_rm_vip_day_discount") };
            foreach (string pair in (rateList ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = pair.Split('$');
                decimal discount;
                // A segment without "$", or a discount that decimal.TryParse rejects, ends the
                // save before anything is sent, leaving the stored discounts as they were.
                if (v.Length < 2 || !decimal.TryParse(v[1], out discount))
                {
                    message = "折扣格式错误：" + pair;
                    return;
                }
                // code_name comes from the item class whose item_clsno equals the code. Without
                // one, "ALL" gets the fixed all-categories label and any other code is its own
                // name.
                statements.Add(RmSql.St("insert into t_rm_vip_day_discount (code_id, code_name, discount) select @p0, isnull((select item_clsname from t_bd_item_cls where item_clsno = @p0), @p2), @p1", v[0], discount, v[0] == "ALL" ? "全部类别" : v[0]));
            }
            string err = "";
            // On failure the error from RmSql.Tran is copied into message. On success message is
            // not touched and keeps whatever the caller passed in.
            if (!RmSql.Tran(statements, ref err))
            {
                message = err;
            }
        }
        #endregion
    }
}
