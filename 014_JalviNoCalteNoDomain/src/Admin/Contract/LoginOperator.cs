/*
 * Carries the input a login submits: operator id and password plus branch, area and grant
 * settings; unset fields stay null, while BranchNo, BranchName and TradeType start with fixed
 * defaults such as "0000".
 */
namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    public class LoginOperator
    {
        public string InputOperId;

        public string InputOperpwd;

        /// <summary>
        /// 登录门店编码
        /// </summary>
        public string BranchNo = "0000";

        /// <summary>
        /// 登录门店名称
        /// </summary>
        public string BranchName = "总部";

        /// <summary>
        /// 正向客户
        /// </summary>
        public string TradeType = "0";
        /// <summary>
        /// 区域编码
        /// </summary>
        public string BranchArea;
        /// <summary>
        /// 区域名称
        /// </summary>
        public string BranchAreaName;

        public string ItemClsDataGrant;

        public string ItemBrandDataGrant;

        public string DataGrantType;

        public string IsVipOnly;

    }
}
