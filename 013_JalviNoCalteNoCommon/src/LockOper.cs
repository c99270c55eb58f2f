/*
 * Wraps every license check in one request and response exchange with the license service. Each
 * public method picks a request id and packs its arguments, with a function key and registration
 * code sent as JSON where needed. It then calls Send, which serializes a LicenseRequest, wraps it
 * as a string inside a versioned Request, posts it and unwraps the reply into LockOperResult<T>.
 * Send's return value only says whether the service answered; the service's own verdict sits in
 * res.Code, so the methods that return bool pass both to IsSuccess.
 */
using Newtonsoft.Json;
using System;
using System.Configuration;

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 加密锁(授权服务)操作: 每个操作把 LicenseRequest 发到授权服务, 由授权服务判定。
    /// 授权服务地址取 appSettings "LicenseServerUrl"(其中的 {0} 换成 LicenseHelperV2Common.DB_HOST);
    /// 未配置、连不上、应答无法解析或应答不是成功时, 一律按未授权处理。
    /// </summary>
    public static class LockOper
    {
        /// <summary>
        /// 本产品的授权软件标识
        /// </summary>
        public const string GrantInfoSoftIdJalviNo = "CALTENO";

        /// <summary>
        /// 授权服务地址的配置项
        /// </summary>
        public const string LicenseServerUrlKey = "LicenseServerUrl";

        /// <summary>
        /// 前台注册登录
        /// </summary>
        public static int RegisterLoginSoft(string mac, string operId, string branchNo, int flag, out LockOperResult<LockLoginResultData> res, out string msg)
        {
            // The mac argument travels in the request's SysGuid field; the caller must read the
            // verdict from res.Code as well as from the return value.
            return Send(LicenseRequestId.iRequestLogin, mac, operId, branchNo, flag, null, out res, out msg);
        }

        /// <summary>
        /// 前台在线刷新
        /// </summary>
        public static int RegisterOnLineSoft(string mac, string operId, string branchNo, int flag, out LockOperResult<LockRefreshResultData> res, out string msg)
        {
            return Send(LicenseRequestId.iRequestOnLine, mac, operId, branchNo, flag, null, out res, out msg);
        }

        /// <summary>
        /// 前台注销
        /// </summary>
        public static int RegisterLogoutSoft(string mac, string operId, string branchNo, int flag, out LockOperResult<string> res, out string msg)
        {
            return Send(LicenseRequestId.iRequestLogout, mac, operId, branchNo, flag, null, out res, out msg);
        }

        /// <summary>
        /// 强制登出
        /// </summary>
        public static bool ForceOutSoftV2(string branchNo, string operId, int loginType, string sysGuid, out string errMsg)
        {
            LockOperResult<string> res;
            // loginType travels as the request flag.
            int r = Send(LicenseRequestId.iRequestForciblyOut, sysGuid, operId, branchNo, loginType, null, out res, out errMsg);
            return IsSuccess(r, res, ref errMsg);
        }

        /// <summary>
        /// 取授权信息
        /// </summary>
        public static int GrantInfoSoftV2(string operId, string branchNo, string softId, ref LockOperResult<LockGrantResultData> res, ref string errMsg)
        {
            // softId is sent unchanged as the request's data string, and res and errMsg are
            // overwritten through Send's out parameters.
            return Send(LicenseRequestId.iRequestGrantInfoV2, "", operId, branchNo, 0, softId, out res, out errMsg);
        }

        /// <summary>
        /// 增值功能验证: key 功能号, value t_sys_system 中登记的注册码
        /// </summary>
        public static bool ValueAddedFunV2(string key, string value, string branchNo, ref string errMsg)
        {
            LockOperResult<bool> res;
            int r = Send(LicenseRequestId.iRequestCheckFunValueV2, "", "", branchNo, 0, FunValue(key, value), out res, out errMsg);
            // Passing IsSuccess is not enough: the service must also return true as the data; res
            // is never null here because Send always assigns it.
            return IsSuccess(r, res, ref errMsg) && res.Data;
        }

        /// <summary>
        /// 功能注册码验证: key 功能号, value t_sys_system 中登记的注册码
        /// </summary>
        public static bool ValidateCode(string key, string value, string branchNo, string operId, ref string errMsg)
        {
            LockOperResult<bool> res;
            int r = Send(LicenseRequestId.iRequestCheckFunValue, "", operId, branchNo, 0, FunValue(key, value), out res, out errMsg);
            return IsSuccess(r, res, ref errMsg) && res.Data;
        }

        /// <summary>
        /// 客至会员(功能17)是否启用: regCode 为 t_sys_system vafunc_17 的注册码
        /// </summary>
        public static int LockCheckKZMemberIsEnabled(string branchNo, string operId, string regCode, ref LockOperResult<bool> res, ref string errMsg)
        {
            // Unlike the bool methods, this hands back Send's raw code, so the caller must check
            // both the return value and res.Code before using res.Data.
            return Send(LicenseRequestId.iRequestCheckFunValueV2, "", operId, branchNo, 0, FunValue("17", regCode), out res, out errMsg);
        }

        /// <summary>
        /// 支付流水校验串: 由授权服务加密, 失败时抛出 LicHelperException
        /// </summary>
        public static string WebPayDataEncrypt(string operId, string branchNo, int flag, string sysGuid, string flowNo, string guid)
        {
            LockOperResult<string> res;
            string errMsg;
            // The flow number and guid go as one JSON object in the request data; an empty
            // encrypted string also counts as failure.
            string data = JsonConvert.SerializeObject(new { flowNo = flowNo, guid = guid });
            int r = Send(LicenseRequestId.iRequestWebDataEncrypt, sysGuid, operId, branchNo, flag, data, out res, out errMsg);
            if (!IsSuccess(r, res, ref errMsg) || string.IsNullOrEmpty(res.Data))
            {
                throw new LicHelperException(errMsg);
            }
            return res.Data;
        }

        private static string FunValue(string key, string value)
        {
            // Builds the data string for function checks, e.g. key 17 with code X becomes
            // {"key":"17","value":"X"}.
            return JsonConvert.SerializeObject(new { key = key, value = value });
        }

        private static bool IsSuccess<T>(int r, LockOperResult<T> res, ref string errMsg)
        {
            // A non-success transport code keeps the message Send already put into errMsg; only a
            // refusal by the service replaces it with the service's message.
            if (r != (int)LockOperResultCode.Success)
            {
                return false;
            }
            if (res.Code != LockOperResultCode.Success)
            {
                errMsg = res.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 授权服务地址, 未配置时为空
        /// </summary>
        private static string GetServerUrl()
        {
            string url = ConfigurationManager.AppSettings[LicenseServerUrlKey];
            if (string.IsNullOrWhiteSpace(url))
            {
                return string.Empty;
            }
            // Only a setting containing {0} is passed through string.Format; other brace pairs in
            // such a setting make Format throw FormatException, which Send's catch turns into an
            // Exception result.
            if (url.Contains("{0}"))
            {
                url = string.Format(url, LicenseHelperV2Common.DB_HOST);
            }
            return url;
        }

        /// <summary>
        /// 发送授权请求。返回 0 表示授权服务已应答(应答结果在 res.Code), 否则为失败代码, msg 为原因;
        /// res 总不为 null, 失败时 res.Code 与返回值相同。
        /// </summary>
        public static int Send<T>(int requId, string sysGuid, string operId, string branchNo, int flag, string data, out LockOperResult<T> res, out string msg)
        {
            // res is created before anything can fail, so every return path, including the catch,
            // leaves callers a non-null result.
            res = new LockOperResult<T>();
            msg = string.Empty;
            try
            {
                string url = GetServerUrl();
                if (string.IsNullOrEmpty(url))
                {
                    msg = "未配置授权服务地址，无法验证授权！";
                    res.Code = LockOperResultCode.Failed;
                    res.Message = msg;
                    return (int)res.Code;
                }

                // Null ids become empty strings, but data stays null when the caller passes null.
                LicenseRequest request = new LicenseRequest
                {
                    RequId = requId,
                    DbHost = LicenseHelperV2Common.DB_ADDR,
                    DbName = LicenseHelperV2Common.DB_NAME,
                    SysGuid = sysGuid ?? "",
                    BranchNo = branchNo ?? "",
                    Flag = flag,
                    OperId = operId ?? "",
                    Data = data
                };
                // The request is serialized twice: first to JSON text placed in Content, then
                // again inside the envelope that carries the version.
                Request<DataContent> body = new Request<DataContent>
                {
                    Version = LicenseHelperV2Common.Db_V,
                    Data = new DataContent { Content = JsonConvert.SerializeObject(request) }
                };

                string text = LicenseHelperV2Common.Post(url, JsonConvert.SerializeObject(body));
                Response<DataContent> response = JsonConvert.DeserializeObject<Response<DataContent>>(text);
                // A reply that does not parse, or that carries a code outside LockOperResultCode,
                // becomes Failed, so unknown codes never reach callers.
                if (response == null || !Enum.IsDefined(typeof(LockOperResultCode), response.Code))
                {
                    msg = "授权服务应答无效！";
                    res.Code = LockOperResultCode.Failed;
                    res.Message = msg;
                    return (int)res.Code;
                }

                res.Code = (LockOperResultCode)response.Code;
                res.Message = response.Message;
                // Only a successful reply must carry content; a refusal keeps the service's code
                // and message, and Send still returns Success because the service did answer.
                if (res.Code == LockOperResultCode.Success)
                {
                    if (response.Data == null || string.IsNullOrEmpty(response.Data.Content))
                    {
                        msg = "授权服务应答无效！";
                        res.Code = LockOperResultCode.Failed;
                        res.Message = msg;
                        return (int)res.Code;
                    }
                    // Content holds the JSON of T itself, e.g. true for the bool checks, and is
                    // deserialized into res.Data.
                    res.Data = JsonConvert.DeserializeObject<T>(response.Data.Content);
                }
                return (int)LockOperResultCode.Success;
            }
            catch (Exception ex)
            {
                // Any failure in posting, formatting or parsing is logged and reported as
                // Exception, with the exception text appended to the message.
                Logger.Error("授权服务请求失败", ex);
                msg = "授权服务请求失败：" + ex.Message;
                res = new LockOperResult<T> { Code = LockOperResultCode.Exception, Message = msg };
                return (int)res.Code;
            }
        }
    }
}
