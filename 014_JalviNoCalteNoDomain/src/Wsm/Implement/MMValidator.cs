/*
 * Validates delivery sheets at three points: before a new save, before an update save and before
 * approval. Each of these entry points runs its checks in a fixed order, stops at the first one
 * that fails and writes the message to the ref err argument. The save paths check the delivery
 * staff, pay way, referenced voucher, branch access, combine status and package multiples, then
 * hand over to the base validator. Approval runs the base check and then two stock checks, which
 * the wm_stock_num, prompt_zero, item_batch and TradeVersions settings switch on and shape. The
 * milk-plan and duplicate-sheet checks return true when they find an error, unlike the other
 * checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using System.Data.SqlClient;
using JalviNo.CalteNo.Domain.Bas.Implement;
using System;
using JalviNo.CalteNo.Domain.Bas.Contract;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary>
    /// 派奶单验证。
    /// </summary>
    public partial class MMValidator : BaseBusinessValidator<t_wm_sheet_master, t_wm_sheet_detail>, IMMValidator
    {
        private ICustomerValidator custValid = new CustomerValidator();
        /// <summary>
        /// Supplies ValidPayWay, which is the second check in both save paths.
        /// </summary>
        private WM_Valid_Helper validHelp = new WM_Valid_Helper();
        /// <summary>
        /// Reads the settings (wm_stock_num, prompt_zero, item_batch, TradeVersions,
        /// prompt_zero_OnlyHQ) that decide whether and how the two approval stock checks run. It is
        /// created in the constructor.
        /// </summary>
        private ISysSettingService _sysSetSrv;
        /// <summary>
        /// Used only by CheckStock, to test the branch it looked up for closed and sample status.
        /// </summary>
        private IBranchService _branchSrv = new BranchService(); //仓库服务
        /// <summary>
        /// Runs the existence check on master.order_man, which comes first in both save paths. The
        /// staff-to-branch check in ValidateBeforeNewSave uses a separate new instance instead.
        /// </summary>
        private IDeliveryStaffValidator _deliveryStaffValidator = new DeliveryStaffValidator(); //送奶员验证服务
        public MMValidator()
        {
            _sysSetSrv = new SysSettingService();
        }

        /// <summary>
        /// 审核前校验。
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Passes a fresh DetailErrors so callers without a per-row error collector still get
            // the full approval chain. Any row errors gathered in it are then dropped.
            return ValidateBeforeApprove(master, details, ref err, focus, new DetailErrors());
        }

        /// <summary>
        /// 审核前校验。
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <param name="detailErrors"></param>
        /// <returns></returns>
        public override bool ValidateBeforeApprove(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus, DetailErrors detailErrors)
        {
            // The base class's own four-argument approval check runs before any sheet-specific
            // rule.
            if (!base.ValidateBeforeApprove(master, details, ref err, focus))
            {
                return false;
            }

            // Refuses approval when the referenced voucher sheet is already completed or
            // terminated.
            if (!ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }

            // Hard stock block, active only when wm_stock_num is "1". If it fails here, the
            // prompt_zero check below never runs.
            if (!UnApproveWhenOutOfStock(master, details, ref err))
                return false;

            // Configurable shortage prompt. With prompt_zero "1" it returns true but leaves text
            // in err, so an approval that passes can still carry a warning message.
            if (!ValidateWhenStockZero(master, details, ref err, detailErrors))
                return false;

            return true;
        }

        /// <summary>
        /// 新增校验
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Staff existence is checked first, so an unknown order_man is reported even when
            // other fields are also wrong.
            if (!_deliveryStaffValidator.IsExisits(master.order_man))
            {
                err = string.Format("送奶员[{0}]不存在或无效!", master.order_man);
                return false;
            }

            if (!validHelp.ValidPayWay(master, ref err))
            {
                return false;
            }

            // Blocks the save when a different unapproved sheet already cites the same voucher_no.
            if (!ValidateVoucherNo(master, ref err))
                return false;

            // Despite its name, CheckStock validates the branch: it must be present, open, not a
            // sample branch and inside the operator's area or login-branch prefix. After it
            // passes, branch_no is known to be non-empty for the Substring further down.
            if (!CheckStock(master, ref err))
                return false;

            if (!ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }

            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            // Each row's quantity must be a whole multiple of its package ratio.
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            // Only new sheets check that the staff belongs to the branch. The branch is passed as
            // its first four characters, so branch_no needs at least four characters here.
            if (!new DeliveryStaffValidator().IsExisitsMilkAndBranch(master.order_man,master.branch_no.Substring(0,4)))
            {
                err = string.Format("送奶员[{0}]与派奶仓库冲突", master.order_man);
                return false;
            }

            // The base save checks run last, and only after every sheet-specific rule has passed.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }
        /// <summary>
        /// 校验明日订奶状态
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public bool ValidateMilkPlanFlag(IList<t_wm_sheet_detail_extension> details, ref string err, FocusHelper focus)
        {
            // Returns true when an error was found, the reverse of the other validators; a plan id
            // with no plan row is reported as such.
            var plan_id = -100;
            // Each row of the copied list triggers its own plan lookup, and the loop stops at the
            // first bad row.
            var detailsList = details.Select(d => d).ToList();
            foreach (var item in detailsList)
            {
                plan_id = item.plan_id;
                // SingleOrDefault returns null when no plan row has this id, but throws if two
                // plan rows share it.
                var detail = _rep.t_rm_vip_reserve_milk_plan.SingleOrDefault(u => u.id == plan_id);
                if (detail == null)
                {
                    err = string.Format("会员[{0}]的订奶单[{1}]不存在！", item.vip_card_id, plan_id);
                    return true;
                }
                // Only plan_state 0 passes. The message shows one label for state 1 and the other
                // label for every other non-zero state.
                if (((int)detail.plan_state) != 0)
                {
                    err = string.Format("会员[{0}]的订奶单[{1}]状态为[{2}]，禁止审核", detail.card_id, detail.id, (((int)detail.plan_state) == 1 ? "暂停" : "退订"));
                    return true;
                }
            }
            // Also reached for an empty list, so no rows means no error.
            return false;

        }

        /// <summary>
        /// 校验派送日期
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public bool ValidateMilkPlanDate(t_wm_sheet_master master,IList<t_wm_sheet_detail_extension> details, ref string err, FocusHelper focus)
        {
            // Uses the same inverted result as ValidateMilkPlanFlag: true means an error was
            // found, and the loop stops at the first row that fails.
            var plan_id = -100;
            var detailsList = details.Select(d => d).ToList();
            foreach (var item in detailsList)
            {
                DateTime beginTime;
                DateTime endTime;
                plan_id = item.plan_id;
                // A missing plan row is reported before any date test, with the same text as in
                // ValidateMilkPlanFlag.
                var detail = _rep.t_rm_vip_reserve_milk_plan.SingleOrDefault(u => u.id == plan_id);
                if (detail == null)
                {
                    err = string.Format("会员[{0}]的订奶单[{1}]不存在！", item.vip_card_id, plan_id);
                    return true;
                }
                beginTime = detail.begin_date;
                endTime = detail.end_date;

                // Both plan bounds are inclusive: for a plan running 1 to 31 March, a valid_date
                // of 31 March passes and 1 April fails. Only the sheet-level valid_date is
                // compared, so every row is tested against the same day.
                if (master.valid_date > endTime || master.valid_date < beginTime)
                {
                    err = string.Format("会员[{0}]的派奶单[{1}]派送日期无效，请重新选择！",detail.card_id,master.sheet_no);
                    return true;
                }
            }
            return false;

        }
        /// <summary>
        /// Looks for an existing sheet that already covers the same staff, branch, day, area,
        /// member card and delivery time name as any row of this sheet. Returns true (duplicate
        /// found) with err set, and false when every row is free.
        /// </summary>
        public bool  ValidateMMSave(t_wm_sheet_master master, IList<t_wm_sheet_detail_extension> details, ref string err, FocusHelper focus)
        {
            string branchNo=master.branch_no;
            string orderMan=master.order_man;
            // The day is compared as a yyyy-MM-dd string on both sides, since CONVERT style 23
            // produces the same format. The time of day on either sheet is therefore ignored.
            DateTime date=Convert.ToDateTime(master.valid_date);
            var detailsList = details.Select(d => d).ToList();
            foreach (var item in detailsList)
            {
                string vipCardId=item.vip_card_id;
                string deliveryTimeName=item.delivery_time_name;
                string areaId=item.area_id;

                // Joins master, detail and extension rows. The trans_no = 'MM' condition in the
                // join limits matches to sheets of that type, and all six parameter filters must
                // match.
                string  sql=
                @"
SELECT m.trans_no,m.approve_flag,m.valid_date, m.sheet_no, m.branch_no,m.order_man,
  t.item_no,e.vip_card_id,e.vip_name,e.area_id,e.area_name, e.delivery_time,e.delivery_time_name 
  FROM  dbo.t_wm_sheet_master m
INNER JOIN   t_wm_sheet_detail t ON m.sheet_no=t.sheet_no AND m.trans_no='MM' 
INNER JOIN  t_wm_sheet_detail_extension  e ON e.flow_id=t.flow_id
  WHERE 
   m.order_man=@order_man
  AND CONVERT(varchar(10),m.valid_date, 23)=@valid_date
  AND m.branch_no=@branch_no
  AND e.area_id=@area_id
  AND e.vip_card_id=@vip_card_id
  AND e.delivery_time_name=@delivery_time_name ";
                 // Every value goes in as a parameter, and each result row fills a C2 by matching
                 // column names to property names.
                 List<C2> list =_rep.Database.SqlQuery<C2>(sql,
                       new SqlParameter("@order_man", orderMan),
                        new SqlParameter("@valid_date", date.ToString("yyyy-MM-dd")),
                        new SqlParameter("@branch_no", branchNo),
                        new SqlParameter("@area_id", areaId),
                        new SqlParameter("@vip_card_id", vipCardId),
                        new SqlParameter("@delivery_time_name", deliveryTimeName)).ToList();
                if (list != null)
                {
                    foreach (var d in list)
                    {
                        // approve_flag "1" selects the already-has-a-sheet message; any other
                        // value selects the message asking to approve the pending sheet first.
                        if (d.approve_flag.Trim()=="1")
                        {
                             err =string.Format("[{0}]在[{1}]的[{2}]已有派送单!", d.vip_name,d.valid_date.ToShortDateString().ToString(),d.delivery_time_name);
                        }
                        else
                        {
                             err = string.Format("[{0}]在[{1}]的[{2}]已有未审核派送单，请先审核!", d.vip_name, d.valid_date.ToShortDateString().ToString(), d.delivery_time_name);
                        }                    
                        // Returns on the first matching row for the first detail that has any
                        // match, so only one conflict is ever reported.
                        return true;
                    }
                }
                
            }
            // No detail matched an existing sheet, which includes the case of an empty detail
            // list.
            return false;

        }      
                
        #region private method

        /// <summary>
        /// Row shape for the duplicate-sheet query, filled by matching selected column names to
        /// property names. trans_no is selected but has no property, so it is not kept.
        /// </summary>
        private class C2
        {
            public DateTime valid_date { get; set; }
            public string sheet_no { get; set; }
            public string branch_no { get; set; }
            public string order_man { get; set; }
            public string item_no { get; set; }
            public string vip_card_id { get; set; }
            public string vip_name { get; set; }
            public string area_id { get; set; }
            public string area_name { get; set; }
            public int delivery_time { get; set; }
            public string delivery_time_name { get; set; }
            public string approve_flag { get; set; }

        }
        /// <summary>
        /// 检查数量是否是设置的包装倍数的倍数
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool CheckPackageRatio(IList<t_wm_sheet_detail> details, ref string err)
        {
            // Takes the first row whose real_qty leaves a remainder when divided by package_ratio,
            // skipping rows with ratio 1. With ratio 6, qty 12 passes and qty 14 fails with
            // remainder 2.
            var data = details.FirstOrDefault(p => p.real_qty % p.package_ratio != 0 && p.package_ratio != 1);

            if (data != null)
            {
                // Only the first offending row is named, with its item number, quantity and ratio.
                err = "保存失败，商品" + data.item_no + "的数量【" + data.real_qty + "】不是其包装率【" + data.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }


        /// <summary>
        /// 更新时校验。
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="addedDetails"></param>
        /// <param name="updatedDetails"></param>
        /// <param name="deletedDetails"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeUpdateSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, IList<t_wm_sheet_detail> addedDetails, IList<t_wm_sheet_detail> updatedDetails, IList<t_wm_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Same chain as ValidateBeforeNewSave, except the staff-to-branch match is not
            // repeated on update.
            if (!_deliveryStaffValidator.IsExisits(master.order_man))
            {
                err = string.Format("送奶员[{0}]不存在或无效!", master.order_man);
                return false;
            }

            if (!validHelp.ValidPayWay(master, ref err))
            {
                return false;
            }

            if (!ValidateVoucherNo(master, ref err))
                return false;

            if (!CheckStock(master, ref err))
                return false;

            if (!ValidateVoucherSheetState(master, ref err))
            {
                return false;
            }

            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }

            // The base update checks receive the added, updated and deleted row lists unchanged.
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 出库量不足时是否允许审核
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        protected virtual bool UnApproveWhenOutOfStock(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err)
        {
            var branchNo = master.branch_no;
            // Any value other than "1" (the default is "0") turns the whole check off, and the
            // method returns true.
            var allow = _sysSetSrv.GetSystemValByVarId("wm_stock_num", "0", true);
            // TradeVersions "A" selects the SQL paths, which read the saved detail rows and
            // include stock of combined parent items. Other versions use the details passed in.
            var isTradeA = _sysSetSrv.GetSystemValByVarId("TradeVersions", null, true) == "A";
            if (allow == "1")
            {
                // item_batch "1" splits the check into batch-barcode stock and plain branch stock.
                var item_batch = _sysSetSrv.GetSystemValByVarId("item_batch", "0", true);
                var strError = new StringBuilder();
                // flag records whether any row came up short. strError is copied into err only
                // when flag is set.
                bool flag = false;

                //启用批次管理
                if (item_batch == "1")
                {
                    // The combsplit join keeps only parent items whose combine_sta is '4', which
                    // gives each detail its comb_item_no. The branch and batch stock joins match
                    // either the item or that parent. NULLIF turns a stored barcode of '0' into
                    // NULL when no batch row matches, so such rows take the no-batch branch below.
                    if (isTradeA)
                    {
                        // Detail rows are read fresh from the database by sheet_no, so the check
                        // runs against the saved sheet, not the in-memory details passed in. A row
                        // keeps its own batch barcode when the branch has no stock row of that
                        // batch, so it is checked against a batch stock of 0.
                        var sql = @"
SELECT  d.item_no AS item_no,
cs.comb_item_no AS comb_item_no,
ISNULL(bs.item_barcode, NULLIF(d.item_barcode,'0')) AS item_barcode,
(ISNULL(d.real_qty,0) + ISNULL(d.send_qty,0)) AS out_qty,
ISNULL(s.stock_qty,0) AS s_qty,
ISNULL(bs.stock_qty,0) AS bs_qty 
FROM    t_wm_sheet_detail d
        LEFT JOIN ( SELECT  t.* FROM t_bd_item_combsplit t
                            INNER JOIN t_bd_item_info i ON i.item_no = t.comb_item_no AND i.combine_sta = '4'
                  ) cs ON cs.item_no = d.item_no
        LEFT JOIN t_im_branch_stock s ON (s.item_no=d.item_no OR s.item_no=cs.comb_item_no ) AND s.branch_no=@branch_no
        LEFT JOIN t_im_barcode_stock bs ON (bs.item_no=d.item_no OR bs.item_no=cs.comb_item_no) AND bs.item_barcode=d.item_barcode AND bs.branch_no=@branch_no
WHERE   d.sheet_no = @sheet_no ";
                        // Rows fill C1 by column alias. A detail can yield more than one row when
                        // stock rows of both the item and its parent join.
                        var unExistList = _rep.Database.SqlQuery<C1>(sql,
                            new SqlParameter("@branch_no", master.branch_no),
                            new SqlParameter("@sheet_no", master.sheet_no)
                        ).ToList();

                        // Every returned row is checked on its own, so the same item can appear
                        // more than once in the message.
                        foreach (var e in unExistList)
                        {
                            if (string.IsNullOrEmpty(e.item_barcode))
                            {
                                // Demand is summed over related rows: rows of the same item, rows
                                // whose parent is this item and, when this row has a parent, rows
                                // with the same parent or of the parent itself. Example: item A
                                // (parent C) out 4 and a row of C out 3 give A a total of 7. With
                                // s_qty 6, A is flagged with C named.
                                var out_qty = unExistList.Where(i => i.comb_item_no == e.item_no
                                 || i.item_no == e.item_no
                                 || !string.IsNullOrEmpty(e.comb_item_no) && i.comb_item_no == e.comb_item_no
                                 || !string.IsNullOrEmpty(e.comb_item_no) && i.item_no == e.comb_item_no
                                 ).Sum(i => i.out_qty);
                                if (out_qty > e.s_qty)
                                {
                                    strError.Append("商品[" + e.item_no + "]");

                                    if (!string.IsNullOrEmpty(e.comb_item_no))
                                        strError.Append("的自动转货主商品[" + e.comb_item_no + "]");
                                    strError.Append(",");
                                    flag = true;
                                }

                            }
                            else
                            {
                                // Batch rows use the same grouping but add up only rows with the
                                // same barcode. The total is compared with batch stock bs_qty
                                // instead of branch stock.
                                var out_qty = unExistList.Where(i => (i.comb_item_no == e.item_no
                                    || i.item_no == e.item_no
                                    || !string.IsNullOrEmpty(e.comb_item_no) && i.comb_item_no == e.comb_item_no
                                    || !string.IsNullOrEmpty(e.comb_item_no) && i.item_no == e.comb_item_no
                                    ) && i.item_barcode == e.item_barcode).Sum(i => i.out_qty);

                                if (out_qty > e.bs_qty)
                                {
                                    strError.Append("商品[" + e.item_no + "]");

                                    if (!string.IsNullOrEmpty(e.comb_item_no))
                                        strError.Append("的自动转货主商品[" + e.comb_item_no + "]");

                                    strError.Append("批次[" + e.item_barcode + "]");
                                    strError.Append(",");
                                    flag = true;
                                }

                            }
                        }
                        // The shortage suffix is appended even when nothing failed, but err
                        // receives the text only when flag is set. The same applies to the three
                        // other branches.
                        strError.Append("库存不足！");
                    }
                    else
                    {
                        // Works on the in-memory details: rows with barcode "0" or empty are
                        // checked against branch stock by trimmed item_no. A row is short when
                        // real_qty plus send_qty (nulls counted as 0) is positive and either no
                        // stock row exists or the sum exceeds stock_qty. So 5 out against 3 in
                        // stock is short, and 0 out is never short.
                        var nonPbatchs = from d in details
                                where d.item_barcode == "0" || string.IsNullOrEmpty(d.item_barcode)
                                join s in _rep.t_im_branch_stock.Where(t => t.branch_no == branchNo) on d.item_no.Trim() equals s.item_no.Trim() into tempS
                                from s1 in tempS.DefaultIfEmpty()
                                select new { d = d, s1 = s1 } into a
                                where (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > 0
                                 && (a.s1 == null || (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > (a.s1.stock_qty ?? 0))
                                 select new { item_no = a.d.item_no, item_barcode = "" };

                        // Rows with a real barcode are matched to batch stock on trimmed item_no
                        // and barcode, then given the same shortage test.
                        var pbatchs = from d in details
                                where d.item_barcode != "0" && !string.IsNullOrEmpty(d.item_barcode)
                                join s in _rep.t_im_barcode_stock.Where(t => t.branch_no == branchNo) on new { item_no = d.item_no.Trim(), item_barcode = d.item_barcode.Trim() } equals new { item_no = s.item_no.Trim(), item_barcode = s.item_barcode.Trim() } into tempS
                                from s1 in tempS.DefaultIfEmpty()
                                select new { d = d, s1 = s1 } into a
                                where (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > 0
                                     && (a.s1 == null || (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > (a.s1.stock_qty ?? 0))
                                select new { item_no = a.d.item_no, item_barcode = a.d.item_barcode };

                        // Both anonymous types have the same shape, so Union merges them and drops
                        // entries equal in item_no and barcode. An item short on several rows is
                        // listed once.
                        var errors = nonPbatchs.Union(pbatchs);
                        foreach (var e in errors)
                        {
                            strError.Append("商品[" + e.item_no + "]");

                            if (!string.IsNullOrEmpty(e.item_barcode))
                                strError.Append("批次[" + e.item_barcode + "]");
                            strError.Append(",");
                            flag = true;
                        }
                        strError.Append("库存不足！");
                    }
                }
                //非批次管理
                else
                {
                    if (isTradeA)
                    {
                        // Same saved-row query without the batch columns, so item_barcode and
                        // bs_qty keep their defaults in C1 on this path.
                        const string sql = @"
SELECT  d.item_no AS item_no,
cs.comb_item_no AS comb_item_no,
(ISNULL(d.real_qty,0) + ISNULL(d.send_qty,0)) AS out_qty,
ISNULL(s.stock_qty,0) AS s_qty
FROM    t_wm_sheet_detail d
        LEFT JOIN ( SELECT  t.* FROM t_bd_item_combsplit t
                            INNER JOIN t_bd_item_info i ON i.item_no = t.comb_item_no AND i.combine_sta = '4'
                  ) cs ON cs.item_no = d.item_no
        LEFT JOIN t_im_branch_stock s ON (s.item_no=d.item_no OR s.item_no=cs.comb_item_no ) AND s.branch_no=@branch_no      
WHERE   d.sheet_no = @sheet_no ";
                        var unExistList = _rep.Database.SqlQuery<C1>(sql,
                            new SqlParameter("@branch_no", master.branch_no),
                            new SqlParameter("@sheet_no", master.sheet_no)
                        ).ToList();

                        foreach (var e in unExistList)
                        {
                            // Grouping as in the batch path (own item, rows whose parent is this
                            // item, rows sharing or being this row's parent), compared with branch
                            // stock s_qty.
                            var out_qty = unExistList.Where(i => i.comb_item_no == e.item_no
                                || i.item_no == e.item_no
                                || !string.IsNullOrEmpty(e.comb_item_no) && i.comb_item_no == e.comb_item_no
                                || !string.IsNullOrEmpty(e.comb_item_no) && i.item_no == e.comb_item_no
                                ).Sum(i => i.out_qty);

                            if (out_qty > e.s_qty)
                            {
                                strError.Append("商品[" + e.item_no + "]");

                                if (!string.IsNullOrEmpty(e.comb_item_no))
                                    strError.Append("的自动转货主商品[" + e.comb_item_no + "]");
                                strError.Append(",");
                                flag = true;
                            }
                        }
                        strError.Append("库存不足！");
                    }
                    else
                    {
                        // Details are joined to branch stock on untrimmed item_no, with the same
                        // positive-and-exceeds test. An item with no stock row in this branch
                        // counts as short whenever its out quantity is positive.
                        var errors = from d in details
                            join s in _rep.t_im_branch_stock.Where(t => t.branch_no == branchNo) on d.item_no equals s.item_no into tempS
                            from s1 in tempS.DefaultIfEmpty()
                            select new {d = d, s1 = s1}
                            into a
                            where (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > 0
                                  && (a.s1 == null ||
                                      (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > (a.s1.stock_qty ?? 0))
                            select new {item_no = a.d.item_no};

                        foreach (var e in errors)
                        {
                            strError.Append("商品[" + e.item_no + "]");
                            strError.Append(",");
                            flag = true;
                        }
                        strError.Append("库存不足！");
                    }
                }
                // Any shortage blocks approval; without one the method falls through to true.
                if (flag)
                {
                    err = strError.ToString();
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// 验证[引用单据]。
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateVoucherNo(t_wm_sheet_master master, ref string err)
        {
            // An empty voucher_no needs no check.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                // Looks for a different sheet that cites the same trimmed voucher_no and is not
                // approved; approved sheets citing it do not block. The lookup spans every
                // trans_no in the master table.
                var voucher = (from i in _rep.t_wm_sheet_master
                               where i.sheet_no !=
                                     master.sheet_no &&
                                     i.voucher_no.Trim() == master.voucher_no.Trim() &&
                                     i.approve_flag != "1"
                               select new
                               {
                                   i.sheet_no
                               }).FirstOrDefault();

                if (voucher != null)
                {
                    var orderType = "";
                    var voucherType = "";
                    // Only SO and RI set the labels. For SO, the voucher label depends on whether
                    // voucher_no contains "SS". Any other trans_no leaves both labels empty in the
                    // message.
                    switch (master.trans_no)
                    {
                        case "SO":
                            orderType = "批发销售单";
                            if (master.voucher_no.Contains("SS"))
                            {
                                voucherType = "批发订单";
                            }
                            else
                            {
                                voucherType = "微店订单";
                            }

                            break;
                        case "RI":
                            orderType = "批发退货单";
                            voucherType = "批发销售单";
                            break;
                    }
                    // The arguments fill the text as follows: {0} is the voucher label, {1} the
                    // sheet label, {2} the cited voucher_no and {3} the blocking sheet_no.
                    err = string.Format("{0}[{2}]已被其他{1}[{3}]引入，请先审核该单据！", voucherType, orderType, master.voucher_no, voucher.sheet_no);
                    return false;

                }
            }
            return true;
        }

        /// <summary>
        /// 检查库存。
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool CheckStock(t_wm_sheet_master master, ref string err)
        {
            // An empty branch is refused before any query runs.
            if (string.IsNullOrEmpty(master.branch_no))
            {
                err = "仓库不能为空!";
                return false;
            }

            // Only rows whose IsClose is not "1" are found, so a branch flagged that way is
            // reported as missing rather than closed.
            var defBranch = (from i in _rep.t_bd_branch_info
                             where i.branch_no == master.branch_no
                                   && i.IsClose != "1"
                             select new
                             {
                                 i.branch_no,
                                 i.branch_clsno,
                                 i.isSupVisible,
                                 i.trade_type
                             }).FirstOrDefault();


            if (defBranch == null)
            {
                err = string.Format("仓库[{0}]不存在或无效！", master.branch_no);
                return false;
            }

            // A partial branch entity is built from the four selected fields. These are the only
            // values the two branch-service checks below receive.
            var branch = new t_bd_branch_info
            {
                branch_no = defBranch.branch_no,
                branch_clsno = defBranch.branch_clsno,
                isSupVisible = defBranch.isSupVisible,
                trade_type = defBranch.trade_type
            };

            if (_branchSrv.CheckIsClose(branch))
            {
                err = string.Format("仓库【{0}】已关闭，禁止发生业务!", defBranch.branch_no);
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                err = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", defBranch.branch_no);
                return false;
            }

            // Operator context comes from GlobalContext.Gvar, so the result depends on who is
            // logged in, not only on the sheet.
            var logBranchNo = GlobalContext.Gvar.LoginBranchNo;
            var isAreaOper = GlobalContext.Gvar.IsAreaOper;
            var branchAreaNo = GlobalContext.Gvar.CBranchAearNo;

            // Area operators with an area number may use only branches whose trimmed class number
            // starts with that number. Area "01" admits class "0102" and refuses "0201".
            if (isAreaOper && !string.IsNullOrEmpty(branchAreaNo))
            {
                // A trimmed class number shorter than the area number is refused.
                if (defBranch.branch_clsno.Trim().Length < branchAreaNo.Trim().Length || defBranch.branch_clsno.Trim().Substring(0, branchAreaNo.Trim().Length) != branchAreaNo.Trim())
                {
                    err = string.Format("仓库【{0}】不存在或没有权限！", defBranch.branch_no);
                    return false;
                }
            }
            else
            {
                // Other operators may use only branches whose number starts with the first four
                // characters of the login branch. Login "0001xx" admits "000105" and refuses
                // "000205".
                if (!defBranch.branch_no.StartsWith(logBranchNo.Substring(0, 4)))
                {
                    err = string.Format("仓库【{0}】不存在或没有权限！", defBranch.branch_no);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 库存量不足时程序提示控制
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public virtual bool ValidateWhenStockZero(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, DetailErrors detailErrors)
        {
            var branchNo = master.branch_no;
            // prompt_zero decides the outcome. "0" (the default) skips the check, "1" reports
            // shortages but passes, and "2" blocks. Any other value builds the message but still
            // passes.
            var allow = _sysSetSrv.GetSystemValByVarId("prompt_zero", "0", true);
            var isTradeA = _sysSetSrv.GetSystemValByVarId("TradeVersions", null, true) == "A";
            if (allow != "0")
            {
                var item_batch = _sysSetSrv.GetSystemValByVarId("item_batch", "0", true);
                var strError = new StringBuilder();
                bool flag = false;

                // Unlike UnApproveWhenOutOfStock, TradeVersions is tested before item_batch here.
                // Every shortage is also recorded per row in detailErrors.
                if (isTradeA)
                {
                    //启用批次管理
                    if (item_batch == "1")
                    {
                        // Same saved-row query as the batch path in UnApproveWhenOutOfStock:
                        // parent items with combine_sta '4', and stock of either the item or its
                        // parent.
                        string sql = @"
SELECT  d.item_no AS item_no,
cs.comb_item_no AS comb_item_no,
ISNULL(bs.item_barcode, NULLIF(d.item_barcode,'0')) AS item_barcode,
(ISNULL(d.real_qty,0) + ISNULL(d.send_qty,0)) AS out_qty,
ISNULL(s.stock_qty,0) AS s_qty,
ISNULL(bs.stock_qty,0) AS bs_qty 
FROM    t_wm_sheet_detail d
        LEFT JOIN ( SELECT  t.* FROM t_bd_item_combsplit t
                            INNER JOIN t_bd_item_info i ON i.item_no = t.comb_item_no AND i.combine_sta = '4'
                  ) cs ON cs.item_no = d.item_no
        LEFT JOIN t_im_branch_stock s ON (s.item_no=d.item_no OR s.item_no=cs.comb_item_no ) AND s.branch_no=@branch_no
        LEFT JOIN t_im_barcode_stock bs ON (bs.item_no=d.item_no OR bs.item_no=cs.comb_item_no) AND bs.item_barcode=d.item_barcode AND bs.branch_no=@branch_no
WHERE   d.sheet_no = @sheet_no ";
                        var unExistList = _rep.Database.SqlQuery<C1>(sql,
                            new SqlParameter("@branch_no", master.branch_no),
                            new SqlParameter("@sheet_no", master.sheet_no)
                        ).ToList();

                        foreach (var e in unExistList)
                        {
                            if (string.IsNullOrEmpty(e.item_barcode))
                            {
                                // Related rows are summed with the same grouping as in
                                // UnApproveWhenOutOfStock and compared with branch stock s_qty.
                                var out_qty = unExistList.Where(i => i.comb_item_no == e.item_no
                                    || i.item_no == e.item_no
                                    || !string.IsNullOrEmpty(e.comb_item_no) && i.comb_item_no == e.comb_item_no
                                    || !string.IsNullOrEmpty(e.comb_item_no) && i.item_no == e.comb_item_no
                                    ).Sum(i => i.out_qty);

                                if (out_qty > e.s_qty)
                                {
                                    strError.Append("商品[" + e.item_no + "]");

                                    if (!string.IsNullOrEmpty(e.comb_item_no))
                                        strError.Append("的自动转货主商品[" + e.comb_item_no + "]");
                                    strError.Append(",");

                                    // The row error names the parent item when there is one, so
                                    // the per-row text shows whose stock ran out.
                                    detailErrors.AddDetailError(e.item_no, string.IsNullOrEmpty(e.comb_item_no) ? "库存不足！" : "自动转货主商品[" + e.comb_item_no + "]库存不足！");

                                    flag = true;
                                }

                            }
                            else
                            {
                                var out_qty = unExistList.Where(i => (i.comb_item_no == e.item_no
                                    || i.item_no == e.item_no
                                    || !string.IsNullOrEmpty(e.comb_item_no) && i.comb_item_no == e.comb_item_no
                                    || !string.IsNullOrEmpty(e.comb_item_no) && i.item_no == e.comb_item_no
                                    ) && i.item_barcode == e.item_barcode).Sum(i => i.out_qty);

                                if (out_qty > e.bs_qty)
                                {
                                    strError.Append("商品[" + e.item_no + "]");

                                    if (!string.IsNullOrEmpty(e.comb_item_no))
                                        strError.Append("的自动转货主商品[" + e.comb_item_no + "]");

                                    strError.Append("批次[" + e.item_barcode + "]");
                                    strError.Append(",");

                                    // Batch shortages are recorded with the barcode, keyed by both
                                    // item and batch.
                                    detailErrors.AddDetailError(e.item_no, e.item_barcode, string.IsNullOrEmpty(e.comb_item_no) ? "库存不足！" : "自动转货主商品[" + e.comb_item_no + "]库存不足！");

                                    flag = true;
                                }

                            }
                        }
                    }
                    //非批次管理
                    else
                    {
                        // Non-batch version of the saved-row query. It yields only item, parent,
                        // out quantity and branch stock.
                        string sql = @"
SELECT  d.item_no AS item_no,
cs.comb_item_no AS comb_item_no,
(ISNULL(d.real_qty,0) + ISNULL(d.send_qty,0)) AS out_qty,
ISNULL(s.stock_qty,0) AS s_qty
FROM    t_wm_sheet_detail d
        LEFT JOIN ( SELECT  t.* FROM t_bd_item_combsplit t
                            INNER JOIN t_bd_item_info i ON i.item_no = t.comb_item_no AND i.combine_sta = '4'
                  ) cs ON cs.item_no = d.item_no
        LEFT JOIN t_im_branch_stock s ON (s.item_no=d.item_no OR s.item_no=cs.comb_item_no ) AND s.branch_no=@branch_no      
WHERE   d.sheet_no = @sheet_no ";
                        var unExistList = _rep.Database.SqlQuery<C1>(sql,
                            new SqlParameter("@branch_no", master.branch_no),
                            new SqlParameter("@sheet_no", master.sheet_no)
                        ).ToList();

                        foreach (var e in unExistList)
                        {
                            // Same grouping as above, and a total above s_qty flags the row.
                            var out_qty = unExistList.Where(i => i.comb_item_no == e.item_no
                                || i.item_no == e.item_no
                                || !string.IsNullOrEmpty(e.comb_item_no) && i.comb_item_no == e.comb_item_no
                                || !string.IsNullOrEmpty(e.comb_item_no) && i.item_no == e.comb_item_no
                                ).Sum(i => i.out_qty);

                            if (out_qty > e.s_qty)
                            {
                                strError.Append("商品[" + e.item_no + "]");

                                if (!string.IsNullOrEmpty(e.comb_item_no))
                                    strError.Append("的自动转货主商品[" + e.comb_item_no + "]");
                                strError.Append(",");

                                detailErrors.AddDetailError(e.item_no, string.IsNullOrEmpty(e.comb_item_no) ? "库存不足！" : "自动转货主商品[" + e.comb_item_no + "]库存不足！");

                                flag = true;
                            }
                        }
                    }
                }
                //启用批次管理
                else if (item_batch == "1")
                {
                    // Tests the in-memory details. Each detail is paired with its item info row,
                    // so a detail with no item info row drops out of both sets. Items whose stock
                    // type is not "P" are checked against branch stock, counted as 0 when no row
                    // exists, with no positive-quantity filter yet.
                    var nonPbatchs = from d in details
                                     from i in _rep.t_bd_item_info.Where(k => k.stock_type != "P" && k.item_no == d.item_no)
                                     join s in _rep.t_im_branch_stock.Where(t => t.branch_no == branchNo) on d.item_no equals s.item_no into tempS
                                     from s1 in tempS.DefaultIfEmpty()
                                     select new { d = d, i = i, s1 = s1 } into a
                                     where (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > (a.s1 == null ? 0 : (a.s1.stock_qty ?? 0))
                                     select new { item_no = a.d.item_no, item_barcode = "" ,isPc =false, real_qty = a.d.real_qty ?? a.d.send_qty ?? 0};


                    // Items with stock type "P" are matched to batch stock on the detail's
                    // untrimmed item_no and barcode against trimmed stock values.
                    var pbatchs = from d in details
                                  from i in _rep.t_bd_item_info.Where(k => k.stock_type == "P" && k.item_no == d.item_no)
                                  join s in _rep.t_im_barcode_stock.Where(t => t.branch_no == branchNo) on new { item_no = d.item_no, item_barcode = d.item_barcode } equals new { item_no = s.item_no.Trim(), item_barcode = s.item_barcode.Trim() } into tempS
                                  from s1 in tempS.DefaultIfEmpty()
                                  select new { d = d, i = i, s1 = s1 } into a
                                  where (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > (a.s1 == null ? 0 : (a.s1.stock_qty ?? 0))
                                  select new { item_no = a.d.item_no, item_barcode = a.d.item_barcode, isPc = true, real_qty = a.d.real_qty ?? a.d.send_qty ?? 0};

                    // Union merges entries that are equal in all four fields.
                    var errors = nonPbatchs.Union(pbatchs);
                    foreach (var e in errors)
                    {
                        // This test uses real_qty, or send_qty when real_qty is null, while the
                        // shortage test adds both. Real_qty 0 with send_qty 5 is short against
                        // empty stock but is skipped here.
                        if (e.real_qty > 0)
                        {
                        strError.Append("商品[" + e.item_no + "]");

                            if (e.isPc)
                                strError.Append("批次[" + e.item_barcode + "]");
                        strError.Append("，");

                            // Non-batch entries pass an empty barcode to the three-argument
                            // overload.
                            detailErrors.AddDetailError(e.item_no, e.item_barcode, "库存不足！");

                            flag = true;
                        }
                    }
                }
                //非批次管理
                else
                {
                    // Details are joined to branch stock on untrimmed item_no and flagged when out
                    // quantity is positive and exceeds stock, or when no stock row exists.
                    var errors = from d in details
                                 join s in _rep.t_im_branch_stock.Where(t => t.branch_no == branchNo) on d.item_no equals s.item_no into tempS
                                 from s1 in tempS.DefaultIfEmpty()
                                 select new { d = d, s1 = s1 } into a
                                 where (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > 0
                                      && (a.s1 == null || (a.d.real_qty ?? 0) + (a.d.send_qty ?? 0) > (a.s1.stock_qty ?? 0))
                                 select new { item_no = a.d.item_no };

                    foreach (var e in errors)
                    {
                        strError.Append("商品[" + e.item_no + "]");
                        strError.Append("，");
                        flag = true;

                        // Uses the two-argument overload, since this path has no barcode.
                        detailErrors.AddDetailError(e.item_no, "库存不足！");
                    }
                }

                if (flag)
                {
                    // TrimEnd strips trailing full-width commas, the separator the non-TradeA
                    // paths use, before the shortage suffix is added.
                    var str =
                       strError.ToString().TrimEnd('，') + "库存不足！";

                    // The message always ends by pointing to the warehouse setting that controls
                    // this prompt.
                    err = str + "可在【仓库】-【仓库设置】-【商品出库时，库存量不足时提示】中进行设置。";
                    // prompt_zero "1" only warns: err stays set while true is returned.
                    if (allow == "1")
                    {
                        return true;
                    }
                    else if (allow == "2")
                    {
                        // prompt_zero_OnlyHQ "1" limits blocking to branches whose number starts
                        // with "0000". Other branches fall through to true with err still set.
                        var onlyhq = _sysSetSrv.GetSystemValByVarId("prompt_zero_OnlyHQ", "0", true);
                        if (onlyhq == "1")
                        {
                            if (master.branch_no.Substring(0, 4) == "0000")
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            // Reached when the check is off, nothing is short, or the setting only warns.
            return true;
        }

        /// <summary>
        /// 验证单据状态。
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ValidateVoucherSheetState(t_wm_sheet_master master, ref string err)
        {
            // Without a voucher_no nothing is checked.
            if (!string.IsNullOrEmpty(master.voucher_no))
            {
                // The referenced sheet is looked up in the same master table by trimmed sheet_no.
                // If none exists, the check passes.
                var order = (from i in _rep.t_wm_sheet_master
                             where i.sheet_no.Trim() ==
                                   master.voucher_no.Trim()
                             select new
                             {
                                 i.sheet_no,
                                 i.order_status
                             }).FirstOrDefault();

                if (order != null)
                {
                    // order_status "2" and "3" block with different messages; any other status
                    // passes.
                    if (order.order_status == "2")
                    {
                        err = "您所引用的单据" + order.sheet_no + "已经完成！";
                        return false;
                    }

                    if (order.order_status == "3")
                    {
                        err = "您所引用的单据" + order.sheet_no + "已经终止！";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Row shape for the stock queries, filled by column alias. out_qty is real_qty plus
        /// send_qty with nulls counted as 0, and the non-batch queries select no item_barcode or
        /// bs_qty.
        /// </summary>
        private class C1
        {
            public string item_no { get; set; }
            public string comb_item_no { get; set; }
            public string item_barcode { get; set; }
            public decimal out_qty { get; set; }
            public decimal s_qty { get; set; }
            public decimal bs_qty { get; set; }
        }
        #endregion
        #region     私有类PODetailInfo

        /// <summary>
        /// 特价订单信息类
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            /// 组合商品拆分对象
            /// </summary>
            public t_bd_item_info combsplit;
            /// <summary>
            /// 是否卖品
            /// </summary>
            public string sale_flag;

            /// <summary>
            /// 商品数量
            /// </summary>
            public decimal item_qty;
        }

        #endregion
    }
}
