/*
 * Validates payin sheets before a new save, an update save and approval. Each sheet is a master
 * plus detail lines, one per cashier and payment way. Each entry point runs branch checks, then
 * detail checks, then the base validator, and stops at the first failure, returning its message
 * through the ref error string. Detail checks confirm that each cashier and payment way exists,
 * then compare the line amount with what that cashier still owes for that payment way on the sell
 * date. The owed total comes from GetCashierShouldJKAmt and the paid total from approved payin
 * sheets; MergeCahsierJKModel copies the paid figure onto the owed list before the loop reads it.
 */
using EVMETOR.Common;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Rtm.Contract;
using JalviNo.CalteNo.Domain.Rtm.Implement;

using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalviNo.CalteNo.Domain.Rtm.Implement
{
    /// <summary>
    /// 缴款单校验实现类
    /// </summary>
    public partial class JKValidator : BaseSheetValidator<t_rm_payin_master, t_rm_payin_detail>
    {
        /// <summary>
        /// Concrete services and the repository are created once per validator instance; _rep is
        /// queried directly for operators, payment definitions and earlier payin sheets.
        /// </summary>
        ISupplyService _supSrv = new SupplyService();
        EvmetorRepository _rep = new EvmetorRepository();
        IBranchService _branchSrv = new BranchService();
        ISaleSettingService _saleSet = new SaleSettingService();

        /// <summary>
        /// s新增保存前校验
        /// </summary>
        /// <param name="master">缴款单主表实体</param>
        /// <param name="details">缴款单子表实体列表</param>
        /// <param name="focus">焦点</param>
        /// <param name="err">出错返回消息</param>
        /// <returns>true/false</returns>
        public override bool ValidateBeforeNewSave(t_rm_payin_master master, IList<t_rm_payin_detail> details, ref string err, FocusHelper focus)
        {
            // The order decides which message reaches err: master branch first, then the creator
            // branch, then the details; the base check runs only when all of these pass.
            if (!ValidateMaster(master, ref err)) return false;
            if (!CheckBranchForCreator(master, ref err)) return false;
            if (!ValidateDatails(master, details, ref err, focus)) return false;

            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }


        /// <summary>
        /// u修改保存前校验
        /// </summary>
        /// <param name="master">缴款单主表实体</param>
        /// <param name="details">缴款单详情实体列表</param>	
        /// <param name="focus">焦点</param>
        /// <param name="err">出错返回消息</param>
        /// <param name="addedDetails">新增明细</param>
        /// <param name="updatedDetails">修改明细</param>
        /// <param name="deletedDetails">删除明细</param>
        /// <returns>true/false</returns>
        public override bool ValidateBeforeUpdateSave(t_rm_payin_master master,
            IList<t_rm_payin_detail> details,
            IList<t_rm_payin_detail> addedDetails,
            IList<t_rm_payin_detail> updatedDetails,
            IList<t_rm_payin_detail> deletedDetails,
            ref string err,
            FocusHelper focus)
        {
            // Unlike a new save, an update does not repeat the creator-branch check.
            if (!ValidateMaster(master, ref err)) return false;

            if (!ValidateDatails(master, details, ref err, focus)) return false;

            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 审核前校验
        /// </summary>
        /// <param name="master">缴款单主表实体</param>
        /// <param name="details">缴款单详情实体列表</param>
        /// <param name="focus">焦点</param>
        /// <param name="err">出错返回消息</param>
        /// <returns>true/false</returns>
        public override bool ValidateBeforeApprove(t_rm_payin_master master, IList<t_rm_payin_detail> details, ref string err, FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) return false;

            if (!ValidateDatails(master, details, ref err, focus)) return false;

            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// 校验缴款单主表
        /// </summary>
        /// <param name="master">实体</param>
        /// <param name="msg">出错返回消息</param>
        /// <returns>true/false</returns>
        public override bool ValidateMaster(t_rm_payin_master master, ref string msg)
        {
            // Messages are gathered in a StringBuilder, though only the branch check feeds it
            // here; msg is left untouched when the master is valid.
            StringBuilder msgs = new StringBuilder();

            string err = "";
            if (!CheckBranch(master.branch_no, ref err))
                msgs.AppendLine(err);



            if (msgs.Length > 0)
            {
                msg = msgs.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads every amount it needs before the loop, then checks each detail line in order and
        /// returns false on the first blocking problem.
        /// </summary>
        public bool ValidateDatails(t_rm_payin_master master, IList<t_rm_payin_detail> details, ref string err, FocusHelper focus)
        {

            //校验要点一:缴款人员

            //校验要点二:付款方式是否存在以及是否无需缴款
            // 主要是遍历缴款单每个明细校验付款方式是否存在以及是否无需缴款
            var cashiersRaw = details.Select(d => new CashierJKModel { cashierId = d.casher_id, branch_no = master.branch_no, pay_way = d.pay_way });
            // selldate must have a value, since .Value on a null nullable throws
            // InvalidOperationException; the date is passed as a yyyy-MM-dd string and parsed back
            // in GetHavJKAmt.
            var groupCashier = GetCashierShouldJKAmt(master.branch_no, cashiersRaw.ToList(), master.selldate.Value.ToString("yyyy-MM-dd")); //收银员应交款项统计

            var groupJK = GetHavJKAmt(cashiersRaw.ToList(), master.selldate.Value.ToString("yyyy-MM-dd"), master.branch_no);//收银员收款项统计

            // After this call, each row in groupCashier carries hasJkAmt, which is 0 where no
            // approved payment was found.
            MergeCahsierJKModel(groupCashier, groupJK);

            //按付款方式查询出付款方式
            var payWays = details.Select(x => x.pay_way).ToList();
            // The payment definitions are loaded in one query; the loop then compares pay ways
            // case-insensitively in memory.
            var payWayList = _rep.t_bd_payment_info.Where(x => payWays.Contains(x.pay_way)).ToList();

            _saleSet.JKDownAmt();
            _saleSet.JKUpAmt();

            // Mode 1 only sets err and keeps looping, so the method can return true with a warning
            // left in err; mode 2 returns false; any other value skips that comparison.
            int downAlert = _saleSet.JKDownAlert();
            int upAlert = _saleSet.JKUpAlert();
            foreach (var item in details)
            {
                // The cashier must be flagged "1" and have a status containing 正常; the detail's id
                // is trimmed before the match.
                bool exsitCasher = _rep.t_sys_operator.Where(t => t.cashier_flag == "1" && t.oper_status.Contains("正常") && t.oper_id == item.casher_id.Trim()).Count() > 0;
                if (!exsitCasher)
                {
                    err = "收银员：[" + item.casher_id + "] 不存在或者无效";
                    return false;
                }
                // An unknown pay way is reported separately from one whose jk_flag is not "1".
                if (!payWayList.Any(x => x.pay_way.ToUpper() == item.pay_way.ToUpper().Trim()))
                {
                    err = "收银员：[" + item.casher_id + "] 付款方式：[" + item.pay_way + "] 不存在";
                    return false;
                }
                if (!payWayList.Any(x => x.pay_way.ToUpper() == item.pay_way.ToUpper().Trim() && "1".Equals(x.jk_flag)))
                {
                    err = "收银员：[" + item.casher_id + "] 付款方式：[" + item.pay_way + "] 无需缴款";
                    return false;
                }

                // The cashier and pay-way pair must appear in the owed list, matched without
                // regard to case; a pair with nothing owed is rejected here.
                var cashier = groupCashier.FirstOrDefault(e => e.cashierId.ToLower() == item.casher_id.ToLower() && e.pay_way.ToUpper().Trim() == item.pay_way.ToUpper().Trim());
                if (cashier == null)
                {
                    err = "收银员：[" + item.casher_id + "] 缴款项：[" + item.pay_way + "] 无需缴款";
                    return false;
                }

                //下限预警
                if (downAlert == 1)
                {
                    // The outstanding amount is shouldJKAmt minus hasJkAmt. For example, with 1300
                    // owed, 0 paid and a line of 740, the message shows 740.00, 1300.00 and a gap
                    // of 560.00.
                    if (item.par_value < (cashier.shouldJKAmt - cashier.hasJkAmt))
                    {
                        err = string.Format("缴款金额：{0:f2}低于应缴金额:{1:f2}差额:{2:f2}", item.par_value, (cashier.shouldJKAmt - cashier.hasJkAmt), (cashier.shouldJKAmt - cashier.hasJkAmt) - item.par_value);
                    }
                }
                //下限是否拦截
                if (downAlert == 2)
                {
                    if (item.par_value < (cashier.shouldJKAmt - cashier.hasJkAmt))
                    {
                        err = string.Format("缴款金额：{0:f2}低于应缴金额:{1:f2}差额:{2:f2}", item.par_value, (cashier.shouldJKAmt - cashier.hasJkAmt), (cashier.shouldJKAmt - cashier.hasJkAmt) - item.par_value);
                        return false;
                    }
                }
                //上限预警
                if (upAlert == 1)
                {
                    if (item.par_value > (cashier.shouldJKAmt - cashier.hasJkAmt))
                    {
                        err = string.Format("缴款金额：{0:f2}高于应缴金额:{1:f2}差额:{2:f2}", item.par_value, (cashier.shouldJKAmt - cashier.hasJkAmt), (item.par_value - (cashier.shouldJKAmt - cashier.hasJkAmt)));
                    }
                }
                //上限是否拦截
                if (upAlert == 2)
                {
                    // For example, with 1300 owed, 500 already paid and a line of 900, the
                    // outstanding amount is 800 and the line is 100 over, so the save is blocked.
                    if (item.par_value > (cashier.shouldJKAmt - cashier.hasJkAmt))
                    {
                        err = string.Format("缴款金额：{0:f2}高于应缴金额:{1:f2}差额:{2:f2}", item.par_value, (cashier.shouldJKAmt - cashier.hasJkAmt), (item.par_value - (cashier.shouldJKAmt - cashier.hasJkAmt)));
                        return false;
                    }
                }
            }
            // This true is also reached when a warning mode has left a message in err.
            return true;
        }
        private bool CheckBranch(string branchNo, ref string msg)
        {
            // A null branchNo throws on Trim before this test, and a whitespace-only number counts
            // as empty.
            if (string.IsNullOrEmpty(branchNo.Trim()))
            {
                msg = "分店编号为空!";
                return false;
            }
            // Existence is checked first, then a closed branch and then a sample branch are each
            // rejected with their own message.
            var branch = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (branch == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }

            if (_branchSrv.CheckIsClose(branch))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", branch.branch_no);
                return false;
            }

            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                msg = string.Format("分店【{0}】是试用品分店，禁止发生业务!", branch.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A sheet created by branch "0000" passes for any branch; otherwise the creating branch
        /// must equal the sheet's branch, so a sheet created by 0101 for 0101 passes and one
        /// created for 0102 fails.
        /// </summary>
        private bool CheckBranchForCreator(t_rm_payin_master model, ref string msg)
        {
            //总部创建的单据
            if (model.create_branch == "0000")
                return true;

            //当前店只能创建自己的单据
            if (model.create_branch == model.branch_no)
                return true;

            msg = string.Format("分店【{0}】无效，请检查!", model.branch_no);
            return false;
        }

        /// <summary>
        /// Clears msg first, then requires a payment definition with pay_flag "2" whose pay_way
        /// equals the trimmed input.
        /// </summary>
        private bool CheckPayWay(string payway, ref string msg)
        {
            msg = string.Empty;
            if (string.IsNullOrEmpty(payway.Trim()))
            {
                msg = "付款方式为空！";
                return false;
            }

            t_bd_payment_info payway_model = _rep.t_bd_payment_info.FirstOrDefault(e => e.pay_flag == "2" && e.pay_way == payway.Trim());

            if (payway_model == null)
            {
                msg = string.Format("付款方式{0}不存在或无效！", payway.Trim());
                return false;
            }
            return true;
        }


        /// <summary>
        /// Checks a non-empty number, then existence, then a frozen account, and puts the trimmed
        /// number into each message.
        /// </summary>
        private bool CheckSupply(string supplyNo, ref string msg)
        {
            if (string.IsNullOrEmpty(supplyNo.Trim()))
            {
                msg = "供应商编号为空!";
                return false;
            }


            var supply = _supSrv.GetSupply(supplyNo.Trim());
            if (supply == null)
            {
                msg = string.Format("供应商[{0}]不存在!", supplyNo.Trim());
                return false;
            }


            //被冻结账款
            if (_supSrv.CheckIsFrozenBussiness(supply))
            {
                msg = string.Format("供应商[{0}]已被冻结账款，禁止发生任何业务！", supplyNo.Trim());
                return false;
            }

            return true;
        }


        /// <summary>
        /// 缴款数据汇总
        /// </summary>
        /// <param name="cashier"></param>
        /// <returns></returns>
        private List<CashierJKModel> GetHavJKAmt(List<CashierJKModel> cashier, string saleDate, string branch_no)
        {
            // Sums par_value × rate from approved payin sheets of one day, grouped by branch,
            // cashier and pay way; for example, lines of 100 at rate 1 and 50 at rate 2 give 200.
            List<CashierJKModel> models = new List<CashierJKModel>();
            // Empty strings are dropped from both filters, while null values stay in them.
            var payWays = cashier.Where(e => e.pay_way != "").Select(e => e.pay_way);
            var cashierIds = cashier.Where(e => e.cashierId != "").Select(e => e.cashierId);
            var sDate = DateTime.Parse(saleDate);
            // The end bound of 23:59:59.997 on the same day makes the range cover the whole sell
            // date.
            var eDate = new DateTime(sDate.Year, sDate.Month, sDate.Day, 23, 59, 59, 997);

            // The branch is matched by prefix, so branches whose numbers start with the given one
            // are also summed; the join pairs each master with its details through sheet_no.
            var a = _rep.t_rm_payin_master.Where(e => e.approve_flag == "1" && e.selldate >= sDate && e.selldate <= eDate && e.branch_no.StartsWith(branch_no.Trim()))
                .SelectMany(p => _rep.t_rm_payin_detail, (p, d) => new { p, d })
                .Where(e => e.d.sheet_no == e.p.sheet_no && cashierIds.Contains(e.d.casher_id) && payWays.Contains(e.d.pay_way))
                .Select(p => new { branch_no = p.p.branch_no, casher_id = p.d.casher_id, pay_way = p.d.pay_way, par_value = p.d.par_value, rate = p.d.rate })
                .GroupBy(p => new { branch_no = p.branch_no, casher_id = p.casher_id, pay_way = p.pay_way })
                .Select(g => new CashierJKModel
                {
                    branch_no = g.Key.branch_no,
                    cashierId = g.Key.casher_id,
                    pay_way = g.Key.pay_way,
                    hasJkAmt = g.Sum(e => e.par_value * e.rate)
                });

            List<CashierJKModel> temp = a.ToList();

            if (temp != null && temp.Any())
            {
                //合并
                cashier.ForEach(e =>
                 {
                     // The match uses only the cashier and pay way, not the branch. Inputs with no
                     // match are left out, and a pair repeated in the input adds the same result
                     // object twice.
                     var item = temp.FirstOrDefault(f => f.cashierId == e.cashierId && f.pay_way == e.pay_way);
                     if (item != null)
                     {
                         models.Add(item);
                     }
                 });
            }
            else
            {
                // When no approved payment exists at all, every input gets a row with hasJkAmt set
                // to 0 instead of being left out.
                cashier.ForEach(e =>
                {
                    var item = new CashierJKModel
                    {
                        branch_no = e.branch_no,
                        cashierId = e.cashierId,
                        pay_way = e.pay_way,
                        hasJkAmt = 0L
                    };
                    models.Add(item);
                });
            }

            return models;
        }


        /// <summary>
        /// 每个收银员每个付款方式的应缴款项 = 合并统计表
        /// 收银员已收金额 = 从缴款付款单统计
        /// 比如明日良品300 + 饼干1000 = 1300  ,接着收银员填入740 ,740 < 1300 ,状态就是不足
        /// </summary>
        /// <param name="shouldAmt">应缴金额</param>
        /// <param name="havAmt">已缴金额</param>
        private void MergeCahsierJKModel(List<CashierJKModel> shouldAmt, List<CashierJKModel> havAmt)
        {
            foreach (var item in shouldAmt)
            {
                // The match is exact on branch, cashier and pay way, so it is case-sensitive,
                // unlike the comparisons in the detail loop.
                CashierJKModel model = havAmt.FirstOrDefault(e => e.branch_no == item.branch_no && e.cashierId == item.cashierId && e.pay_way == item.pay_way);
                if (model != null)
                {
                    item.hasJkAmt = model.hasJkAmt;
                }
                //避免收款修改前单据为空，引发空引用error.
                else
                {
                    // Setting 0 here means a row with no matching payment never keeps an earlier
                    // value.
                    item.hasJkAmt = 0L;
                }
            }
        }
    }
}
