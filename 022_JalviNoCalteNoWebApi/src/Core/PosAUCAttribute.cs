using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Http.Filters;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 前台授权令牌: the grant (lock number and serial number) the licence service gave the till at login, kept in
    /// t_sys_system (pos_auc_grant), and the token the till carries with its later calls (021 PosService.LockRegisterV2).
    /// </summary>
    public class PosAUCAttribute : ActionFilterAttribute
    {
        private const string GrantVarId = "pos_auc_grant";

        /// <summary>
        /// Keeps a new grant and answers it as "lockNo_serialNo"; with no grant given, answers the one kept (null if none).
        /// </summary>
        public string AddOrGetGrantInfo(string lockNo, string serialNo)
        {
            SysSettingService setting = new SysSettingService();
            if (!string.IsNullOrEmpty(lockNo) && !string.IsNullOrEmpty(serialNo))
            {
                string grant = lockNo + "_" + serialNo;
                setting.SetSystemValByVarId(GrantVarId, grant, false);
                return grant;
            }
            string kept = setting.GetSystemValByVarId(GrantVarId, "", false);
            return string.IsNullOrEmpty(kept) || kept.IndexOf('_') < 0 ? null : kept;
        }

        /// <summary>
        /// The till's token: its store, operator and till with the time, signed with the grant (SHA-256).
        /// </summary>
        public string GetToken(string sysGuid, string branchNo, string operId, string posId, string lockNo, string serialNo)
        {
            string body = string.Join("|", branchNo, operId, posId, DateTime.Now.ToString("yyyyMMddHHmmss"));
            using (SHA256 sha = SHA256.Create())
            {
                byte[] sign = sha.ComputeHash(Encoding.UTF8.GetBytes(body + "|" + sysGuid + "|" + lockNo + "|" + serialNo));
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(body)) + "." + BitConverter.ToString(sign).Replace("-", "");
            }
        }
    }
}
