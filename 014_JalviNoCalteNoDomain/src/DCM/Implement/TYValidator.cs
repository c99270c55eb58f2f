/*
 * Validates a sample-claim sheet, in which d_branch_no is the sample warehouse that goods are
 * claimed from and branch_no is the issuing branch. New save, update save and approval all run
 * ValidateMaster first, then the base validator, stopping at the first failure. ValidateMaster
 * runs the warehouse check and the receiver check and joins their failure messages into one
 * multi-line message. The sheet's voucher and stock are not checked here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System.Data.SqlClient;
using JalviNo.CalteNo.Infrastructure.Repositories.Base;
using JalviNo.CalteNo.Domain.Bas.Implement;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 试用品领用验证者
    /// </summary>
    public class TYValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ITYValidator
    {
        /// <summary>
        /// 供应商服务
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();
        /// <summary>
        /// 操作员服务
        /// </summary>
        private IOperService _operSrv = new OperService();
        /// <summary>
        /// 公司(分店)服务
        /// </summary>
        private IBranchService _branchSrv = new BranchService();
        /// <summary>
        /// 进销存设置服务
        /// </summary>
        private IPOSetting _poSetSrv = new POSetting();
        /// <summary>
        /// 要货设置服务
        /// </summary>
        private IDOSetting _doSetSrv = new DOSetting();
        /// <summary>
        /// Repository queried by GetItemsStockTarget for per-branch stock rows.
        /// </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 保存前验证
        /// </summary>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // The master must pass before the base save rules run; otherwise err carries the
            // combined master message.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// 保存前验证
        /// </summary>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // The update path applies the same master rule before passing the detail change lists
            // to the base.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            return base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails,
                deletedDetails, ref err, focus);
        }

        /// <summary>
        /// 审核前验证
        /// </summary>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval re-runs the master check instead of relying on the save-time result, so a
            // warehouse closed or blocked after saving stops approval.
            if (!this.ValidateMaster(master, ref err))
            {
                return false;
            }
            return base.ValidateBeforeApprove(master, details, ref err, focus);
        }

        /// <summary>
        /// 验证主表
        /// </summary>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            //主表验证
            StringBuilder err = new StringBuilder();
            // Shared buffer as in the save checks: both checks always run, and each failure adds
            // one line, so msg can report a warehouse problem and a receiver problem together.
            string _err = string.Empty;
            //验证公司
            if (!CheckStock(model, ref _err))
                err.AppendLine(_err);
            //验证收货人
            if (!CheckOrderMan(model.order_man, ref _err))
                err.AppendLine(_err);
            //判断异常
            if (err.Length > 0)
            {
                // msg is overwritten only when at least one check failed; on success it keeps
                // whatever the caller passed in.
                msg = err.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 批量录入信息时验证
        /// </summary>
        /// <param name="param">界面参数</param>
        /// <param name="err">错误消息</param>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, dynamic> param, ref string err)
        {
            string dBranchNo = param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "";
            string branchNo = param.ContainsKey("branchNo") ? param["branchNo"] : "";
            // The decision is delegated entirely to the base validator.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
            {
                return false;
            }
            return true;
        }

        #region 方法
        /// <summary>
        /// 查询库存
        /// </summary>
        private IQueryable<t_im_stock_target> GetItemsStockTarget(List<string> itemNos, string branchNo)
        {
            // Returns a deferred query: nothing is read until the caller enumerates it. branchNo
            // is compared exactly, without trimming, and an empty itemNos list matches no rows.
            IQueryable<t_im_stock_target> targets = _rep.t_im_stock_target.Where(p => itemNos.Contains(p.item_no) && p.branch_no == branchNo);
            return targets;
        }

        /// <summary>
        /// 验证仓库
        /// </summary>
        /// <param name="master"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            string branchNo = master.branch_no;
            string dBranchNo = master.d_branch_no;
            // The claim warehouse is tested before the issuing branch, so when both are blank only
            // "领用仓库编号为空!" is reported.
            if (string.IsNullOrWhiteSpace(dBranchNo))
            {
                msg = "领用仓库编号为空!";
                return false;
            }
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                msg = "发放分店编号为空!";
                return false;
            }
            // The sample warehouse must exist, be open and be a sample branch, in that order, and
            // each failure has its own message.
            t_bd_branch_info dline = _branchSrv.GetBranch(dBranchNo.Trim());
            if (dline == null)
            {
                msg = string.Format("领用仓库【{0}】不存在!", dBranchNo.Trim());
                return false;
            }
            if (_branchSrv.CheckIsClose(dline))
            {
                // These two messages show dBranchNo as entered, untrimmed, while the not-found
                // message shows the trimmed code.
                msg = string.Format("领用仓库【{0}】已关闭，禁止发生业务!", dBranchNo);
                return false;
            }
            if (!_branchSrv.CheckIsSampleBranch(dline))
            {
                msg = string.Format("领用仓库【{0}】不是试用品仓库，禁止发生业务!", dBranchNo);
                return false;
            }
            // The branch is fetched with GetOnlyBranch and the argument 4, not GetBranch. A null
            // result is reported as a missing branch.
            t_bd_branch_info line = _branchSrv.GetOnlyBranch(branchNo.Trim(), 4);
            if (line == null)
            {
                msg = string.Format("分店【{0}】不存在!", branchNo.Trim());
                return false;
            }
            // Unlike the warehouse side, the branch side gets no sample-branch test, and the two
            // codes are not compared with each other.
            if (_branchSrv.CheckIsClose(line))
            {
                msg = string.Format("分店【{0}】已关闭，禁止发生业务!", line.branch_no);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证收货人
        /// </summary>
        /// <param name="manNo"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // The receiver is optional: a blank value passes with no lookup; otherwise the
            // operator must exist and must not be blocked.
            if (string.IsNullOrWhiteSpace(manNo))
            {
                return true;
            }
            t_sys_operator oper = _operSrv.GetOperator(manNo.Trim());
            if (oper == null)
            {
                msg = string.Format("收货人【{0}】不存在!", manNo.Trim());
                return false;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                msg = string.Format("收货人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 库存数量
        /// </summary>
        private class ItemQtyModel
        {
            /// <summary>
            /// 商品编号
            /// </summary>
            public string item_no { get; set; }
            /// <summary>
            /// 即时库存
            /// </summary>
            public decimal? real_qty { get; set; }
        }

        /// <summary>
        /// 组合商品拆分
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            ///是否组合商品
            /// </summary>
            public t_bd_item_info combsplit;
            /// <summary>
            ///销售属性
            /// </summary>
            public string sale_flag;
            /// <summary>
            ///订货数量
            /// </summary>
            public decimal item_qty;
        }
        #endregion
    }
}
