/*
 * Validates a cash master record before it is saved, checking its branch, handler and payment
 * method against stored data. ValidateMaster runs all three checks and gathers every failure
 * message, one per line, into msg. A new save checks only the master and ignores its details. An
 * update save checks the master first and only then runs the base class's validation of the detail
 * changes.
 */
namespace JalviNo.CalteNo.Domain.Rtm.Implement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using JalviNo.CalteNo.Domain.Core;
    using JalviNo.CalteNo.Entity;
    using JalviNo.CalteNo.Infrastructure.Repositories;
    using JalviNo.CalteNo.Domain.Bas.Contract;
    using JalviNo.CalteNo.Domain.Bas.Implement;
    using JalviNo.CalteNo.Domain.Admin.Contract;
    using JalviNo.CalteNo.Domain.Admin.Implement;

    public class AOValidator : BaseSheetValidator<t_fm_cash_master, t_fm_cash_detail>
    {
        /// <summary>
        /// Created with each validator; _rep serves the payment-method lookup, while the two
        /// services serve the branch and handler checks.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();
        private IBranchService _branchSrv = new BranchService();
        private IOperService _operSrv = new OperService();

        #region 构造方法
        public AOValidator()
            : base()
        { 

        }

        #endregion

        #region 数据校验
        /// <summary>
        /// Details and focus are not used here, and the base new-save validation is not called.
        /// </summary>
        public override bool ValidateBeforeNewSave(
            t_fm_cash_master master,
            IList<t_fm_cash_detail> details,
            ref string err,
            FocusHelper focus)
        {
            if (!ValidateMaster(master, ref err)) return false;
            return true;
        }

        public override bool ValidateBeforeUpdateSave(
            t_fm_cash_master master,
            IList<t_fm_cash_detail> details,
            IList<t_fm_cash_detail> addedDetails,
            IList<t_fm_cash_detail> updatedDetails,
            IList<t_fm_cash_detail> deletedDetails,
            ref string err,
            FocusHelper focus)
        {
            // If the master fails, the base validation of the detail changes is skipped and err
            // holds only the master messages.
            if (!ValidateMaster(master, ref err)) return false;
            bool retFlag = base.ValidateBeforeUpdateSave(master, details, addedDetails,
                updatedDetails, deletedDetails, ref err, focus);
            return retFlag;
        }

        /// <summary>
        /// 验证主档实体
        /// </summary>
        public override bool ValidateMaster(t_fm_cash_master model, ref string msg)
        {
            // All three checks always run; a failing check overwrites the shared errMsg before it
            // is appended, so each line belongs to that check. For example, an empty branch plus
            // an unknown pay way "X" gives two lines. When all checks pass, msg is left unchanged.
            var sb = new StringBuilder();
            string errMsg = "";
            if (!CheckStock(model.branch_no, ref errMsg))
            {
                sb.AppendLine(errMsg);
            }
            if (!CheckOrderMan(model.order_man, ref errMsg))
            {
                sb.AppendLine(errMsg);
            }
            if (!CheckPayWay(model.pay_way, ref errMsg))
            {
                sb.AppendLine(errMsg);
            }
            if (sb.Length > 0)
            {
                msg = sb.ToString();
                return false;
            }
            return true;
        }
        #endregion

        #region 私有方法
        private bool CheckStock(string stockNo, ref string msg)
        {
            if (string.IsNullOrWhiteSpace(stockNo))
            {
                msg = "分店为空!";
                return false;
            }

            // The lookup uses the trimmed number; the closed message shows the stored branch_no
            // rather than the input.
            var stock = _branchSrv.GetOnlyBranch(stockNo.Trim(), 4);
            if (stock == null)
            {
                msg = string.Format("分店【{0}】不存在!", stockNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(stock))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", stock.branch_no);
                return false;
            }
            return true;
        }

        private bool CheckOrderMan(string manNo, ref string msg)
        {
            if (string.IsNullOrWhiteSpace(manNo))
            {
                msg = "经手人为空!";
                return false;
            }

            // The handler must exist and must not be blocked; either failure stops further checks
            // in this method.
            var man = _operSrv.GetOperator(manNo.Trim());
            if (man == null)
            {
                msg = string.Format("经手人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(man))
            {
                msg = string.Format("经手人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        private bool CheckPayWay(string payway, ref string msg)
        {
            if (string.IsNullOrWhiteSpace(payway))
            {
                msg = "付款方式为空!";
                return false;
            }

            // The query matches payway as passed, without trimming, and only rows whose pay_flag
            // is "2". It selects only the pay_way column, and no matching row gives null.
            var pay = _rep.t_bd_payment_info.Where(x => x.pay_way == payway && x.pay_flag == "2")
                .Select(x => new { pay_way = x.pay_way }).FirstOrDefault();
            if (pay == null)
            {
                msg = string.Format("付款方式【{0}】不存在!", payway.Trim());
                return false;
            }
            return true;
        }
        #endregion
    }
}
