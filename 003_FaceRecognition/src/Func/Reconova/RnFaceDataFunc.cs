/*
 * Requests today's capture list for a device from the second platform using a signed parameter
 * string. The parameters are written in alphabetical order of their names. The MD5 of that exact
 * string from HttpClient.GetMD5 is lowercased and appended as key. The status becomes Success once
 * the request returns without throwing.
 */
using FaceRecognition.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace FaceRecognition.Func.Reconova
{
    /// <summary>
    /// 获取平台人脸数据方法(睿生)
    /// </summary>
    internal class RnFaceDataFunc : RnFuncBase<List<FaceData>>
    {
        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        internal override FuncResult<List<FaceData>> Func(VipAndSetData param)
        {
            var result = new FuncResult<List<FaceData>>();
            result.Status = FuncResultStatus.Fail;
            try
            {
                //先添加排序
                var sb = new StringBuilder();
                sb.Append("date=");
                // Only the date is sent, formatted yyyy-MM-dd, so the request covers the current
                // day rather than a seconds window like the other fetchers.
                sb.Append(DateTime.Now.ToString("yyyy-MM-dd"));
                sb.Append("&equipmentno=");
                sb.Append(param.FaceSettingData.DeviceId);
                sb.Append("&id=");
                sb.Append("1");
                sb.Append("&password=");
                sb.Append(param.FaceSettingData.Pwd);
                sb.Append("&phoneNo=");
                sb.Append(param.FaceSettingData.Acc);
                sb.Append("&type=");
                sb.Append("0");
                sb.Append("&vi=00400300200");
                var sortString = sb.ToString();
                // The key is computed over the string before "&key=" is added, so adding, removing
                // or reordering a parameter above changes the signature the server has to match.
                var key = HttpClient.GetMD5(sortString);
                sb = new StringBuilder();
                sb.Append(sortString);
                sb.Append("&key=");
                sb.Append(key.ToLower());
                string resultJson = HttpClient.SendData(ModelType.Reconova, param.FaceSettingData.Url + "snapAppAction!getSnapList.action", sb.ToString(), null, true);

                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                // The messages mirror the other fetchers, but no cached sign-in is cleared here.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("未经授权"))
                {
                    result.Msg = "平台授权码错误";
                }
                else if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("404"))
                {
                    result.Msg = "获取人脸数据失败\r\n请检查硬件编号是否正确";
                }
                else
                {
                    result.Msg = "获取人脸数据失败";
                }
                Common.LogWriter.WriteErrLog("从平台获取人脸数据出错", ex);
            }


            return result;
        }
    }
}
