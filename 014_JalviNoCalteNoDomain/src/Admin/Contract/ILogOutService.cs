namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 登录退出
    /// </summary>
    public interface ILogOutService
    {
        /// <summary>
        /// 退出登录前操作
        /// </summary>
        void RecordLastTime(string operId);

        /// <summary>
        /// 锁退出
        /// </summary>
        /// <param name="operGuid">操作guid</param>
        /// <param name="serverIP">服务器IP</param>
        /// <param name="branchNo">机构</param>
        /// <param name="operId">操作员ID</param>
        /// <param name="msg">返回信息</param>
        /// <returns></returns>
        bool LockLogOut(string operGuid, string serverIP, string branchNo, string operId, ref string msg);
    }
}
