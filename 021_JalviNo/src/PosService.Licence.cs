using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JalviNo.CalteNo.Common;
using Newtonsoft.Json;

/// <summary>
/// PosService 的授权部分: the V2 licence calls of LockRegisterV2 / GetLicenseV / the value-added checks, each a request
/// to the licence service (LockOper.Send); with no licence service answering they all refuse.
/// </summary>
public partial class PosService
{
    // LockRegisterV2 报文的 AES 密钥与向量: placeholders, the product's own values are not in the repository
    private const string _BS_AESKEY = "BS_AESKEY_PLACEHOLDER_0000000000";
    private const string _BS_AESVOR = "BS_AESIV_PLACEHO";

    [DllImport("Iphlpapi.dll")]
    private static extern int SendARP(Int32 dest, Int32 host, ref Int64 mac, ref Int32 length);

    [DllImport("Ws2_32.dll")]
    private static extern Int32 inet_addr(string ip);

    /// <summary>
    /// 授权初始化: the licence service of this database's host must be configured, else nothing can be granted.
    /// </summary>
    private void LicenseInit(string dbHost)
    {
        string url = System.Configuration.ConfigurationManager.AppSettings[LockOper.LicenseServerUrlKey];
        if (string.IsNullOrWhiteSpace(url))
        {
            throw new LicHelperException("未配置授权服务地址(" + dbHost + ")，无法验证授权！");
        }
    }

    /// <summary>
    /// The V2 request body: the till's version, dynamic key and what else the call carries.
    /// </summary>
    private static string LicenseData(string tradeV, string dynamicKey, object extra)
    {
        return JsonConvert.SerializeObject(new { tradeV = tradeV, dynamicKey = dynamicKey, extra = extra });
    }

    /// <summary>
    /// 0 when the licence service answered yes; otherwise its code (or the failure code), errMsg the reason.
    /// </summary>
    private static int LicenseResult<T>(int r, LockOperResult<T> res, ref string errMsg)
    {
        if (r != (int)LockOperResultCode.Success)
        {
            return r;
        }
        if (res.Code != LockOperResultCode.Success)
        {
            errMsg = res.Message;
            return (int)res.Code;
        }
        return r;
    }

    private int LicenseVSoftV2(string sysGuid, string operId, string posId, int flag, string tradeV, string dynamicKey, out LockOperResult<LockLoginResultData> res, out string errMsg)
    {
        int r = LockOper.Send(LicenseRequestId.iRequestDongleInfo, sysGuid, operId, "", flag, LicenseData(tradeV, dynamicKey, posId), out res, out errMsg);
        return LicenseResult(r, res, ref errMsg);
    }

    private int GrantInfoSoftV2(string sysGuid, string operId, string branchNo, int flag, string tradeV, string dynamicKey, ref LockOperResult<LockGrantResultData> res, ref string errMsg)
    {
        int r = LockOper.Send(LicenseRequestId.iRequestGrantInfoV2, sysGuid, operId, branchNo, flag, LicenseData(tradeV, dynamicKey, LockOper.GrantInfoSoftIdJalviNo), out res, out errMsg);
        return LicenseResult(r, res, ref errMsg);
    }

    private int ValueAddedFunV2(string key, string value, string branchNo, int flag, string tradeV, string dynamicKey, ref LockOperResult<LockLoginResultData> res, ref string errMsg)
    {
        int r = LockOper.Send(LicenseRequestId.iRequestCheckFunValueV2, "", "", branchNo, flag, LicenseData(tradeV, dynamicKey, new { key = key, value = value }), out res, out errMsg);
        return LicenseResult(r, res, ref errMsg);
    }

    private int LoginSoftV2(string sysGuid, string operId, string branchNo, int flag, string tradeV, string dynamicKey, string dbId, out LockOperResult<LockLoginResultData> res, out string errMsg)
    {
        int r = LockOper.Send(LicenseRequestId.iRequestLoginV2, sysGuid, operId, branchNo, flag, LicenseData(tradeV, dynamicKey, dbId), out res, out errMsg);
        return LicenseResult(r, res, ref errMsg);
    }

    private int OnlineRefreshSoftV2(string sysGuid, string operId, string branchNo, int flag, string tradeV, string dynamicKey, string subAuthority, out LockOperResult<LockLoginResultData> res, out string errMsg)
    {
        int r = LockOper.Send(LicenseRequestId.iRequestOnLineV2, sysGuid, operId, branchNo, flag, LicenseData(tradeV, dynamicKey, subAuthority), out res, out errMsg);
        return LicenseResult(r, res, ref errMsg);
    }

    private int LogoutSoftV2(string sysGuid, string operId, string branchNo, int flag, string tradeV, string dynamicKey, string subAuthority, out LockOperResult<string> res, out string errMsg)
    {
        int r = LockOper.Send(LicenseRequestId.iRequestLogout, sysGuid, operId, branchNo, flag, LicenseData(tradeV, dynamicKey, subAuthority), out res, out errMsg);
        return LicenseResult(r, res, ref errMsg);
    }

    /// <summary>
    /// 在线用户列表 of the store (and operator) as the licence service keeps it; empty when it does not answer.
    /// </summary>
    private List<OnlineUser> OnlineListSoftV2(string tradeV, out string errMsg, string branchNo, string operId)
    {
        LockOperResult<List<OnlineUser>> res;
        int r = LockOper.Send(LicenseRequestId.iRequestRegistered, "", operId, branchNo, 0, LicenseData(tradeV, "", null), out res, out errMsg);
        if (LicenseResult(r, res, ref errMsg) != (int)LockOperResultCode.Success || res.Data == null)
        {
            return new List<OnlineUser>();
        }
        return res.Data;
    }
}
