/*
 * Validates the header of a warehouse sheet and returns false with a message in err at the first
 * failed check. ValidMasterTitleInfo checks the salesperson first. It then checks that the branch
 * exists, asks the branch service whether it is closed or a sample branch, and tests whether the
 * logged-in user may use it. ValidPayWay checks the payment method separately. Both query one
 * shared repository, and err is left untouched when true is returned.
 */
using Newtonsoft.Json;
using JalviNo.CalteNo.Common.Filter;
using JalviNo.CalteNo.Common.Helper;
using JalviNo.CalteNo.Common.Utility;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using JalviNo.CalteNo.PublicComponent;
using JalviNo.CalteNo.PublicComponent.DataPermission;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    public class WM_Valid_Helper
    {
        #region  验证可填表头
        private EvmetorRepository _rep = new EvmetorRepository();
        /// <summary>
        /// 验证表头 付款方式 业务员 仓店(店铺不验证权限)
        /// </summary>
        /// <param name="master"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        IBranchService _branchSrv = new Bas.Implement.BranchService();
        /// <summary>
        /// Checks stop at the first failure, so err holds one message; an empty order_man skips the
        /// salesperson check, but an empty branch_no always fails.
        /// </summary>
        public bool ValidMasterTitleInfo(t_wm_sheet_master master, ref string err)
        {
            if (!string.IsNullOrEmpty(master.order_man))
            {
                //业务员
                var empObj = _rep.t_sys_operator.SingleOrDefault(t => t.oper_id == master.order_man && t.oper_status != "停用");
                if (empObj == null)
                {
                    err = string.Format("业务员[{0}]不存在或无效！", master.order_man);
                    return false;
                }
            }
            if (string.IsNullOrEmpty(master.branch_no))
            {
                err = "仓库不能为空!";
                return false;
            }
            //仓库
            var branchObj = (from i in _rep.t_bd_branch_info
                             where  i.branch_no==master.branch_no && i.IsClose != "1"
                             select new
                             {
                                 branch_no = i.branch_no,
                                 IsClose = i.IsClose,
                                 trade_type = i.trade_type,
                                 branch_clsno=i.branch_clsno,
                                 branch_header=i.branch_header
                             }).FirstOrDefault();
            if (branchObj == null)
            {
                err = string.Format("仓库[{0}]不存在或无效！", master.branch_no);
                return false;
            }
            // Only number, closed flag and trade type are copied for the service checks; class and
            // header stay on the query result for the permission test below.
            var branch = new t_bd_branch_info
            {
                branch_no = branchObj.branch_no,
                IsClose = branchObj.IsClose,
                trade_type=branchObj.trade_type
            };
            if (_branchSrv.CheckIsClose(branch))
            {
                err = $"仓库【{branchObj.branch_no}】已关闭，禁止发生业务!";
                return false;
            }
            if (_branchSrv.CheckIsSampleBranch(branch))
            {
                err = $"仓库【{branchObj.branch_no}】是试用品仓库，禁止发生业务!";
                return false;
            }
            var loginBranchNo = GlobalContext.Gvar.LoginBranchNo;
            var isAreaOper = GlobalContext.Gvar.IsAreaOper;
            var branchClsno = GlobalContext.Gvar.CBranchAearNo;
            // Area operators are matched on branch class prefix, for example area "01" accepts
            // class " 0102" after trimming; everyone else gets the four-character prefix test.
            if (isAreaOper && !string.IsNullOrEmpty(branchClsno))
            {
                if (!branchObj.branch_clsno.Trim().StartsWith(branchClsno, StringComparison.Ordinal))
                {
                    err = $"仓库【{branchObj.branch_no}】不存在或没有权限！";
                    return false;
                }
            }
            else
            {
                // With LoginBranchNo "0001A01" the prefix is "0001", so branch "000105" or any
                // branch whose header starts with "0001" passes; a login number under four
                // characters makes Substring throw.
                if (!branchObj.branch_no.StartsWith(loginBranchNo.Substring(0, 4)) && !branchObj.branch_header.StartsWith(loginBranchNo.Substring(0, 4)))
                {
                    err = $"仓库【{branchObj.branch_no}】不存在或没有权限！";
                    return false;
                }
            }
            
            return true;
        }

        public bool ValidPayWay(t_wm_sheet_master master, ref string err)
        {
            // An empty pay_way is accepted without any lookup.
            if (!string.IsNullOrEmpty(master.pay_way))
            {
                var ssrv = new Admin.Implement.SysSettingService();
                // Charge-to-account needs no payment row when setting supcust_async_vip is "1".
                if (master.pay_way.ToUpper() == "挂账" && ssrv.GetSystemValByVarId("supcust_async_vip", "0", true) == "1")
                    return true;
                //付款方式
                var pymObj = _rep.t_bd_payment_info.SingleOrDefault(t => t.pay_flag == "2" && t.pay_way == master.pay_way);
                if (pymObj == null)
                {
                    err = string.Format("付款方式[{0}]不存在或无效！", master.pay_way);
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
