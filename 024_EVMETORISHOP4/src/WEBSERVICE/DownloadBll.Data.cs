/*
 * Builds the data packages the tills download: each method reads one or more tables through Rows,
 * RowsAfter or Children, then hands the DataTables, the store number, the till id and a short
 * package name to Zip and returns its string. The three regions differ only in how the window of
 * changed rows arrives: a long minFlowId with 0 as upper bound, a pair of change-number strings
 * converted by ToLong, or a DateTime breakpoint given to RowsAfter. The change-number methods call
 * DeleteZip on deleteZipFileName before reading. Master and detail sets read the master first,
 * because Children is handed that table.
 */
using System;
using System.Data;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// POS 数据下载: the data sets, one method a DownloadService call. The filters follow the tills' full build
    /// (012 AutoDoBranchDownDataDal): the store's own rows, rows for every store ('ALL'), approved plans of the store.
    /// </summary>
    public partial class DownloadBll
    {
        private const string OperatorWhere = "branch_no = @branch_no or branch_no = 'ALL' or oper_id = '1001'";
        /// <summary>
        /// An approved plan that has no row in t_rm_plan_branch for the store is left out;
        /// GetZipPromotionInfo_New appends one more and-clause to this text to narrow it to a
        /// single plan.
        /// </summary>
        private const string PlanWhere = "approve_flag = '1' and plan_no in (select plan_no from t_rm_plan_branch where branch_no = @branch_no)";

        #region 基础资料 (minFlowId)
        /// <summary>
        /// Only the store's own till rows; isGetAll and minFlowId go to Rows unchanged and 0 is the
        /// upper bound, as in every method of this region.
        /// </summary>
        public string GetPosInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "pos", isGetAll,
                Rows("t_sys_pos_status", "branch_no = @branch_no", "pos_id", isGetAll, minFlowId, 0, P("@branch_no", branchNo)));
        }

        public string GetCashierInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "cashier", isGetAll,
                Rows("t_sys_operator", OperatorWhere, "oper_id", isGetAll, minFlowId, 0, P("@branch_no", branchNo)),
                Rows("t_rm_saleman", "branch_no = @branch_no or branch_no = 'ALL'", "sale_id", isGetAll, minFlowId, 0, P("@branch_no", branchNo)));
        }

        /// <summary>
        /// No filter and no parameter: every store's row of t_bd_branch_info goes to every till.
        /// </summary>
        public string GetBranchInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "branch", isGetAll, Rows("t_bd_branch_info", null, "branch_no", isGetAll, minFlowId, 0));
        }

        /// <summary>
        /// The null test is needed because in SQL a null sys_ver_flag compared with &lt;&gt; '3' is
        /// not true, so those rows would otherwise drop out; the store's own branch options join
        /// them in the same package.
        /// </summary>
        public string GetSysParam(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "sysparam", isGetAll,
                Rows("t_sys_system", "sys_ver_flag is null or sys_ver_flag <> '3'", "sys_var_id", isGetAll, minFlowId, 0),
                Rows("t_sys_branch_option", "branch_no = @branch_no", "var_id", isGetAll, minFlowId, 0, P("@branch_no", branchNo)));
        }

        public string GetBaseCode(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "basecode", isGetAll, Rows("t_bd_base_code", null, "code_id", isGetAll, minFlowId, 0));
        }

        /// <summary>
        /// Classes and brands are sent together as the one package 'itemcls'.
        /// </summary>
        public string GetItemCls(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "itemcls", isGetAll,
                Rows("t_bd_item_cls", null, "item_clsno", isGetAll, minFlowId, 0),
                Rows("t_bd_item_brand", null, "item_brand", isGetAll, minFlowId, 0));
        }

        /// <summary>
        /// Uses the package name 'item', as GetItemInfo_New does for the same table, so a rename
        /// belongs in both.
        /// </summary>
        public string GetItemInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "item", isGetAll, Rows("t_bd_item_info", null, "item_no", isGetAll, minFlowId, 0));
        }

        public string GetItemMatchInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "itemmatch", isGetAll, Rows("t_bd_item_match", null, "item_no", isGetAll, minFlowId, 0));
        }

        public string GetZipItemKitchenPrintInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "itemprint", isGetAll, Rows("t_bd_item_print_info", null, "item_no", isGetAll, minFlowId, 0));
        }

        public string GetItemBarCode(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "barcode", isGetAll, Rows("t_bd_item_barcode", null, "item_no", isGetAll, minFlowId, 0));
        }

        public string GetItemComb(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "itemcomb", isGetAll, Rows("t_bd_item_combsplit", null, "comb_item_no", isGetAll, minFlowId, 0));
        }

        public string GetItemElement(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            // Shared element rows may have branch_no 'ALL', null or empty; all three are tested
            // because each is a distinct value in SQL.
            return Zip(strPath, branchNo, posId, "itemelement", isGetAll,
                Rows("t_bd_item_element", "branch_no = @branch_no or branch_no = 'ALL' or branch_no is null or branch_no = ''", "comb_item_no", isGetAll, minFlowId, 0, P("@branch_no", branchNo)));
        }

        /// <summary>
        /// Barcode stock is per store only, with no 'ALL' rows.
        /// </summary>
        public string GetBarcodeStock(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "barcodestock", isGetAll,
                Rows("t_im_barcode_stock", "branch_no = @branch_no", "item_no", isGetAll, minFlowId, 0, P("@branch_no", branchNo)));
        }

        public string GetPayMentInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "payment", isGetAll, Rows("t_bd_payment_info", null, "pay_way", isGetAll, minFlowId, 0));
        }

        /// <summary>
        /// Member types and their discounts go out together in 'viptype'.
        /// </summary>
        public string GetVipTypeInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "viptype", isGetAll,
                Rows("t_rm_vip_type", null, "type_id", isGetAll, minFlowId, 0),
                Rows("t_rm_vip_discount", null, "vip_type", isGetAll, minFlowId, 0));
        }

        /// <summary>
        /// Every member card regardless of store; GetVipInfo_New builds the same 'vip' package from
        /// a change-number window.
        /// </summary>
        public string GetVipInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "vip", isGetAll, Rows("t_rm_vip_info", null, "card_id", isGetAll, minFlowId, 0));
        }

        /// <summary>
        /// Messages are matched on msg_branch, not branch_no, with 'ALL', null and empty counting
        /// as every store.
        /// </summary>
        public string GetMailMsgInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            return Zip(strPath, branchNo, posId, "mailmsg", isGetAll,
                Rows("t_sys_mailmsg_info", "msg_branch = @branch_no or msg_branch = 'ALL' or msg_branch is null or msg_branch = ''", "flow_id", isGetAll, minFlowId, 0, P("@branch_no", branchNo)));
        }

        /// <summary>促销方案: the store's approved plans with their lines, and the rules.</summary>
        public string GetZipPromotionInfo(string branchNo, string posId, bool isGetAll, string strPath, long minFlowId)
        {
            // Children below gets this table and no filter of its own, so the store and approval
            // tests live only in PlanWhere.
            DataTable master = Rows("t_rm_plan_master", PlanWhere, "plan_no", isGetAll, minFlowId, 0, P("@branch_no", branchNo));
            // t_rm_plan_rule is requested with no filter, no key column, the full flag true and a
            // 0..0 window, so the rules are sent whole even when the plans are an incremental set.
            return Zip(strPath, branchNo, posId, "promotion", isGetAll, master,
                Children("t_rm_plan_detail", "plan_no", master, "plan_no"), Rows("t_rm_plan_rule", null, null, true, 0, 0));
        }
        #endregion

        #region 时间戳 (oldTS .. targetTS)
        /// <summary>
        /// The same IsAll(oldTS) test goes to both Zip and Rows, so the package's full flag and the
        /// query agree.
        /// </summary>
        public string GetOper_Data_Grant(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "datagrant", IsAll(oldTS), Rows("t_sys_oper_data_grant", null, "oper_id", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }

        public string GetVipInfo_New(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "vip", IsAll(oldTS), Rows("t_rm_vip_info", null, "card_id", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }

        /// <summary>
        /// Same pattern as GetVipInfo_New on t_rm_vip_info_spec_mombaby, under its own package
        /// name.
        /// </summary>
        public string GetVipInfoSpecMombaby_New(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "mombaby", IsAll(oldTS), Rows("t_rm_vip_info_spec_mombaby", null, "card_id", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }

        public string GetItemInfo_New(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "item", IsAll(oldTS), Rows("t_bd_item_info", null, "item_no", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }

        /// <summary>促销方案 between two change numbers; planNo, when given, narrows it to one plan.</summary>
        public string GetZipPromotionInfo_New(string branchNo, string posId, bool isGetAll, string minTS, string maxTS, string strPath, string deleteZipFileName, string planNo)
        {
            // DeleteZip runs before any read, so the old archive is already gone if the query then
            // fails.
            DeleteZip(strPath, deleteZipFileName);
            // A full load happens when the caller asks for one or IsAll(minTS) calls for one; e.g.
            // isGetAll false and IsAll(minTS) true still gives all = true.
            bool all = isGetAll || IsAll(minTS);
            // With planNo null or empty the store's approved plans in the window are read;
            // otherwise " and plan_no = @plan_no" and its parameter narrow it to one plan, which
            // is still dropped if it is not approved or not linked to the store.
            DataTable master = string.IsNullOrEmpty(planNo)
                ? Rows("t_rm_plan_master", PlanWhere, "plan_no", all, ToLong(minTS), ToLong(maxTS), P("@branch_no", branchNo))
                : Rows("t_rm_plan_master", PlanWhere + " and plan_no = @plan_no", "plan_no", all, ToLong(minTS), ToLong(maxTS), P("@branch_no", branchNo), P("@plan_no", planNo));
            // Same package name 'promotion' as GetZipPromotionInfo, and the rules again in full.
            return Zip(strPath, branchNo, posId, "promotion", all, master,
                Children("t_rm_plan_detail", "plan_no", master, "plan_no"), Rows("t_rm_plan_rule", null, null, true, 0, 0));
        }

        public string GetVipPlusIno(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "vipplus", IsAll(oldTS), Rows("t_rm_vip_plus", null, "plus_no", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }

        /// <summary>会员 PLUS 价: the approved plus price sheets with their lines.</summary>
        public string GetVipPlusItemInfo(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            // Only sheets with approve_flag '1', with no store filter, so every store receives the
            // same sheets and lines.
            DataTable master = Rows("t_rm_vip_plusmaster", "approve_flag = '1'", "sheet_no", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS));
            return Zip(strPath, branchNo, posId, "vipplusprice", IsAll(oldTS), master, Children("t_rm_vip_plusdetail", "sheet_no", master, "sheet_no"));
        }

        public string GetVipSetup(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "vipsetup", IsAll(oldTS), Rows("t_rm_vip_setup", null, "card_type", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }

        public string GetVipSavePaySet(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "vipsavepay", IsAll(oldTS), Rows("t_rm_vip_savepay", null, "vip_type", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }

        public string GetDataServiceFee(string branchNo, string posId, string oldTS, string targetTS, string strPath, string deleteZipFileName)
        {
            DeleteZip(strPath, deleteZipFileName);
            return Zip(strPath, branchNo, posId, "servicefee", IsAll(oldTS), Rows("t_bd_servicefee_set", null, "fee_no", IsAll(oldTS), ToLong(oldTS), ToLong(targetTS)));
        }
        #endregion

        #region 日期断点 (minBkDateTime)
        /// <summary>会员生日方案 of the store, confirmed after minBkDateTime, with their lines.</summary>
        public string GetVipBirthdayPlanMasterAndDetails(string branchNo, string posId, bool isGetAll, string strPath, DateTime minBkDateTime)
        {
            // A plan needs a confirm_date and a link row in t_vip_birthday_plan_branch for the
            // store; confirm_date is also the date column handed to RowsAfter with minBkDateTime.
            DataTable master = RowsAfter("t_vip_birthday_plan_master", "confirm_date is not null and plan_no in (select plan_no from t_vip_birthday_plan_branch where branch_no = @branch_no)",
                "confirm_date", isGetAll, minBkDateTime, P("@branch_no", branchNo));
            return Zip(strPath, branchNo, posId, "birthdayplan", isGetAll, master, Children("t_vip_birthday_plan_detail", "plan_no", master, "plan_no"));
        }

        /// <summary>微店抽奖奖项 starting after minBkDateTime.</summary>
        public string GetWxShopAwardInfo(string branchNo, string posId, bool isGetAll, string strPath, DateTime minBkDateTime)
        {
            // No store filter: every till gets all award rows, with starttime as the date column.
            return Zip(strPath, branchNo, posId, "wxaward", isGetAll, RowsAfter("t_wx_lottery_draw_info", null, "starttime", isGetAll, minBkDateTime));
        }

        /// <summary>会员特价单 of the store, confirmed after minBkDateTime, with their lines.</summary>
        public string GetVipSpecPriceMasterAndDetails(string branchNo, string posId, bool isGetAll, string strPath, DateTime minBkDateTime)
        {
            // Mirrors the birthday plans, linking sheets to the store through
            // t_rm_vip_speprice_branch by sheet_no.
            DataTable master = RowsAfter("t_rm_vip_speprice_master", "confirm_date is not null and sheet_no in (select sheet_no from t_rm_vip_speprice_branch where branch_no = @branch_no)",
                "confirm_date", isGetAll, minBkDateTime, P("@branch_no", branchNo));
            return Zip(strPath, branchNo, posId, "vipspecprice", isGetAll, master, Children("t_rm_vip_speprice_detail", "sheet_no", master, "sheet_no"));
        }

        /// <summary>
        /// Only the store's rows, with oper_date as the date column; GetSysBranchFormatSupport
        /// follows the same pattern on its own table.
        /// </summary>
        public string GetSysBranchCashierStyle(string branchNo, string posId, bool isGetAll, string strPath, DateTime minBkDateTime)
        {
            return Zip(strPath, branchNo, posId, "cashierstyle", isGetAll,
                RowsAfter("t_sys_branch_cashierstyle", "branch_no = @branch_no", "oper_date", isGetAll, minBkDateTime, P("@branch_no", branchNo)));
        }

        public string GetSysBranchFormatSupport(string branchNo, string posId, bool isGetAll, string strPath, DateTime minBkDateTime)
        {
            return Zip(strPath, branchNo, posId, "formatsupport", isGetAll,
                RowsAfter("t_sys_branch_formatsupport", "branch_no = @branch_no", "oper_date", isGetAll, minBkDateTime, P("@branch_no", branchNo)));
        }
        #endregion
    }
}
