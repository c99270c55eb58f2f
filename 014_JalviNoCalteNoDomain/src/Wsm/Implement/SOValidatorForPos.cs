/*
 * Runs the checks a wholesale sheet must pass before its first save. The customer must be active,
 * and the warehouse must exist, be open and not be a sample warehouse. Combination and
 * auto-process rules must pass, and each detail quantity must fit its package ratio. Checks run in
 * that order and stop at the first failure, leaving the reason in err. Only when all of them pass
 * is the base validator's own new-save check reached.
 */
using System.Collections.Generic;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Domain.Wsm.Contract;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary>
    /// 销售单检测接口 的摘要说明
    /// </summary>
    public partial class SOValidatorForPos : BaseBusinessValidator<t_wm_sheet_master, t_wm_sheet_detail>,ISOValidator
    {
        /// <summary>
        /// 客户验证接口
        /// </summary>
        JalviNo.CalteNo.Domain.Wsm.Contract.ICustomerValidator custValid = new CustomerValidator();
        WM_Valid_Helper validHelp = new WM_Valid_Helper();
        /// <summary>
        /// Branch service that CheckStock uses to decide whether the loaded warehouse is closed or
        /// is a sample warehouse.
        /// </summary>
        JalviNo.CalteNo.Domain.Bas.Contract.IBranchService _branchSrv = new JalviNo.CalteNo.Domain.Bas.Implement.BranchService();
        /// <summary>
        /// 新增单前验证
        /// </summary>
        /// <param name="master"></param>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <param name="focus"></param>
        /// <returns></returns>
        public override bool ValidateBeforeNewSave(t_wm_sheet_master master, IList<t_wm_sheet_detail> details, ref string err, FocusHelper focus)
        {
            if (!custValid.ValidActiveCustom(master.supcust_no))
            {
                err = string.Format("客户[{0}]不存在或无效!", master.supcust_no);
                return false;
            }


            //检查仓库零售状态是否匹配
            if (!CheckStock(master, ref err))
            {
                return false;
            }

            //验证组合状态
            if (!ValidateForCombineSta(master, details, ref err))
            {
                return false;
            }

            //验证自动加工
            if (!ValidateForAutoProcess(master, details, ref err))
            {
                return false;
            }
            //判断单据数量是否是对应包装率的倍数   
            if (!CheckPackageRatio(details, ref err))
            {
                return false;
            }
            // Base validation runs last here, so it is reached only after every sheet-specific
            // rule above has passed.
            return base.ValidateBeforeNewSave(master, details, ref err, focus);
        }

        /// <summary>
        /// Returns false with err set in three cases: branch_no is empty; no branch row matches it
        /// with IsClose other than "1"; or the branch service reports the branch closed or a sample
        /// warehouse. Otherwise returns true.
        /// </summary>
        public bool CheckStock(t_wm_sheet_master master, ref string err)
        {
            if (string.IsNullOrEmpty(master.branch_no))
            {
                err = "仓库不能为空!";
                return false;
            }
            var qry = from i in _rep.t_bd_branch_info
                      where i.branch_no == master.branch_no &&
                      i.IsClose != "1"
                      select new
                      {
                          i.branch_no,
                          i.IsClose,
                          i.trade_type
                      };
            var stock = qry.FirstOrDefault();
            if (stock == null)
            {
                err = string.Format("仓库[{0}]不存在或无效！", master.branch_no);
                return false;
            }
            // Only the three projected columns are copied into a new entity, so the branch service
            // sees branch_no, IsClose and trade_type, with every other field left at its default.
            var mstock = new t_bd_branch_info { branch_no = stock.branch_no, IsClose = stock.IsClose, trade_type = stock.trade_type };
            if (_branchSrv.CheckIsClose(mstock))//判断是否已关闭
            {
                err = string.Format("仓库【{0}】已关闭，禁止发生业务!", stock.branch_no);
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(mstock))
            {
                err = string.Format("仓库【{0}】是试用品仓库，禁止发生业务!", stock.branch_no);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证包装率
        /// </summary>
        /// <param name="details"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool CheckPackageRatio(IList<t_wm_sheet_detail> details, ref string err)
        {
            // The first failing line decides the message, and a ratio of 1 is exempt. For example,
            // real_qty 10 with package_ratio 3 leaves remainder 1 and fails, while 12 with 3
            // passes.
            var errdetial = details.FirstOrDefault(p => (p.real_qty % p.package_ratio != 0 && p.package_ratio != 1));
            if (errdetial != null)
            {
                err = "保存失败，商品" + errdetial.item_no + "的数量【" + errdetial.real_qty + "】不是其包装率【" + errdetial.package_ratio + "】的倍数！";
                return false;
            }
            return true;
        }
    }
}
