/*
 * Signs in to the face platform for the data functions that derive from this base. It builds a
 * form-encoded body from the account and password, appends a key made from that body with
 * HttpClient.GetMD5, posts it and stores the returned token on the shared settings object. Status
 * is Success whenever a response was parsed, and Data tells whether sign-in was accepted.
 */
using FaceRecognition.Common;
using FaceRecognition.Model;
using FaceRecognition.Model.Reconova;
using System;
using System.Linq;
using System.Text;

namespace FaceRecognition.Func.Reconova
{
    /// <summary>
    /// 云从平台数据接口
    /// </summary>
    /// <typeparam name="T">返回的结果数据类型</typeparam>
    internal abstract class RnFuncBase<T> : FuncBase<T, VipAndSetData>
    {
        #region Ctros
        protected RnFuncBase()
            : base()
        {
        }
        #endregion

        #region Funcs
        /// <summary>
        /// 获取平台授权信息
        /// </summary>
        /// <param name="param">设置信息</param>
        /// <returns></returns>
        internal override FuncResult<bool> SignIn(VipAndSetData param)
        {
            // Starts as Fail and false, so the exception path returns these defaults with only Msg
            // set.
            FuncResult<bool> result = new FuncResult<bool>();
            result.Status = FuncResultStatus.Fail;
            result.Data = false;

            try
            {
                // The key is computed over this exact string, so the field order and values decide
                // the key; the sent body is password, phoneNo, vi and then key.
                StringBuilder sb = new StringBuilder();
                sb.Append("password=");
                sb.Append(param.FaceSettingData.Pwd);
                sb.Append("&phoneNo=");
                sb.Append(param.FaceSettingData.Acc);
                sb.Append("&vi=00400300200");

                string signStr = sb.ToString();
                string sgin = HttpClient.GetMD5(signStr);

                sb = new StringBuilder();
                sb.Append(signStr);
                sb.Append("&key=");
                sb.Append(sgin.ToLower());
                signStr = sb.ToString();
                // Url is joined as-is, so it must already end with the separator the action path
                // needs.
                string url = param.FaceSettingData.Url + "areaAppAction!provinceAndCity.action";

                string resultStr = HttpClient.SendData(ModelType.Reconova, url, signStr, null, true, 30000, 60000);
                RnFuncResult<RnTokenData> d = HttpClient.DeserializeObject<RnFuncResult<RnTokenData>>(resultStr);
                // A missing response or missing token gives Data false but still reaches Status
                // Success below.
                if (d == null || d.data == null)
                {
                    result.Msg = "未获取到平台授权信息";
                }
                else if (d.success == "1")
                {
                    // The token is written into the caller's settings object, where later calls on
                    // the same settings can read it.
                    param.FaceSettingData.RnSignData = d.data;
                    result.Data = true;
                }
                else
                {
                    result.Msg = string.IsNullOrEmpty(d.message) ? "未获取到平台授权信息" : d.message;
                    result.Data = false;
                }
                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                // The error is classified by its message text: an unauthorised reply means wrong
                // credentials, and 404 points at the address.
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
        #endregion
    }
}
