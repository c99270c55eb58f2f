/*
 * Fetches recent entry events for one device from the face platform and turns them into FaceData
 * records, one per person. It signs in first when no sign-in data is cached in param.OtherData,
 * then sends the query with a bearer token and a time window. It drops events without a person id
 * or face image URL, keeps the first event per person, and maps id, picture URL and age. Errors
 * become user-facing messages, and an authorization failure clears the cached sign-in so the next
 * call signs in again.
 */
using FaceRecognition.Model;
using FaceRecognition.Model.ReadSense;
using System;
using System.Collections.Generic;
using System.Text;

namespace FaceRecognition.Func.ReadSense
{
    internal class Rs_Con_FaceDataFunc : Rs_Con_FuncBase<List<FaceData>>
    {
        /// <summary>
        /// 获取平台新人脸数据
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        internal override FuncResult<List<FaceData>> Func(ServiceSettingData param)
        {
            var result = new FuncResult<List<FaceData>>();
            result.Status = FuncResultStatus.Fail;

            try
            {
                // The cast to SignInData below requires OtherData to hold a SignInData once this
                // block is passed.
                if (param.OtherData == null)
                {
                    var signInResult = SignIn(param);
                    if (!signInResult.Data)
                    {
                        result.Msg = signInResult.Msg;
                        return result;
                    }
                }
                var sb = new StringBuilder();
                sb.Append(param.Url + "company/events?order_by=capture_at&sort_by=desc&event_type=in&device_id=");
                sb.Append(param.DeviceId);
                sb.Append("&from_date=");
                // The window start is now minus TimeSpace seconds, formatted and reparsed to drop
                // fractions of a second. TimeSpace 30 at 10:00:15.742 gives 09:59:45, which is
                // then converted with HttpClient.UNIXPrecision.
                sb.Append(HttpClient.DateTimeToUNIX(DateTime.Parse(DateTime.Now.AddSeconds(-param.TimeSpace).ToString("yyyy-MM-dd HH:mm:ss")), HttpClient.UNIXPrecision).ToString());
                var record = new Dictionary<string, string>();
                record.Add("authorization", "Bearer " + ((SignInData)param.OtherData).auth_token);
                string resultJson = HttpClient.SendData(ModelType.ReadSense, sb.ToString(),string.Empty, record, false);

                var eventList = HttpClient.DeserializeObject<List<EventData>>(resultJson);

                if (eventList != null && eventList.Count > 0)
                {
                    for (int i = 0; i < eventList.Count; i++)
                    {
                        // Events missing a person id or face URL cannot be mapped. After a removal
                        // the index steps back, so the item that shifted into slot i is checked
                        // too.
                        if (string.IsNullOrEmpty(eventList[i].person_id) || eventList[i].original_face == null || string.IsNullOrEmpty(eventList[i].original_face.url))
                        {
                            eventList.Remove(eventList[i]);
                            i--;
                        }
                    }
                    if (eventList.Count > 1)
                    {
                        // Keeps the first event per person_id and drops later ones, so ids A, B,
                        // A, C become A, B, C. Because the request sorts by capture_at descending,
                        // the kept event is the first the platform listed for that person.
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
                    for (int i = 0; i < eventList.Count; i++)
                    {
                        var faceData = new FaceData();
                        faceData.FaceID = eventList[i].person_id;
                        faceData.PicUrl = eventList[i].original_face.url;
                        faceData.Age = eventList[i].age;
                        faceDataList.Add(faceData);
                    }
                    // When no events come back this assignment is skipped, yet Status still
                    // becomes Success below.
                    result.Data = faceDataList;
                }
                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                // The exception text is matched. An unauthorized reply drops the cached sign-in so
                // the next call signs in afresh, and a 404 points to the device id in the URL.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("未经授权"))
                {
                    result.Msg = "平台授权码错误";
                    param.OtherData = null;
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
