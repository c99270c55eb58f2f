using GarriVio.Dal;
using System.Data;

namespace GarriVio.Bll
{
    /// <summary>
    /// Login and operator permission lookups, passed through to LoginDal.
    /// </summary>
    public class LoginBll
    {
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static int Login(string user, string pwd, ref string errMsg)
        {
            // errMsg is filled by the data layer; the meaning of the returned code is set there.
            return LoginDal.Login(user, pwd, ref errMsg);
        }

        /// <summary>
        /// 获取操作员机构权限/sel_branch
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        public DataTable GetBranchSel(string operId)
        {
            return LoginDal.GetBranchSel(operId);
        }

        /// <summary>
        /// 获取操作员进销价权限
        /// </summary>
        /// <returns></returns>
        public static bool GetPriceGrant()
        {
            return LoginDal.GetPriceGrant();
        }
    }
}
