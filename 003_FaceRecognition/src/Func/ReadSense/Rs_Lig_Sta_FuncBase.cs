/*
 * Sign-in shared by the platform fetchers that take VipAndSetData. It posts the account and
 * password to the management address. It caches the returned sign-in data on
 * FaceSettingData.RsLigSignData for the requests that follow.
 */
using FaceRecognition.Common;
using FaceRecognition.Model;
using FaceRecognition.Model.ReadSense;
using System;
using System.Text;

namespace FaceRecognition.Func.ReadSense
{
    /// <summary>
    /// 获取平台数据方法统一抽象类
    /// </summary>
    internal abstract class Rs_Lig_Sta_FuncBase<T> : FuncBase<T, VipAndSetData>
    {
        /// <summary>
        /// 登录平台，如果成功登录则记录授权信息
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        internal override FuncResult<bool> SignIn(VipAndSetData param)
        {
            var result = new FuncResult<bool>();
            result.Status = FuncResultStatus.Fail;
            result.Data = false;
            try
            {
                var sb = new StringBuilder();
                // Builds {"admin": {"phone": Acc, "password": Pwd}} by concatenation, with the
                // values inserted as they are.
                sb.Append("{\"admin\": {\"phone\": \"");
                sb.Append(param.FaceSettingData.Acc);
                sb.Append("\",\"password\": \"");
                sb.Append(param.FaceSettingData.Pwd);
                sb.Append("\"}}");
                var resultJson = HttpClient.SendData(ModelType.ReadSense, param.FaceSettingData.Url2 + "v1/admins/sign_in", sb.ToString(), null, true);

                var signData = HttpClient.DeserializeObject<SignInData>(resultJson);
                // Only a response with a non-empty auth_token counts as signed in; anything else
                // leaves the cache untouched.
                if (signData != null && !string.IsNullOrEmpty(signData.auth_token))
                {
                    param.FaceSettingData.RsLigSignData = signData;
                    result.Data = true;
                }
                else
                {
                    result.Msg = "未获取到平台授权信息";
                }
                // Status is Success whenever the request completed, even without a token, so
                // callers test Data, as the fetchers do, rather than Status.
                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                // An unauthorized reply here means wrong credentials rather than a stale token.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("未经授权"))
                {
                    result.Msg = "平台账号或密码错误";
                }
                else if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("404"))
                {
                    result.Msg = "获取授权信息失败\r\n请检查平台地址，账号、密码是否正确";
                }
                else
                {
                    result.Msg = "获取授权信息失败";
                }
                LogWriter.WriteErrLog("从平台获取授权信息出错", ex);
            }

            return result;
        }
    }
}
