/*
 * Registers a member on the face platform via an HTTP form post, returning the new face ID and
 * picture URL. Func signs in first when no sign-in data is cached on the shared settings, sends
 * the member's name, picture and group with that token, and maps the reply into FaceData. An
 * unauthorized error clears the cached sign-in so the next call signs in again.
 */
using FaceRecognition.Common;
using FaceRecognition.Model;
using FaceRecognition.Model.ReadSense;
using System;
using System.Collections.Generic;
using System.Text;

namespace FaceRecognition.Func.ReadSense
{
    /// <summary>
    /// 推送会员
    /// </summary>
    internal class Rs_Lig_Sta_RegisterFunc : Rs_Lig_Sta_FuncBase<FaceData>
    {
        internal override FuncResult<FaceData> Func(VipAndSetData param)
        {
            FuncResult<FaceData> r = new FuncResult<FaceData>();
            // Fail is the default, so every path that does not reach the success branch reports
            // failure.
            r.Status = FuncResultStatus.Fail;

            try
            {
                if (param.FaceSettingData.RsLigSignData == null)
                {
                    var signIn = SignIn(param);
                    if (!signIn.Data)
                    {
                        r.Msg = signIn.Msg;
                        return r;
                    }
                }

                // The body looks like
                // customer[name]=<name>&customer[avatar_url]=<url>&customer[customer_group_id]=<id>&synchronized=true.
                StringBuilder paramStr = new StringBuilder();
                paramStr.Append("customer[name]=");
                paramStr.Append(param.VipData.VipName);
                paramStr.Append("&customer[avatar_url]=");
                paramStr.Append(param.VipData.PicUrl);
                paramStr.Append("&customer[customer_group_id]=");
                paramStr.Append(param.FaceSettingData.VipGroupId);
                paramStr.Append("&synchronized=true");

                Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
                requestHeaders.Add("authorization", "Bearer " + param.FaceSettingData.RsLigSignData.auth_token);

                // The path is appended directly to Url2, so Url2 needs a trailing slash.
                var content = HttpClient.SendData(ModelType.FormData, param.FaceSettingData.Url2 + "v1/company/customers", paramStr.ToString(), requestHeaders, true, 30000, 60000);

                var result = HttpClient.DeserializeObject<RegisterResult>(content);
                if (result != null)
                {
                    // Success requires both a person_id and an avatar URL; any other reply counts
                    // as a failed registration.
                    if (result != null && !string.IsNullOrEmpty(result.person_id) && result.avatar != null && !string.IsNullOrEmpty(result.avatar.url))
                    {
                        FaceData faceData = new FaceData();
                        faceData.FaceID = result.person_id;
                        faceData.PicUrl = result.avatar.url;
                        // The reply carries no age, so it is set to 0.
                        faceData.Age = 0;
                        r.Data = faceData;
                        r.Status = FuncResultStatus.Success;
                    }
                    else
                    {
                        r.Msg = "注册会员失败";
                    }
                }
                else
                {
                    r.Msg = "未收到返回数据";
                }
            }
            catch (Exception e)
            {

                // Error text is matched by substring; a 404 is reported as a likely wrong hardware
                // number.
                if (!string.IsNullOrEmpty(e.Message) && e.Message.Contains("未经授权"))
                {
                    r.Msg = "平台授权码错误";
                    param.FaceSettingData.RsLigSignData = null;
                }
                else if (!string.IsNullOrEmpty(e.Message) && e.Message.Contains("404"))
                {
                    r.Msg = "注册会员失败\r\n请检查硬件编号是否正确";
                }
                else
                {
                    r.Msg = "注册会员失败";
                }

                // Every caught exception is logged, whichever message was chosen.
                LogWriter.WriteErrLog("注册会员出错", e);
            }

            return r;
        }
    }
}
