/*
 * Fetches recent entry events for one device and returns up to six FaceData entries with
 * downloaded pictures, taking its settings from VipAndSetData.FaceSettingData. Func signs in
 * through the inherited SignIn when RsSignData is null, then queries events with the bearer token.
 * It drops events lacking a person id or face url, keeps the newest event per person and downloads
 * each picture. An unauthorized error clears RsSignData so the next call signs in again.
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
    ///  繼承讀森函式， 獲取人臉數據函式類 
    /// </summary>
    class Rs_Sta_FaceDataFunc : Rs_Sta_FuncBase<List<FaceData>>
    {
        /// <summary>
        /// Data is null when no events come back and an empty list when all of them are filtered
        /// out; Status is Success in both cases.
        /// </summary>
        internal override FuncResult<List<FaceData>> Func(VipAndSetData param)
        {
            FuncResult<List<FaceData>> result = new FuncResult<List<FaceData>>();
            result.Status = FuncResultStatus.Fail;        //result.Status -> enum型別 去定義成功或失敗

            try
            {
                if (param.FaceSettingData.RsSignData == null)
                {
                    // Signs in only when no token is stored. A failed sign-in returns at once with
                    // the sign-in message and Status Fail.
                    FuncResult<bool> signResult = SignIn(param);
                    if (!signResult.Data)
                    {
                        result.Msg = signResult.Msg;
                        return result;
                    }
                }

                StringBuilder strUrl = new StringBuilder();                           //http請求得到json文件
                strUrl.Append(param.FaceSettingData.Url + "company/events?order_by=capture_at&sort_by=desc&event_type=in&device_id=");
                strUrl.Append(param.FaceSettingData.DeviceId);
                strUrl.Append("&from_date=");
                // The start time is now minus TimeSpace seconds, truncated to whole seconds by the
                // format-and-parse round trip and then converted with HttpClient.UNIXPrecision;
                // TimeSpace 30 at 10:00:45.678 gives 10:00:15.
                strUrl.Append(HttpClient.DateTimeToUNIX(
                    DateTime.Parse(DateTime.Now.AddSeconds(-param.FaceSettingData.TimeSpace).ToString("yyyy-MM-dd HH:mm:ss"))
                    , HttpClient.UNIXPrecision).ToString());

                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("authorization", "Bearer " + param.FaceSettingData.RsSignData.auth_token);

                string response = HttpClient.SendData(ModelType.ReadSense, strUrl.ToString(), string.Empty, header);
                List<EventData> evenDatas = HttpClient.DeserializeObject<List<EventData>>(response);
                if (evenDatas != null && evenDatas.Count > 0)
                {
                    for (int i = 0; i < evenDatas.Count; i++)  //ReadSense(認易) json
                    {
                        // Has no face score check: only a person id and an original face url are
                        // required. The i-- rechecks the element that moved into the removed slot.
                        if (string.IsNullOrEmpty(evenDatas[i].person_id) || evenDatas[i].original_face == null || string.IsNullOrEmpty(evenDatas[i].original_face.url))
                        {
                            evenDatas.Remove(evenDatas[i]);
                            i--;
                        }
                    }

                    if (evenDatas.Count > 1)
                    {
                        // Events arrive newest first, so removing later matches keeps each
                        // person's newest event; ids A, B, A become A, B.
                        for (int i = 0; i < evenDatas.Count; i++)
                        {
                            string personid = evenDatas[i].person_id;
                            for (int j = i + 1; j < evenDatas.Count; j++)
                            {
                                if (evenDatas[j].person_id == personid)
                                {
                                    evenDatas.Remove(evenDatas[j]);
                                    j--;
                                }
                            }
                        }
                    }
                    // ReadSense(認易) json 到此為止

                    List<FaceData> faceData = new List<FaceData>();

                    // At most six people are returned, so the seventh and later events left after
                    // deduplication are ignored.
                    for (int i = 0; i < 6 && i < evenDatas.Count; i++)     //選取前6個
                    {
                        FaceData f = new FaceData();
                        f.FaceID = evenDatas[i].person_id;
                        f.PicUrl = evenDatas[i].original_face.url;
                        // Age is read from the event itself rather than from a nested face record.
                        f.Age = evenDatas[i].age;

                        try
                        {
                            // A failed download is swallowed so one bad picture does not drop the
                            // person; Pic then keeps its default value.
                            f.Pic = HttpClient.DownloadPic(f.PicUrl);     //f.PicUrl->獲得照片的網絡地址(url)
                        }
                        catch
                        {

                        }

                        faceData.Add(f);
                    }

                    result.Data = faceData;
                }

                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("未经授权"))
                {
                    result.Msg = "平台授权码错误";
                    // Clearing RsSignData forces a new sign-in on the next call.
                    param.FaceSettingData.RsSignData = null;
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
