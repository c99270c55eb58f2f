/*
 * Fetches one shop's visitor statistics for the current day from the ReadSense platform and
 * combines them into a single FaceTotalData. It signs in only when no sign-in data is cached on
 * the settings. It then sends three requests (hours, ages, genders) with the same shop and date
 * query and the same bearer header, and sums the hourly buckets into a total. The result starts as
 * Fail and becomes Success only after all three requests have returned. Any exception leaves it
 * Fail with a message, and an authorization error drops the cached sign-in.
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
    ///  繼承讀森函式， 獲取門店當天客流統計(總人數、時段、年齡段、性別)函式類
    /// </summary>
    class Rs_Sta_TotalDataFunc : Rs_Sta_FuncBase<FaceTotalData>
    {
        internal override FuncResult<FaceTotalData> Func(VipAndSetData param)
        {
            FuncResult<FaceTotalData> result = new FuncResult<FaceTotalData>();
            // Fail is the default outcome, so the early return and the catch block both leave it
            // unchanged.
            result.Status = FuncResultStatus.Fail;

            try
            {
                // Sign-in data is cached on the settings and reused across calls; the catch below
                // clears it after an authorization error.
                if (param.FaceSettingData.RsSignData == null)
                {
                    FuncResult<bool> signResult = SignIn(param);
                    // A failed sign-in returns at once and passes the sign-in message through.
                    if (!signResult.Data)
                    {
                        result.Msg = signResult.Msg;
                        return result;
                    }
                }

                // 當天 00:00:00 至 23:59:59 的門店統計
                StringBuilder query = new StringBuilder();
                query.Append("?shop_id=");
                query.Append(param.FaceSettingData.ShopId);
                query.Append("&from_date=");
                query.Append(HttpClient.DateTimeToUNIX(DateTime.Today, HttpClient.UNIXPrecision).ToString());
                query.Append("&to_date=");
                // Tomorrow's midnight minus one second is 23:59:59 of today, so the range covers
                // exactly the current local day.
                query.Append(HttpClient.DateTimeToUNIX(DateTime.Today.AddDays(1).AddSeconds(-1), HttpClient.UNIXPrecision).ToString());

                Dictionary<string, string> header = new Dictionary<string, string>();
                header.Add("authorization", "Bearer " + param.FaceSettingData.RsSignData.auth_token);

                string url = param.FaceSettingData.Url + "company/statistics/";
                // The three requests run one after another; an exception in any of them skips the
                // rest and goes straight to the catch.
                HoursData hoursData = HttpClient.DeserializeObject<HoursData>(
                    HttpClient.SendData(ModelType.ReadSense, url + "hours" + query, string.Empty, header, false));
                List<AgeData> ageDatas = HttpClient.DeserializeObject<List<AgeData>>(
                    HttpClient.SendData(ModelType.ReadSense, url + "ages" + query, string.Empty, header, false));
                SexData sexData = HttpClient.DeserializeObject<SexData>(
                    HttpClient.SendData(ModelType.ReadSense, url + "genders" + query, string.Empty, header, false));

                FaceTotalData totalData = new FaceTotalData();
                totalData.FaceHoursData = hoursData;
                totalData.FaceAgeDataList = ageDatas == null ? null : new List<FaceAgeData>(ageDatas);
                totalData.FaceSexData = sexData;
                // 總人數 = 各時段人數之和
                if (hoursData != null)
                {
                    // Twelve two-hour buckets are summed: for example, 3 in zero, 5 in ten and 0
                    // elsewhere give 8. With no hours data the total is left unset.
                    totalData.PeopleTotal = hoursData.zero + hoursData.two + hoursData.four + hoursData.six + hoursData.eight + hoursData.ten
                        + hoursData.twelve + hoursData.fourteen + hoursData.sixteen + hoursData.eighteen + hoursData.twenty + hoursData.twenty_two;
                }

                result.Data = totalData;
                result.Status = FuncResultStatus.Success;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("未经授权"))
                {
                    result.Msg = "平台授权码错误";
                    // Clearing the cached sign-in makes the next call run SignIn again.
                    param.FaceSettingData.RsSignData = null;
                }
                else if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("404"))
                {
                    // A 404 from the statistics endpoints is reported as a probably wrong shop
                    // number.
                    result.Msg = "获取统计数据失败\r\n请检查门店编号是否正确";
                }
                else
                {
                    result.Msg = "获取统计数据失败";
                }

                LogWriter.WriteErrLog("从平台获取统计数据出错", ex);
            }

            return result;
        }
    }
}
