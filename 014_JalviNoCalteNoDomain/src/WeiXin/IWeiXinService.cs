using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.WeiXin
{
    /// <summary>
    /// 微信商城相关接口
    /// </summary>
    public interface IWeiXinService
    {
        /// <summary>
        /// 同步微信配置文件
        /// </summary>
        /// <returns></returns>
        object SetWeiXinConfiguration(string shopCode);

        /// <summary>
        /// 获取API请求路径
        /// </summary>
        /// <returns></returns>
        object PostWeiXinConfiguration(string url);

        /// <summary>
        /// 根据操作员ID获取操作员实体
        /// </summary>
        /// <param name="operid">操作员ID</param>
        /// <returns></returns>
        t_sys_operator GetOperatorById(string operid);

        /// <summary>
        /// 绑定系统用信息到微信商城
        /// </summary>
        /// <param name="operId">操作员ID</param>
        /// <param name="eshopCode">电商门店代码</param>
        /// <returns></returns>
        object BindOperWeiXinUser(string operId,string eshopCode);

        /// <summary>
        /// Reverses BindOperWeiXinUser for the same operator and shop code.
        /// </summary>
        object UnBindOperWeiXinUser(string operId, string eshopCode);

        /// <summary>
        /// Returns a QR image as Base64. Error text, rate and the external-request flag come back
        /// through the ref parameters.
        /// </summary>
        string GetWxQrBase64(ref string err, ref int rate, ref bool extReq);
        /// <summary>
        /// Builds the QR content for the branch and operator.
        /// </summary>
        string GetQrRet(string branchNo, string operId, string operName);
        /// <summary>
        /// Finds an operator by WeChat openId.
        /// </summary>
        t_sys_operator GetOperByOpenId(string openId);
        /// <summary>
        /// Binds the operator to a WeChat openId.
        /// </summary>
        bool BindOperWxId(string operId, string openId);
    }
}
