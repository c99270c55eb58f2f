/*
 * Signs in to the platform using the account, password and Url held in
 * VipAndSetData.FaceSettingData, and stores the returned sign-in data as RsSignData.
 * Rs_Sta_FaceDataFunc derives from it, calls SignIn when RsSignData is null and then reads
 * auth_token from there. Status says whether the request completed without an exception. Data says
 * whether a token came back.
 */
using FaceRecognition.Common;
using FaceRecognition.Model;
using FaceRecognition.Model.ReadSense;
using System;
using System.Linq;
using System.Text;

namespace FaceRecognition.Func.ReadSense
{
    /// <summary>
    /// 继承 FuncBase 類
    /// 为 讀森函式 的 公共基型類
    /// </summary>
    /// <typeparam name="T">泛型(類型參數)</typeparam>
    abstract class Rs_Sta_FuncBase<T>:FuncBase<T, VipAndSetData>
    {
        /// <summary>
        /// 用來發起登錄的虛擬函式
        /// </summary>
        /// <param name="param">用戶參數</param>
        /// <returns></returns>
        internal override FuncResult<bool> SignIn(VipAndSetData param)
        {
            FuncResult<bool> result = new FuncResult<bool>();

            result.Status = FuncResultStatus.Fail;
            // Fail and false stay set if an exception reaches the catch block, so callers see a
            // failed sign-in.
            result.Data = false;

            string apiurl;

            try
            {
                StringBuilder param1 = new StringBuilder();            //执行JSOn文件形式的请求
                param1.Append("{");
                param1.Append("\"admin\": {");
                param1.Append("\"phone\": \"");
                param1.Append(param.FaceSettingData.Acc);
                param1.Append("\",");
                param1.Append("\"password\": \"");
                param1.Append(param.FaceSettingData.Pwd);
                param1.Append("\"}");
                param1.Append("}");
                // Appends "admins/sign_in" to FaceSettingData.Url directly, matching the
                // "company/events" path that Rs_Sta_FaceDataFunc appends to the same Url.
                apiurl = param.FaceSettingData.Url + "admins/sign_in";

                string response = HttpClient.SendData(ModelType.ReadSense, apiurl , param1.ToString(), null, true);
                SignInData signInData = HttpClient.DeserializeObject<SignInData>(response);

                if (signInData == null || string.IsNullOrEmpty(signInData.auth_token))
                {
                    result.Msg = "未获取到平台授权信息";
                }
                else
                {
                    // Stored on the shared FaceSettingData, so every function given the same
                    // settings object reuses this token until it is cleared.
                    param.FaceSettingData.RsSignData = signInData;
                    result.Data = true;
                }
                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                // The message is chosen by substring: the unauthorized text means a wrong account
                // or password, "404" points at address or credentials, and everything else is a
                // generic failure. The exception is logged every time.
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

                LogWriter.WriteErrLog("从平台获取授权信息出错", ex);                    //登錄失敗
            }

            return result;
        }
    }
}
