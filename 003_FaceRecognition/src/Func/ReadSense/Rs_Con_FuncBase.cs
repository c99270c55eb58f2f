/*
 * Signs in to the platform for functions configured through ServiceSettingData and keeps the
 * returned sign-in data on that settings object so later calls can reuse it. Subclasses supply
 * Func, which can call SignIn first when no sign-in data is stored yet. Status only says whether
 * the request ran without an exception. Data says whether a token was actually obtained.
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
    abstract class Rs_Con_FuncBase<T>:FuncBase<T, ServiceSettingData>
    {
        /// <summary>
        /// 用來發起登錄的虛擬函式
        /// </summary>
        /// <param name="param">用戶參數</param>
        /// <returns></returns>
        internal override FuncResult<bool> SignIn(ServiceSettingData param)
        {
            // Starts out as a failure: Fail and false stay in place if an exception jumps to the
            // catch block, so a caller reading Data alone sees a failed sign-in.
            FuncResult<bool> result = new FuncResult<bool>();

            result.Status = FuncResultStatus.Fail;
            result.Data = false;

            try
            {
                StringBuilder strUrl = new StringBuilder();            //执行JSOn文件形式的请求
                strUrl.Append("{");
                strUrl.Append("\"admin\": {");
                strUrl.Append("\"phone\": \"");
                strUrl.Append(param.Acc);
                strUrl.Append("\",");
                strUrl.Append("\"password\": \"");
                strUrl.Append(param.Pwd);
                strUrl.Append("\"}");
                strUrl.Append("}");

                // The body is built by hand as an admin object holding phone and password. The
                // endpoint is Url with "admins/sign_in" appended directly, so Url has to carry its
                // own trailing separator.
                string response = HttpClient.SendData(ModelType.ReadSense, param.Url + "admins/sign_in", strUrl.ToString(), null, true);
                SignInData signInData = HttpClient.DeserializeObject<SignInData>(response);

                if (signInData == null || string.IsNullOrEmpty(signInData.auth_token))
                {
                    result.Msg = "未获取到平台授权信息";
                }
                else
                {
                    // OtherData holds the sign-in data as a plain object, so a reader has to cast
                    // it back to SignInData to get auth_token, as Rs_Lig_Con_FaceDataFunc does.
                    param.OtherData = signInData;
                    result.Data = true;
                }
                // Success is set even when no token came back, because the call itself completed;
                // the missing token shows up as Data false plus Msg.
                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                // The exception message is matched by substring to pick the user message: the
                // unauthorized text means a wrong account or password, "404" asks for address and
                // credentials to be checked, and anything else gets a generic failure.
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
