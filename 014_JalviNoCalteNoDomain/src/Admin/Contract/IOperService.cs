using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 员工相关操作
    /// </summary>
    public interface IOperService
    {
        /// <summary>
        /// 获取员工
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        t_sys_operator GetOperator(string operId);
        
        /// <summary>
        /// 判断员工是否被锁定
        /// </summary>
        /// <param name="oper"></param>
        /// <returns></returns>
        bool CheckIsBlockUp(t_sys_operator oper);

        /// <summary>
        /// 绑定员工微信id
        /// </summary>
        /// <param name="operId"></param>
        /// <param name="wxId"></param>
        /// <returns></returns>
        bool BindOperWxid(string operId, string wxId,ref string err);
    }
}
