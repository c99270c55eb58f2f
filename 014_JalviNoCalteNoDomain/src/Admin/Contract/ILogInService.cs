using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 供应链登录接口
    /// </summary>
    public interface ILogInService
    {
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="uId">登录名</param>
        /// <param name="uPwd">密码</param>
        /// <returns>登录结果</returns>
        AuthResult Authentication(string uId, string uPwd);


        /// <summary>
        /// 检测本地的硬件
        /// </summary>
        /// <param name="mac">mac地址</param>
        /// <returns></returns>
        AuthResult CheckLocalMac(AuthResult authResult, string mac);

        /// <summary>
        /// 供应链管理员登录前验证
        /// </summary>
        /// <param name="uId">登录名</param>
        /// <param name="uPwd">密码</param>
        /// <returns>登录结果</returns>
        AuthResult AuthenticationForAdmLogin(string uId, string uPwd);

        /// <summary>
        /// 登录人员是否所有机构的操作员
        /// </summary>
        /// <param name="operId">操作员ID</param>
        /// <returns>true-是 false-否</returns>
        bool IsAreaManage(string operId);

        /// <summary>
        /// 获取租户信息
        /// </summary>
        /// <returns></returns>
        t_sys_customer GetSysCustomerInfo();

        /// <summary>
        /// CRM登录
        /// </summary>
        /// <param name="custNo"></param>
        /// <param name="operId"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        bool CRMLogin(string custNo, string operId, string pwd);

        /// <summary>
        /// 获取随机密码
        /// </summary>
        /// <returns></returns>
        string GetLoginRandPass();



        /// <summary>
        /// The host argument may be omitted; callers that pass none get the parameter's default
        /// value.
        /// </summary>
        bool IsDemoShowPlatform(string reqHost = "");
    }
}
