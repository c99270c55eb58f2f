namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 门店登录接口
    /// </summary>
    public interface ILogInAreaService
    {
        /// <summary>
        /// 登录验证
        /// </summary>
        /// <param name="uId">用户名</param>
        /// <param name="uPwd">口令</param>
        /// <param name="loginBranch">登录机构</param>
        /// <returns></returns>
        AuthResult Authentication(string uId, string uPwd, string loginBranch);
    }
}
