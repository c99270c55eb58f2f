/*
 * Follows the same fetch flow as the other events fetcher, but against the management address Url2
 * with a v1 prefix, caching the sign-in in FaceSettingData.RsLigSignData. Events must also have a
 * first_face with face_score above 0.5. After de-duplication by person only the first six are
 * kept. Each kept face's picture is downloaded, so FaceData carries the picture as well as its
 * URL.
 */
using FaceRecognition.Model;
using FaceRecognition.Model.ReadSense;
using System;
using System.Collections.Generic;
using System.Text;

namespace FaceRecognition.Func.ReadSense
{
    internal class Rs_Lig_Sta_FaceDataFunc : Rs_Lig_Sta_FuncBase<List<FaceData>>
    {
        /// <summary>
        /// 从平台获取人脸数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        internal override FuncResult<List<FaceData>> Func(VipAndSetData param)
        {
            var result = new FuncResult<List<FaceData>>();
            result.Status = FuncResultStatus.Fail;

            try
            {
                // Signs in only when no token is cached; a rejected token is cleared below, so the
                // next call signs in again.
                if (param.FaceSettingData.RsLigSignData == null)
                {
                    var signInResult = SignIn(param);
                    if (!signInResult.Data)
                    {
                        result.Msg = signInResult.Msg;
                        return result;
                    }
                }
                var sb = new StringBuilder();
                sb.Append(param.FaceSettingData.Url2 + "v1/company/events?order_by=capture_at&sort_by=desc&event_type=in&device_id=");
                sb.Append(param.FaceSettingData.DeviceId);
                sb.Append("&from_date=");
                // The window start is now minus TimeSpace seconds, truncated to whole seconds;
                // TimeSpace 60 at 12:00:30.5 gives 11:59:30.
                sb.Append(HttpClient.DateTimeToUNIX(DateTime.Parse(DateTime.Now.AddSeconds(-param.FaceSettingData.TimeSpace).ToString("yyyy-MM-dd HH:mm:ss")), HttpClient.UNIXPrecision).ToString());
                var record = new Dictionary<string, string>();
                // The token is read from the property that Rs_Lig_Sta_FuncBase.SignIn fills.
                record.Add("authorization", "Bearer " + param.FaceSettingData.RsLigSignData.auth_token);
                string resultJson = HttpClient.SendData(ModelType.ReadSense, sb.ToString(),string.Empty, record, false);

                var eventList = HttpClient.DeserializeObject<List<EventData_Lig>>(resultJson);

                if (eventList != null && eventList.Count > 0)
                {
                    for (int i = 0; i < eventList.Count; i++)
                    {
                        // A score of exactly 0.5 is dropped as well, while 0.51 passes; after each
                        // removal the index steps back so shifted items are still checked.
                        if (string.IsNullOrEmpty(eventList[i].person_id) || eventList[i].original_face == null || string.IsNullOrEmpty(eventList[i].original_face.url)
                            || eventList[i].first_face == null || eventList[i].first_face.face_score <= 0.5)
                        {
                            eventList.Remove(eventList[i]);
                            i--;
                        }
                    }
                    if (eventList.Count > 1)
                    {
                        // Keeps only the first event per person_id in the returned order, e.g. A,
                        // B, A becomes A, B.
                        for (int i = 0; i < eventList.Count; i++)
                        {
                            var personId = eventList[i].person_id;
                            for (int j = i + 1; j < eventList.Count; j++)
                            {
                                if (eventList[j].person_id == personId)
                                {
                                    eventList.Remove(eventList[j]);
                                    j--;
                                }
                            }
                        }
                    }
                    var faceDataList = new List<FaceData>();
                    // The cap of six applies after filtering and de-duplication, so seven distinct
                    // people yield the first six in the platform's order.
                    for (int i = 0; i < 6 && i < eventList.Count; i++)
                    {
                        var faceData = new FaceData();
                        faceData.FaceID = eventList[i].person_id;
                        faceData.PicUrl = eventList[i].original_face.url;
                        faceData.Age = eventList[i].first_face.age;
                        try
                        {
                            // A failed download is ignored and the face is still added with its
                            // URL but no picture, so one bad image does not fail the whole batch.
                            faceData.Pic = HttpClient.DownloadPic(faceData.PicUrl);
                        }
                        catch { }
                        faceDataList.Add(faceData);
                    }
                    // Stays unassigned when no events came back, though Status is still set to
                    // Success.
                    result.Data = faceDataList;
                }
                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("未经授权"))
                {
                    result.Msg = "平台授权码错误";
                    // Clearing the cached sign-in is what makes the null check at the top sign in
                    // again on the next call.
                    param.FaceSettingData.RsLigSignData = null;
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
