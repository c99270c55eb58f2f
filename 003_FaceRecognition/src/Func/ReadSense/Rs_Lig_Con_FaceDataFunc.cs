/*
 * Fetches recent entry events for one device and turns them into a list of FaceData. Func first
 * signs in through the inherited SignIn when ServiceSettingData.OtherData holds no sign-in data,
 * then queries with the stored bearer token. It filters out unusable events, keeps one event per
 * person and maps the rest. An unauthorized error clears OtherData so the next call signs in
 * again.
 */
using FaceRecognition.Common;
using FaceRecognition.Model;
using FaceRecognition.Model.ReadSense;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace FaceRecognition.Func.ReadSense
{
    /// <summary>
    ///  (分別)繼承強記網關式， 獲取人臉數據函式類 
    /// </summary>
    class Rs_Lig_Con_FaceDataFunc : Rs_Lig_Con_FuncBase<List<FaceData>>
    {
        /// <summary>
        /// Data stays null when the platform returns no events. It is an empty list when events
        /// arrive but all are filtered out; Status is Success in both cases.
        /// </summary>
        internal override FuncResult<List<FaceData>> Func(ServiceSettingData param)
        {
            FuncResult<List<FaceData>> result = new FuncResult<List<FaceData>>();
            result.Status = FuncResultStatus.Fail;        //result.Status -> enum型別 去定義成功或失敗

            try
            {
                if (param.OtherData == null)
                {
                    // Sign-in runs only while no token is stored. Later calls reuse the token
                    // until an unauthorized error clears it, and a failed sign-in returns at once
                    // with its message and Status Fail.
                    FuncResult<bool> signResult = SignIn(param);
                    if (!signResult.Data)
                    {
                        result.Msg = signResult.Msg;
                        return result;
                    }
                }

                StringBuilder strUrl = new StringBuilder();                           //http請求得到json文件
                // Asks for entry events of the given device, sorted newest first by capture time
                // and starting at from_date, using the same Url2 and "v1/" prefix as the sign-in.
                strUrl.Append(param.Url2+ "v1/company/events?order_by=capture_at&sort_by=desc&event_type=in&device_id=");
                strUrl.Append(param.DeviceId);
                strUrl.Append("&from_date=");
                // from_date is now minus TimeSpace seconds. The format-and-parse round trip drops
                // the fractional seconds, so TimeSpace 30 at 10:00:45.678 gives 10:00:15, which is
                // then converted with HttpClient.UNIXPrecision.
                strUrl.Append(HttpClient.DateTimeToUNIX(
                    DateTime.Parse(DateTime.Now.AddSeconds(-param.TimeSpace).ToString("yyyy-MM-dd HH:mm:ss"))
                    , HttpClient.UNIXPrecision).ToString());

                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("authorization", "Bearer " + ((SignInData)param.OtherData).auth_token);

                string response = HttpClient.SendData(ModelType.ReadSense, strUrl.ToString(), string.Empty, header);
                List<EventData_Lig> evenDatas = HttpClient.DeserializeObject<List<EventData_Lig>>(response);
                if (evenDatas != null && evenDatas.Count > 0)
                {
                    for (int i = 0; i < evenDatas.Count; i++)  //ReadSense(認易) json
                    {
                        // An event is dropped when it lacks a person id, an original face url or
                        // first_face, or when its face score is 0.5 or lower. The i-- rechecks the
                        // element that slid into the removed slot.
                        if (string.IsNullOrEmpty(evenDatas[i].person_id) || evenDatas[i].original_face == null || string.IsNullOrEmpty(evenDatas[i].original_face.url) || evenDatas[i].first_face == null || evenDatas[i].first_face.face_score <= 0.5)
                        {
                            evenDatas.Remove(evenDatas[i]);
                            i--;
                        }
                    }

                    if (evenDatas.Count > 1)
                    {
                        // Removes later duplicates of each person id. The list is newest first, so
                        // each person keeps their newest event; ids A, B, A become A, B.
                        for (int i = 0; i < evenDatas.Count; i++)
                        {
                            string perid = evenDatas[i].person_id;
                            for (int j = i + 1; j < evenDatas.Count; j++)
                            {
                                if (evenDatas[j].person_id == perid)
                                {
                                    evenDatas.Remove(evenDatas[j]);
                                    j--;
                                }
                            }
                        }
                    }
                    // ReadSense(認易) json 到此為止

                    List<FaceData> faceData = new List<FaceData>();

                    for (int i = 0; i < evenDatas.Count; i++)
                    {
                        FaceData f = new FaceData();
                        f.FaceID = evenDatas[i].person_id;
                        f.PicUrl = evenDatas[i].original_face.url;
                        // Age comes from first_face, which the filter above has already checked
                        // for null.
                        f.Age = evenDatas[i].first_face.age;
                        faceData.Add(f);
                    }

                    result.Data = faceData;
                }

                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                // Uses the same substring matching as SignIn, except that "404" here points at the
                // device number.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("未经授权"))
                {
                    result.Msg = "平台授权码错误";
                    // Clearing the stored sign-in data forces a fresh SignIn on the next Func
                    // call.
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

                LogWriter.WriteErrLog("从平台获取人脸数据出错", ex);
            }

            return result;
        }
    }
}
