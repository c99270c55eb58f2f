/*
 * Authenticates supply-chain and CRM operators against t_sys_operator and builds the OperContext
 * carried after login. Authentication is the base check that the admin and CRM logins reuse, and
 * CheckLocalMac is a separate later step applied to its result. CreateContext gathers operator and
 * branch data into the context and asks IsAreaManage for the area flag. Failure is signalled by a
 * null LoginUser with a message, while the computer check and the head-office check also set the
 * result Type.
 */
using System;
using System.Linq;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    /// <summary>
    /// 供应链登录: checks the operator and password in t_sys_operator (oper_pw holds
    /// SIConverter.Encrypt of the password) and builds the operator's context.
    /// </summary>
    public class LoginService : ILogInService
    {
        private readonly EvmetorRepository _rep = new EvmetorRepository();
        private readonly IOperService _operSrv = new OperService();

        public AuthResult Authentication(string uId, string uPwd)
        {
            AuthResult result = new AuthResult();
            // Checks run in a fixed order: unknown user, then wrong password, then stopped
            // account, so a stopped operator who types a wrong password is told only that the
            // password is wrong.
            t_sys_operator oper = _operSrv.GetOperator(uId ?? string.Empty);
            if (oper == null)
            {
                result.Message = "用户不存在！";
                return result;
            }
            // The stored value is trimmed before it is compared with SIConverter.Encrypt of the
            // typed password; a null password is encrypted as an empty string.
            if ((oper.oper_pw ?? string.Empty).Trim() != SIConverter.Encrypt(uPwd ?? string.Empty))
            {
                result.Message = "密码错误！";
                return result;
            }
            if (_operSrv.CheckIsBlockUp(oper))
            {
                result.Message = "用户已停用！";
                return result;
            }
            result.LoginUser = CreateContext(oper);
            result.Type = result.LoginUser.IsAreaOper ? ValidateResultType.AreaLogIn : ValidateResultType.Success;
            return result;
        }

        /// <summary>
        /// 检测本地的硬件: an operator whose logins are bound to computers (approval_mac_flag) logs in
        /// only from a computer registered for him in t_sys_operator_mac.
        /// </summary>
        public AuthResult CheckLocalMac(AuthResult authResult, string mac)
        {
            // A failed authentication passes through unchanged, so this can be called on any
            // result.
            if (authResult.LoginUser == null)
            {
                return authResult;
            }
            string operId = authResult.LoginUser.OperId;
            // A null approval_mac_flag counts as not bound; LocalMac is recorded even for unbound
            // operators.
            bool bound = _rep.t_sys_operator.Where(o => o.oper_id == operId).Select(o => o.approval_mac_flag).FirstOrDefault() == true;
            authResult.LoginUser.Approval_mac_flag = bound;
            authResult.LoginUser.LocalMac = mac;
            if (!bound)
            {
                return authResult;
            }
            // Both refusals keep LoginUser filled in, so after this check callers must read Type
            // and not just LoginUser.
            if (string.IsNullOrEmpty(mac))
            {
                authResult.Type = ValidateResultType.MacNotFound;
                authResult.Message = "未能获取本机电脑标识！";
            }
            else if (!_rep.t_sys_operator_mac.Any(m => m.oper_id == operId && m.mac_addr == mac))
            {
                authResult.Type = ValidateResultType.NotGrantInThisMac;
                authResult.Message = "该操作员不允许在本机登录！";
            }
            return authResult;
        }

        /// <summary>
        /// 供应链管理员登录前验证: the operator login, for operators of the head office only.
        /// </summary>
        public AuthResult AuthenticationForAdmLogin(string uId, string uPwd)
        {
            AuthResult result = Authentication(uId, uPwd);
            // The head office is branch 0000, which CreateContext also assigns to operators
            // without a branch.
            if (result.LoginUser != null && result.LoginUser.LoginBranchNo != "0000")
            {
                result.Type = ValidateResultType.Fail;
                result.Message = "只有总部操作员可以登录！";
                result.LoginUser = null;
            }
            return result;
        }

        /// <summary>
        /// 所有机构的操作员: an operator of an assessment area (area_no set) manages every branch of it.
        /// </summary>
        public bool IsAreaManage(string operId)
        {
            string area = _rep.t_sys_operator.Where(o => o.oper_id == operId).Select(o => o.area_no).FirstOrDefault();
            // A whitespace-only area_no does not count, and an unknown operator id gives false.
            return !string.IsNullOrEmpty(area) && area.Trim().Length > 0;
        }

        public t_sys_customer GetSysCustomerInfo()
        {
            return _rep.t_sys_customer.FirstOrDefault();
        }

        /// <summary>
        /// CRM登录: the tenant's name and the operator's password.
        /// </summary>
        public bool CRMLogin(string custNo, string operId, string pwd)
        {
            t_sys_customer customer = GetSysCustomerInfo();
            // custNo is matched against the customer record's name after trimming both; only the
            // first t_sys_customer row is consulted.
            if (customer == null || (customer.name ?? string.Empty).Trim() != (custNo ?? string.Empty).Trim())
            {
                return false;
            }
            return Authentication(operId, pwd).LoginUser != null;
        }

        /// <summary>
        /// 随机密码: six digits.
        /// </summary>
        public string GetLoginRandPass()
        {
            // Next(0, 1000000) yields 0 to 999999, and the format pads to six digits, e.g. 42
            // becomes 000042.
            return new Random(Guid.NewGuid().GetHashCode()).Next(0, 1000000).ToString("000000");
        }

        /// <summary>
        /// 演示平台: the request's host is the one the setting demo_platform_host names.
        /// </summary>
        public bool IsDemoShowPlatform(string reqHost = "")
        {
            string host = _rep.t_sys_system.Where(s => s.sys_var_id == "demo_platform_host").Select(s => s.sys_var_value).FirstOrDefault();
            // Both hosts must be present and match ignoring case and surrounding spaces; the
            // default empty reqHost always gives false.
            return !string.IsNullOrEmpty(reqHost) && !string.IsNullOrEmpty(host) && host.Trim().Equals(reqHost.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private OperContext CreateContext(t_sys_operator oper)
        {
            // An operator with no branch logs in as head office 0000, and a missing branch row
            // leaves the names empty and IsVipOnly and TradeType at 0.
            string branchNo = string.IsNullOrEmpty(oper.branch_no) ? "0000" : oper.branch_no.Trim();
            t_bd_branch_info branch = _rep.t_bd_branch_info.FirstOrDefault(b => b.branch_no == branchNo);
            // OperGuid is new on every login, so two logins of one operator get different guids;
            // StockNo and StockName mirror the login branch.
            OperContext context = new OperContext
            {
                OperId = oper.oper_id.Trim(),
                OperGuid = Guid.NewGuid().ToString(),
                OperName = (oper.oper_name ?? string.Empty).Trim(),
                OperMobile = oper.mobile ?? string.Empty,
                CashierFlag = oper.cashier_flag ?? string.Empty,
                LoginBranchNo = branchNo,
                LoginBranchName = branch == null ? string.Empty : (branch.branch_name ?? string.Empty).Trim(),
                BranchHeader = branch == null ? string.Empty : branch.branch_header ?? string.Empty,
                BranchUp = branch == null ? string.Empty : branch.branch_up ?? string.Empty,
                IsSupVisible = branch != null && branch.isSupVisible == "1",
                IsVipOnly = branch == null || string.IsNullOrEmpty(branch.IsVipOnly) ? "0" : branch.IsVipOnly,
                TradeType = branch == null || string.IsNullOrEmpty(branch.trade_type) ? "0" : branch.trade_type.Trim(),
                StockNo = branchNo,
                StockName = branch == null ? string.Empty : (branch.branch_name ?? string.Empty).Trim(),
                CBranchAearNo = (oper.area_no ?? string.Empty).Trim(),
                IsAreaOper = IsAreaManage(oper.oper_id),
                Sale_flag = oper.salesman_flag == "1",
                Sale_id = oper.sale_id,
                SuperGrant_flag = oper.super_grant_flag == "1",
                Technician_flag = oper.technician_flag == "1",
                Technician_no = oper.technician_no,
                stock_flag = oper.stock_flag == "1",
                Decision_Flag = oper.Decision_Flag ?? string.Empty,
                mobile_grant = oper.mobile_grant ?? string.Empty,
                DataGrantType = oper.data_grant ?? string.Empty,
                RightDiscountRate = oper.discount_rate ?? 1,
                SysNewDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            // PriceRight is only assigned when price_grant has text and otherwise keeps whatever
            // OperContext starts with; a missing discount_rate means a rate of 1.
            if (!string.IsNullOrEmpty(oper.price_grant))
            {
                context.PriceRight = oper.price_grant;
            }
            return context;
        }
    }
}
