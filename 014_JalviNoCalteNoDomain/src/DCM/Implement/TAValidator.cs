/*
 * Validates a sale-to-trial conversion sheet, whose master names a regular stock warehouse
 * (branch_no) and a sample warehouse (d_branch_no). New save, edit save and approval all run
 * ValidateMaster first and call the base validator only if it passes, so master errors stop the
 * detail checks. ValidateMaster runs the warehouse check and the applicant check independently and
 * joins their messages. Warehouse codes and the applicant are resolved through the branch and
 * operator services. Batch detail import is decided by the base validator alone.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.DCM.Contract;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalviNo.CalteNo.Domain.DCM.Implement
{
    /// <summary>
    /// 销售转试用单数据验证
    /// </summary>
    public class TAValidator : BaseBusinessValidator<t_im_sheet_master, t_im_sheet_detail>, ITAValidator
    {
        /// <summary>
        /// 供应商业务
        /// </summary>
        private ISupplyService _supSrv = new SupplyService();

        /// <summary>
        /// 操作员业务类
        /// </summary>
        private IOperService _operSrv = new OperService();

        /// <summary>
        /// 基础资料-仓库类
        /// </summary>
        private IBranchService _branchSrv = new BranchService();

        /// <summary>
        /// 基础资料-采购配置类
        /// </summary>
        private IPOSetting _poSetSrv = new POSetting();

        /// <summary>
        /// 基础资料-配送配置类
        /// </summary>
        private IDOSetting _doSetSrv = new DOSetting();

        /// <summary> DB操作辅助类 </summary>
        private EvmetorRepository _rep = new EvmetorRepository();

        #region ITAValidator 成员

        #region 单据保存、编辑保存、审核、审核反审核、删除
        /// <summary>
        /// 新单保存前验证
        /// </summary>
        /// <param name="master">单据主档</param>
        /// <param name="details">单据明细集合</param>
        /// <param name="err">验证失败返回的具体错误信息</param>
        /// <param name="focus">错误焦点</param>
        /// <returns>验证成功返回true，验证失败返回false</returns>
        public override bool ValidateBeforeNewSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // On failure, err holds every master message joined by line breaks, and the base
            // validation of the details is not run.
            if (!ValidateMaster(master, ref err))
                return false;

            // Reached only when the master is valid; the base result, and whatever it writes to
            // err or focus, is passed on unchanged.
            var result = base.ValidateBeforeNewSave(master, details, ref err, focus);
            return result;
        }

        /// <summary>
        /// 编辑保存前验证
        /// </summary>
        /// <param name="master">单据主档</param>
        /// <param name="details">全部单据明细集合</param>
        /// <param name="addedDetails">新增的单据明细集合</param>
        /// <param name="updatedDetails">修改过的单据明细集合</param>
        /// <param name="deletedDetails">删除的单据明细集合</param>
        /// <param name="err">验证失败返回的具体错误信息</param>
        /// <param name="focus">错误焦点</param>
        /// <returns>验证成功返回true，验证失败返回false</returns>
        public override bool ValidateBeforeUpdateSave(t_im_sheet_master master, IList<t_im_sheet_detail> details, IList<t_im_sheet_detail> addedDetails, IList<t_im_sheet_detail> updatedDetails, IList<t_im_sheet_detail> deletedDetails, ref string err, FocusHelper focus)
        {
            // Same order as new save: the master first, then the base check with all four detail
            // lists.
            if (!ValidateMaster(master, ref err))
                return false;

            var result = base.ValidateBeforeUpdateSave(master, details, addedDetails, updatedDetails, deletedDetails, ref err, focus);
            return result;
        }

        /// <summary>
        /// 审核验证
        /// </summary>
        /// <param name="master">单据主档</param>
        /// <param name="details">单据明细集合</param>
        /// <param name="err">验证失败返回的具体错误信息</param>
        /// <param name="focus">错误焦点</param>
        /// <returns>验证成功返回true，验证失败返回false</returns>
        public override bool ValidateBeforeApprove(t_im_sheet_master master, IList<t_im_sheet_detail> details, ref string err, FocusHelper focus)
        {
            // Approval re-checks the master, so a warehouse closed or an applicant stopped after
            // saving blocks approval.
            if (!ValidateMaster(master, ref err))
                return false;

            var result = base.ValidateBeforeApprove(master, details, ref err, focus);
            return result;
        }
        #endregion

        #region 精准验证，主要供control中数据编辑时使用
        /// <summary>
        /// 验证单据主档
        /// </summary>
        /// <param name="model">单据主档数据实体</param>
        /// <param name="msg">验证失败详细信息</param>
        /// <returns>验证成功返回true，否则返回false</returns>
        public override bool ValidateMaster(t_im_sheet_master model, ref string msg)
        {
            // Both checks always run so the user sees every problem at once; for example, a closed
            // sample warehouse plus an unknown applicant gives two lines.
            StringBuilder sbErr = new StringBuilder();
            // Shared buffer: each check writes it only when it fails and it is appended right
            // after, so a message from the first check is never appended twice.
            string errMsg = "";

            // 校验仓库
            if (!CheckStock(model, ref errMsg))
                sbErr.AppendLine(errMsg);

            //校验登记人
            if (!CheckOrderMan(model.order_man, ref errMsg))
                sbErr.AppendLine(errMsg);

            if (sbErr.Length > 0)
            {
                // AppendLine leaves a trailing line break on the message; msg is left untouched
                // when validation succeeds.
                msg = sbErr.ToString();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 批量导入明细前验证
        /// </summary>
        /// <param name="param">输入条件参数</param>
        /// <param name="msg">验证失败详细信息</param>
        /// <returns>验证成功返回true，否则返回false</returns>
        public override bool ValidateBeforeBatchInputDetails(Dictionary<string, object> param, ref string err)
        {
            // 读取仓库编号
            string branchNo = (dynamic)(param.ContainsKey("dBranchNo") ? param["dBranchNo"] : "");
            string sBranchNo = (dynamic)(param.ContainsKey("branchNo") ? param["branchNo"] : "");

            // Whether an import may proceed, and its message, depend only on the base validator's
            // result.
            if (!base.ValidateBeforeBatchInputDetails(param, ref err))
                return false;

            return true;
        }
        #endregion

        #endregion

        #region 辅助方法

        #region 商品
        /// <summary>
        /// 采购明细信息
        /// </summary>
        private class PODetailInfo
        {
            /// <summary>
            /// 配码解析
            /// </summary>
            public t_bd_item_info combsplit;

            /// <summary>
            /// 采购方式
            /// </summary>
            public string sale_flag;

            /// <summary>
            /// 订购件数
            /// </summary>
            public decimal item_qty;
        }

        /// <summary>
        /// 查询商品是否已调入的对象结构
        /// </summary>
        private class ItemQtyModel
        {
            /// <summary>
            /// 商品编码
            /// </summary>
            public string item_no { get; set; }

            /// <summary>
            /// (1/2/3)次零件/次增值/老次品已调入数量
            /// </summary>
            public decimal? real_qty { get; set; }
        }

        /// <summary>
        /// 查询商品的库存
        /// </summary>
        /// <param name="itemNos">商品编码集合</param>
        /// <param name="branchNo">仓库商号</param>
        /// <returns></returns>
        private IQueryable<t_im_stock_target> GetItemsStockTarget(List<string> itemNos, string branchNo)
        {
            //获取仓库的库存信息 
            var query = _rep.t_im_stock_target.Where(p => itemNos.Contains(p.item_no) && p.branch_no == branchNo);
            // The query is deferred: nothing is read here, and the item and warehouse filter is
            // applied when the caller enumerates the result. An empty itemNos list matches no
            // rows.
            return query;
        }
        #endregion

        #region 验证部门，仓库，账户，负责人
        /// <summary>
        /// 校验仓库
        /// </summary>
        /// <param name="model">单据master</param>
        /// <param name="msg">错误信息描述</param>
        /// <returns>成功返回true 失败返回false</returns>
        private bool CheckStock(t_im_sheet_master master, ref string msg)
        {
            // branch_no is the regular stock warehouse and d_branch_no is the sample warehouse.
            // Each check below returns at the first failure, so msg carries a single message.
            string branchNo = master.branch_no;
            string d_branch_no = master.d_branch_no;

            //判断正品仓库编码
            if (string.IsNullOrWhiteSpace(branchNo))
            {
                // Null, empty and whitespace-only codes are all rejected here, so the later Trim
                // calls cannot hit null.
                msg = "正品仓库编号为空!";
                return false;
            }
            //判断正品试用品仓编码
            if (string.IsNullOrWhiteSpace(d_branch_no))
            {
                msg = "试用品仓编号为空!";
                return false;
            }
            //判断正品仓库和试用品仓是否相同
            if (d_branch_no.Trim() == branchNo.Trim())
            {
                // The codes are compared after trimming and case-sensitively: "W01 " and "W01"
                // count as the same warehouse, but "w01" and "W01" do not.
                msg = "正品仓库和试用品仓不能相同!";
                return false;
            }

            #region 判断正品仓
            // dbranchBasic holds the record for the trimmed regular warehouse code taken from
            // branch_no.
            var dbranchBasic = _branchSrv.GetBranch(branchNo.Trim());
            if (dbranchBasic == null)
            {
                // Unknown codes are reported with the trimmed input; later messages use the code
                // stored on the record.
                msg = string.Format("仓库【{0}】不存在!", branchNo.Trim());
                return false;
            }
            //判断仓库是否已经关闭
            if (_branchSrv.CheckIsClose(dbranchBasic))
            {
                // A closed warehouse is rejected before its sample flag is examined.
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", dbranchBasic.branch_no);
                return false;
            }

            //判断是否是试用品仓库
            if (_branchSrv.CheckIsSampleBranch(dbranchBasic))
            {
                // The regular side must not be a sample warehouse while the sample side below must
                // be one, so the two roles cannot be swapped.
                msg = string.Format("你所选择的正品仓库【{0}】是试用品仓库，禁止发生业务!", dbranchBasic.branch_no);
                return false;
            }
            #endregion

            #region 判断试用品仓
            // branchBasic holds the record for the trimmed sample warehouse code taken from
            // d_branch_no; it goes through the same existence and closed checks.
            var branchBasic = _branchSrv.GetBranch(d_branch_no.Trim());
            if (branchBasic == null)
            {
                msg = string.Format("仓库【{0}】不存在!", d_branch_no.Trim());
                return false;
            }
            //判断仓库是否已经关闭
            if (_branchSrv.CheckIsClose(branchBasic))
            {
                msg = string.Format("仓库【{0}】已关闭，禁止发生业务!", branchBasic.branch_no);
                return false;
            }

            if (!_branchSrv.CheckIsSampleBranch(branchBasic))
            {
                msg = string.Format("你所选择的仓库【{0}】不是试用品仓，禁止发生业务!", branchBasic.branch_no);
                return false;
            }

            // Reached only when both warehouses exist, are open and carry the expected sample
            // flag.
            return true;

            #endregion
        }
        #endregion

        #region 验证负责人
        /// <summary>
        /// 校验登记人
        /// </summary>
        /// <param name="model">单据master</param>
        /// <param name="msg">错误信息描述</param>
        /// <returns>成功返回true 失败返回false</returns>
        private bool CheckOrderMan(string manNo, ref string msg)
        {
            // A null, empty or blank applicant is allowed and skips the checks.
            if (manNo == null || string.IsNullOrEmpty(manNo.Trim()))
            {
                // Returning early leaves msg unchanged, so ValidateMaster appends nothing for this
                // check.
                return true;
            }
            // The lookup uses the trimmed code, and the messages below quote the trimmed code too.
            var operBasic = _operSrv.GetOperator(manNo.Trim());
            if (operBasic == null)
            {
                msg = string.Format("申请人【{0}】不存在!", manNo.Trim());
                return false;
            }
            // An operator who exists but is flagged by CheckIsBlockUp is rejected with a separate
            // message.
            if (_operSrv.CheckIsBlockUp(operBasic))
            {
                msg = string.Format("申请人【{0}】已停用！", manNo.Trim());
                return false;
            }
            return true;
        }
        #endregion

        #endregion
    }
}
