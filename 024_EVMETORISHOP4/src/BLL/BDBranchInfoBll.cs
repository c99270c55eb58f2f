using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 机构/门店/仓库档案 (t_bd_branch_info). A branch has a 4-character number; its stores (仓库) carry 6 characters,
    /// the branch's number and two more. trade_type: 0 自营, 1 加盟, 2 代理 (JalviNo.CalteNo.Domain.TradeType); the sheet
    /// pages also name 6 配送中心, 7 配送点, 8 零售分公司. branch_clsno is the branch's area (t_bd_branch_area).
    /// </summary>
    public class BDBranchInfoBll
    {
        private const string Columns = "branch_no, branch_name, branch_man, property, branch_clsno, address, zip, branch_email, branch_tel, branch_fax,"
            + " area, display_flag, trade_type, dc_no, price_ratio, price_option, branch_up, memo, IsClose, isBranchPay, branch_header";

        public bool Exists(string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_info WHERE branch_no = @branch_no",
                P("@branch_no", (branchNo ?? "").Trim()))) > 0;
        }

        /// <summary>
        /// True when the branch exists and the operator may work on it: the head office (0000) sees every branch,
        /// an area operator the branches of his area, any other operator his own branch and its stores.
        /// </summary>
        public bool Exists(string branchNo, string loginBranchNo, string tradeType, bool isAreaOper, string operId)
        {
            branchNo = (branchNo ?? "").Trim();
            loginBranchNo = (loginBranchNo ?? "").Trim();
            if (!Exists(branchNo)) return false;
            if (loginBranchNo == "0000" && !isAreaOper) return true;
            if (isAreaOper)
            {
                return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_info b, t_sys_operator o"
                    + " WHERE o.oper_id = @oper_id AND b.branch_no = @branch_no AND b.branch_clsno LIKE ISNULL(o.area_no, '') + '%'",
                    P("@oper_id", operId), P("@branch_no", branchNo))) > 0;
            }
            return branchNo.StartsWith(loginBranchNo.Length >= 4 ? loginBranchNo.Substring(0, 4) : loginBranchNo, StringComparison.Ordinal);
        }

        public bool BranchExist(string branchNo)
        {
            return Exists(branchNo);
        }

        /// <summary>True when the branch is of the trade type (0 总公司, 6 配送中心, 8 零售分公司 ...).</summary>
        public bool ExistsBranch(string branchNo, string tradeType)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_info WHERE branch_no = @branch_no AND trade_type = @trade_type",
                P("@branch_no", (branchNo ?? "").Trim()), P("@trade_type", tradeType))) > 0;
        }

        /// <summary>True when the branch is a centre: the domain's BranchService decides it.</summary>
        public bool ExistsCenter(string branchNo)
        {
            string no = (branchNo ?? "").Trim();
            return no.Length >= 4 && new JalviNo.CalteNo.Domain.Bas.Implement.BranchService().IsExisitsCenter(no);
        }

        /// <summary>True when the branch belongs to the area (or one of its sub-areas).</summary>
        public bool ExistBranchArear(string areaNo, string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_info WHERE branch_no = @branch_no AND branch_clsno LIKE @area",
                P("@branch_no", (branchNo ?? "").Trim()), P("@area", (areaNo ?? "").Trim() + "%"))) > 0;
        }

        public bool ExistsBranchAreaNo(string branchNo, string areaNo)
        {
            return ExistBranchArear(areaNo, branchNo);
        }

        public string GetBranchName(string branchNo)
        {
            return Str(DBHelper.GetSingle("SELECT branch_name FROM t_bd_branch_info WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim())));
        }

        public string GetTradeType(string branchNo)
        {
            return Str(DBHelper.GetSingle("SELECT trade_type FROM t_bd_branch_info WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim())));
        }

        /// <summary>The branch a branch or store reports to (branch_header; the branch itself when empty).</summary>
        public string GetBranchHeader(string branchNo)
        {
            string header = Str(DBHelper.GetSingle("SELECT branch_header FROM t_bd_branch_info WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim())));
            return header.Length > 0 ? header : (branchNo ?? "").Trim();
        }

        public bool IsBranchPay(string branchNo)
        {
            return Str(DBHelper.GetSingle("SELECT isBranchPay FROM t_bd_branch_info WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim()))) == "1";
        }

        /// <summary>All branches (4-character numbers).</summary>
        public DataTable SelectBranch()
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE LEN(branch_no) = 4 ORDER BY branch_no");
        }

        /// <summary>The branch and its stores.</summary>
        public DataTable SelectBranch(string branchNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE branch_no LIKE @branch_no ORDER BY branch_no",
                P("@branch_no", (branchNo ?? "").Trim() + "%"));
        }

        /// <summary>Branches whose number or name holds the text, of the trade types "'0','1','3'".</summary>
        public DataTable SelectBranch(string text, string tradeTypes)
        {
            var ps = new List<SqlParameter> { P("@text", "%" + (text ?? "").Trim() + "%") };
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE LEN(branch_no) = 4 AND (branch_no LIKE @text OR branch_name LIKE @text)"
                + " AND trade_type IN (" + In("t", Split(tradeTypes), ps) + ") ORDER BY branch_no", ps.ToArray());
        }

        /// <summary>As SelectBranch(text, types), branches and stores alike, open ones only.</summary>
        public DataTable SelectBranch2(string text, string tradeTypes)
        {
            var ps = new List<SqlParameter> { P("@text", "%" + (text ?? "").Trim() + "%") };
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE (branch_no LIKE @text OR branch_name LIKE @text) AND ISNULL(IsClose, '0') <> '1'"
                + " AND trade_type IN (" + In("t", Split(tradeTypes), ps) + ") ORDER BY branch_no", ps.ToArray());
        }

        /// <summary>Branches of the types, closed ones included.</summary>
        public DataTable SelectBranch3(string text, string tradeTypes)
        {
            return SelectBranch(text, tradeTypes);
        }

        /// <summary>Stores (6-character numbers) of the branches of the types, with their area's name.</summary>
        public DataTable SelectBranch4(string text, string tradeTypes)
        {
            var ps = new List<SqlParameter> { P("@text", "%" + (text ?? "").Trim() + "%") };
            return DBHelper.GetData("SELECT " + Columns + ", (SELECT a.branch_clsname FROM t_bd_branch_area a WHERE a.branch_clsno = t_bd_branch_info.branch_clsno) AS branch_clsname"
                + " FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND (branch_no LIKE @text OR branch_name LIKE @text)"
                + " AND trade_type IN (" + In("t", Split(tradeTypes), ps) + ") ORDER BY branch_no", ps.ToArray());
        }

        /// <summary>Branches of the types that are not closed, with their area's name.</summary>
        public DataTable SelectBranch5(string text, string tradeTypes)
        {
            var ps = new List<SqlParameter> { P("@text", "%" + (text ?? "").Trim() + "%") };
            return DBHelper.GetData("SELECT " + Columns + ", (SELECT a.branch_clsname FROM t_bd_branch_area a WHERE a.branch_clsno = t_bd_branch_info.branch_clsno) AS branch_clsname"
                + " FROM t_bd_branch_info WHERE LEN(branch_no) = 4 AND (branch_no LIKE @text OR branch_name LIKE @text) AND ISNULL(IsClose, '0') <> '1'"
                + " AND trade_type IN (" + In("t", Split(tradeTypes), ps) + ") ORDER BY branch_no", ps.ToArray());
        }

        /// <summary>
        /// The branch tree picker: text matches number or name; treeSelect an area (branch_clsno prefix); a login
        /// branch other than 0000 sees itself only.
        /// </summary>
        public DataTable SelectBranch21(string text, string treeSelect, string tradeTypes, string loginBranchNo, string tradeType, string operId)
        {
            var ps = new List<SqlParameter> { P("@text", "%" + (text ?? "").Trim() + "%"), P("@area", (treeSelect ?? "").Trim() + "%") };
            string sql = "SELECT " + Columns + " FROM t_bd_branch_info WHERE LEN(branch_no) = 4 AND (branch_no LIKE @text OR branch_name LIKE @text) AND ISNULL(branch_clsno, '') LIKE @area";
            if (Split(tradeTypes).Length > 0) sql += " AND trade_type IN (" + In("t", Split(tradeTypes), ps) + ")";
            if (!string.IsNullOrEmpty(loginBranchNo) && loginBranchNo.Trim() != "0000")
            {
                sql += " AND branch_no = @login";
                ps.Add(P("@login", loginBranchNo.Trim()));
            }
            return DBHelper.GetData(sql + " ORDER BY branch_no", ps.ToArray());
        }

        public DataTable NewSelectBranch(string text)
        {
            return SelectBranch2(text, "'0','1','2','3','6','7','8','9'");
        }

        /// <summary>Stores (6 characters) whose number or name holds the text.</summary>
        public DataTable SelectBranchStock(string text)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND (branch_no LIKE @text OR branch_name LIKE @text) ORDER BY branch_no",
                P("@text", "%" + (text ?? "").Trim() + "%"));
        }

        /// <summary>The stores of a branch ("%": all of them).</summary>
        public DataTable SelectStoresOfBranch(string branchNo, string store)
        {
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND branch_no LIKE @no ORDER BY branch_no",
                P("@no", (branchNo ?? "").Trim() + (string.IsNullOrEmpty(store) ? "%" : store)));
        }

        /// <summary>The stores and warehouses (not the four-character branches), whose shelves the item place page keeps.</summary>
        public DataTable SelectNotBranch()
        {
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE LEN(branch_no) > 4 ORDER BY branch_no");
        }

        /// <summary>The branch (one row: branch_no, branch_name, trade_type, branch_clsno and its area's name, vip flags ...).</summary>
        public DataTable SelectBranchSome(string branchNo)
        {
            return DBHelper.GetData("SELECT " + Columns + ", vip_flag, acc_flag, (SELECT a.branch_clsname FROM t_bd_branch_area a WHERE a.branch_clsno = t_bd_branch_info.branch_clsno) AS branch_clsname"
                + " FROM t_bd_branch_info WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim()));
        }

        public DataTable SelectBranchByBranchNo(string branchNo)
        {
            return SelectBranchSome(branchNo);
        }

        public DataTable GetBranchByNo(string branchNo)
        {
            return SelectBranchSome(branchNo);
        }

        public DataTable GetBranchByID1(string branchNo)
        {
            // no number (a new branch, as the detail pages ask): every branch, the first one's header read
            return DBHelper.GetData("SELECT * FROM t_bd_branch_info WHERE branch_no = @branch_no OR @branch_no = '' ORDER BY branch_no", P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>The branch of the number and those under it (its warehouses), the branch first: the store detail pages' parent.</summary>
        public DataTable GetBranchByID2(string branchNo)
        {
            return DBHelper.GetData("SELECT * FROM t_bd_branch_info WHERE branch_no LIKE @branch_no ORDER BY branch_no", P("@branch_no", (branchNo ?? "").Trim() + "%"));
        }

        public DataTable GetBranchInfoByID(string branchNo)
        {
            return GetBranchByID1(branchNo);
        }

        /// <summary>The number of the branch a store belongs to (its first four characters); "" when there is no such branch.</summary>
        public string GetBranchByStore(string storeNo)
        {
            string no = (storeNo ?? "").Trim();
            DataTable branch = SelectBranchSome(no.Length > 4 ? no.Substring(0, 4) : no);
            return branch.Rows.Count > 0 ? branch.Rows[0]["branch_no"].ToString().Trim() : "";
        }

        /// <summary>The numbers and names of the stores of the list.</summary>
        public DataTable GetStockNoAndNameByBranchNos(string[] branchNos)
        {
            var ps = new List<SqlParameter>();
            return DBHelper.GetData("SELECT branch_no, branch_name FROM t_bd_branch_info WHERE branch_no IN (" + In("b", branchNos ?? new string[0], ps) + ")", ps.ToArray());
        }

        /// <summary>The numbers of the list that are on file.</summary>
        public List<string> SelectBranchNoByBranchNo(string[] branchNos)
        {
            return GetStockNoAndNameByBranchNos(branchNos).Rows.Cast<DataRow>().Select(r => Str(r["branch_no"])).ToList();
        }

        /// <summary>The branches of an area (all branches when the area is empty), with branch_header.</summary>
        public DataTable GetBranchList(string areaNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE LEN(branch_no) = 4 AND ISNULL(branch_clsno, '') LIKE @area ORDER BY branch_no",
                P("@area", (areaNo ?? "").Trim() + "%"));
        }

        /// <summary>The branch and the branches that report to it.</summary>
        public DataTable GetChainBranchList(string branchNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE LEN(branch_no) = 4 AND (branch_no = @branch_no OR branch_header = @branch_no) ORDER BY branch_no",
                P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>The branches the login branch may deduct for: all of the head office's, else itself.</summary>
        public DataTable GetBranchDeductList(string tradeType, string branchNo)
        {
            branchNo = (branchNo ?? "").Trim();
            if (branchNo == "0000" || tradeType == "0")
            {
                return SelectBranch();
            }
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info WHERE LEN(branch_no) = 4 AND (branch_no = @branch_no OR branch_header = @branch_no) ORDER BY branch_no",
                P("@branch_no", branchNo));
        }

        /// <summary>The stores (仓库, six-digit numbers) that do stocktaking (not closed), for the check-number page; GetBranchForGoodsChecking those of one branch.</summary>
        public DataTable GetALLBranchForGoodsChecking()
        {
            return DBHelper.GetData("SELECT branch_no, branch_name, trade_type FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND ISNULL(IsClose, '0') <> '1' ORDER BY branch_no");
        }

        public DataTable GetBranchForGoodsChecking(string branchNo)
        {
            return DBHelper.GetData("SELECT branch_no, branch_name, trade_type FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND branch_no LIKE @branch AND ISNULL(IsClose, '0') <> '1' ORDER BY branch_no",
                P("@branch", (branchNo ?? "").Trim() + "%"));
        }

        public DataTable GetBranchForGoodsCheckingByAreaNo(string areaNo, string tradeType)
        {
            return DBHelper.GetData("SELECT branch_no, branch_name, trade_type FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND ISNULL(IsClose, '0') <> '1'"
                + " AND ISNULL(branch_clsno, '') LIKE @area AND (@trade_type = '' OR trade_type = @trade_type) ORDER BY branch_no",
                P("@area", (areaNo ?? "").Trim() + "%"), P("@trade_type", tradeType ?? ""));
        }

        /// <summary>True when the store is the branch's last open store: a branch keeps at least one.</summary>
        public bool IsLastNoCloseStore(string branchNo, string storeNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_branch_info WHERE LEN(branch_no) = 6 AND branch_no LIKE @branch AND branch_no <> @store AND ISNULL(IsClose, '0') <> '1'",
                P("@branch", (branchNo ?? "").Trim() + "%"), P("@store", (storeNo ?? "").Trim()))) == 0;
        }

        /// <summary>True when a POS is registered on the branch or store ("0001%" for a branch and its stores).</summary>
        public bool IsUsedRegistStore(string branchNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_sys_pos_status WHERE branch_no LIKE @branch_no",
                P("@branch_no", (branchNo ?? "").Trim()))) > 0;
        }

        /// <summary>The columns the branch pages save.</summary>
        private static readonly string[] SavedColumns =
        {
            "branch_no", "branch_name", "branch_man", "property", "branch_clsno", "address", "zip", "branch_email",
            "branch_tel", "branch_fax", "area", "display_flag", "trade_type", "dc_no", "price_ratio", "price_option",
            "branch_up", "memo", "IsClose", "isBranchPay", "branch_header", "pi_limited", "dec_rate", "vip_flag",
            "acc_flag", "IsVipOnly", "isSupVisible", "max_online_count", "ref_branch_no", "apply_branch_no", "auto_selft", "auto_join",
            "oper_num", "channel_fee", "ubranch_type", "other1", "other2", "other3", "other4", "other5",
        };

        public int Insert(t_bd_branch_info model)
        {
            return DBHelper.ExecuteSql("INSERT INTO t_bd_branch_info (" + string.Join(", ", SavedColumns) + ", init_date) VALUES ("
                + string.Join(", ", SavedColumns.Select(c => "@" + c)) + ", GETDATE())", Params(model));
        }

        public int Update(t_bd_branch_info model)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_branch_info SET " + string.Join(", ", SavedColumns.Where(c => c != "branch_no").Select(c => c + " = @" + c))
                + " WHERE branch_no = @branch_no", Params(model));
        }

        private static SqlParameter[] Params(t_bd_branch_info m)
        {
            return new[]
            {
                P("@branch_no", (m.branch_no ?? "").Trim()),
                P("@branch_name", m.branch_name),
                P("@branch_man", m.branch_man),
                P("@property", m.property),
                P("@branch_clsno", m.branch_clsno),
                P("@address", m.address),
                P("@zip", m.zip),
                P("@branch_email", m.branch_email),
                P("@branch_tel", m.branch_tel),
                P("@branch_fax", m.branch_fax),
                P("@area", m.area),
                P("@display_flag", m.display_flag ?? "1"),
                P("@trade_type", m.trade_type),
                P("@dc_no", m.dc_no),
                P("@price_ratio", m.price_ratio),
                P("@price_option", m.price_option),
                P("@branch_up", m.branch_up),
                P("@memo", m.memo),
                P("@IsClose", m.IsClose ?? "0"),
                P("@isBranchPay", m.isBranchPay ?? "0"),
                P("@branch_header", m.branch_header),
                P("@pi_limited", m.pi_limited),
                P("@dec_rate", m.dec_rate),
                P("@vip_flag", m.vip_flag),
                P("@acc_flag", m.acc_flag),
                P("@IsVipOnly", m.IsVipOnly),
                P("@isSupVisible", m.isSupVisible),
                P("@max_online_count", m.max_online_count),
                P("@ref_branch_no", m.ref_branch_no),
                P("@apply_branch_no", m.apply_branch_no),
                P("@auto_selft", m.auto_selft),
                P("@auto_join", m.auto_join),
                P("@oper_num", m.oper_num),
                P("@channel_fee", m.channel_fee),
                P("@ubranch_type", m.ubranch_type),
                P("@other1", m.other1),
                P("@other2", m.other2),
                P("@other3", m.other3),
                P("@other4", m.other4),
                P("@other5", m.other5),
            };
        }

        /// <summary>Deletes a branch or store that has no stock or price rows left; -1 when it still has some.</summary>
        public int Delete(string branchNo)
        {
            branchNo = (branchNo ?? "").Trim();
            if (Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_im_branch_stock WHERE branch_no = @branch_no AND stock_qty <> 0", P("@branch_no", branchNo))) > 0)
            {
                return -1;
            }
            return DBHelper.ExecuteSqlTran(new[]
            {
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_pc_branch_price WHERE branch_no = @branch_no", new[] { P("@branch_no", branchNo) }),
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_branch_info WHERE branch_no = @branch_no", new[] { P("@branch_no", branchNo) }),
            });
        }

        /// <summary>Carries the branch's area, price option and price ratio over to its stores.</summary>
        public int UpdateBranchs(string branchNo, string priceOption, decimal? priceRatio, string areaNo)
        {
            return DBHelper.ExecuteSql("UPDATE t_bd_branch_info SET price_option = @price_option, price_ratio = @price_ratio, branch_clsno = @area"
                + " WHERE branch_no LIKE @branch AND branch_no <> @branch_no",
                P("@price_option", priceOption), P("@price_ratio", priceRatio), P("@area", areaNo),
                P("@branch", (branchNo ?? "").Trim() + "%"), P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>Gives a new branch a price row of every item (the item's own prices), as the price tables expect.</summary>
        public void CreateBranchPriceAsync(string branchNo)
        {
            DBHelper.ExecuteSql("INSERT INTO t_pc_branch_price (branch_no, item_no, supcust_no, price, base_price, sale_price, vip_price, sale_flag)"
                + " SELECT @branch_no, i.item_no, i.main_supcust, i.price, i.base_price, i.sale_price, i.vip_price, ISNULL(i.sale_flag, '0') FROM t_bd_item_info i"
                + " WHERE NOT EXISTS (SELECT 1 FROM t_pc_branch_price p WHERE p.branch_no = @branch_no AND p.item_no = i.item_no)",
                P("@branch_no", (branchNo ?? "").Trim()));
        }

        /// <summary>
        /// 储值连锁: whether the branch's stored-value cards are its own (chain_mode 1) or shared (0), kept per branch
        /// in t_rm_vip_areaset.
        /// </summary>
        public DataTable GetBranchSavChainSetting(string branchNo)
        {
            return DBHelper.GetData("SELECT branch_no, area_no, chain_mode, oper_id FROM t_rm_vip_areaset WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim()));
        }

        public int AddOrUpdateSavChainSetting(t_rm_vip_areaset setting)
        {
            var p = new Func<SqlParameter[]>(() => new[]
            {
                P("@branch_no", (setting.branch_no ?? "").Trim()), P("@area_no", setting.area_no ?? ""), P("@chain_mode", setting.chain_mode), P("@oper_id", setting.oper_id),
            });
            return DBHelper.ExecuteSqlTran(new[]
            {
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_rm_vip_areaset WHERE branch_no = @branch_no", p()),
                new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_rm_vip_areaset (branch_no, area_no, chain_mode, oper_id) VALUES (@branch_no, @area_no, @chain_mode, @oper_id)", p()),
            });
        }

        /// <summary>The branches with their Alipay account number (branch_zno).</summary>
        public DataTable GetBranchZnoList()
        {
            return DBHelper.GetData("SELECT branch_no, branch_name, branch_zno FROM t_bd_branch_info WHERE LEN(branch_no) = 4 ORDER BY branch_no");
        }

        /// <summary>Saves the account numbers of the grid's branches.</summary>
        public bool updateBranchZno(DataTable branches)
        {
            if (branches == null) return false;
            DBHelper.ExecuteSqlTran(branches.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => new KeyValuePair<string, SqlParameter[]>(
                "UPDATE t_bd_branch_info SET branch_zno = @zno WHERE branch_no = @branch_no", new[] { P("@zno", Str(r["branch_zno"])), P("@branch_no", Str(r["branch_no"])) })).ToList());
            return true;
        }

        /// <summary>The credit line of a retail branch (pi_limited; 0: none).</summary>
        public decimal SelectCreditAmt(string branchNo)
        {
            object v = DBHelper.GetSingle("SELECT pi_limited FROM t_bd_branch_info WHERE branch_no = @branch_no", P("@branch_no", (branchNo ?? "").Trim()));
            return v == null ? 0m : Convert.ToDecimal(v);
        }

        /// <summary>The branches (for "") or the stores of a branch, as the item place tree shows them (has_place 1 for a store with shelves).</summary>
        public DataTable Select(string parentBranchNo)
        {
            // has_child 1 for a branch with stores under it (numbers that start with its number): the item-place tree
            string parent = (parentBranchNo ?? "").Trim();
            return DBHelper.GetData("SELECT " + Columns + ", CASE WHEN EXISTS (SELECT 1 FROM t_bd_branch_info c WHERE c.branch_no <> t_bd_branch_info.branch_no"
                + " AND SUBSTRING(c.branch_no, 1, LEN(t_bd_branch_info.branch_no)) = t_bd_branch_info.branch_no) THEN '1' ELSE '0' END AS has_child"
                + ", CASE WHEN EXISTS (SELECT 1 FROM t_bd_item_place p WHERE p.branch_no = t_bd_branch_info.branch_no) THEN '1' ELSE '0' END AS has_place"
                + " FROM t_bd_branch_info WHERE " + (parent.Length == 0 ? "LEN(branch_no) = 4" : "branch_no LIKE @parent AND branch_no <> @no") + " ORDER BY branch_no",
                P("@parent", parent + "%"), P("@no", parent));
        }

        /// <summary>Every branch and store.</summary>
        public DataTable Select()
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_branch_info ORDER BY branch_no");
        }

        /// <summary>What the branch still owes (t_fm_internal_flow: should_amt less already_amt and discount_amt), as the delivery check counts it.</summary>
        public decimal GetShouldAmt(string branchNo)
        {
            object v = DBHelper.GetSingle("SELECT SUM(ISNULL(should_amt, 0) - ISNULL(already_amt, 0) - ISNULL(discount_amt, 0)) FROM t_fm_internal_flow WHERE supcust_no = @branch_no",
                P("@branch_no", (branchNo ?? "").Trim()));
            return v == null ? 0m : Convert.ToDecimal(v);
        }
    }
}
