/*
 * Keeps local member tables in step with a remote member service and forwards consumption, points
 * and refund orders to it. Every remote call goes through GetUrl to choose the test or production
 * base address and then through AuthenticationAES, which wraps the payload, AES-encrypts it and
 * posts it. VipInfoDownload and VipLevelDownload page or fetch remote data and write it into
 * t_rm_vip_info and t_rm_vip_type. The incremental card download reads its starting point from the
 * UptDt4vipinfo row in t_sys_system and writes that row again after each processed card. The
 * helpers at the end convert remote stamps, amounts and codes into the local column formats.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EVMETOR.Common.Common;
using JalviNo.CalteNo.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace EVMETOR.Common.Common
{
    /// <summary>
    /// All members are static and the class holds no fields, so each call carries its own merchant
    /// id, key and offset, and nothing is shared between calls except the database and
    /// configuration.
    /// </summary>
    public class CloudMemberService
    {
        /// <summary>
        /// Returns the raw response body of the POST, or an empty string if building, encrypting or
        /// sending fails. Callers pass that string straight to JsonConvert.DeserializeObject.
        /// </summary>
        public static string AuthenticationAES(object obj, string url, long merchantId, string privateSecretKey, string privateSecretOffset, bool isAdm = false)
        {
            try
            {
                // Two layers: PrivateInfoDTO holds the fixed routing fields plus the caller's
                // payload and is encrypted whole; AesInfoDTO carries only the merchant id in clear
                // text and the ciphertext.
                AesInfoDTO aesDTO = new AesInfoDTO();
                PrivateInfoDTO paramDTO = new PrivateInfoDTO();

                // The branch fields are always sent as fixed values, whatever the caller's data.
                paramDTO.branchNo = "0000";
                paramDTO.dataPermissionFlag = 1;
                paramDTO.dataBranchNoArr = "0000";
                paramDTO.appSoftwareNo = "YOUR_APP_SOFTWARE_NO";

                // obj can be a JObject (the download queries) or a typed DTO (the order calls);
                // either is serialized as nested JSON under paramData.
                paramDTO.paramData = obj;

                // privateSecretKey and privateSecretOffset become the AES key and IV as raw UTF-8
                // bytes, so their lengths decide whether EncodeAES succeeds.
                string str = EncodeAES(JsonConvert.SerializeObject(paramDTO), privateSecretKey, privateSecretOffset);

                aesDTO.merchantId = merchantId;
                aesDTO.data = str;

                string paramJson = JsonConvert.SerializeObject(aesDTO);
                
                // Any exception here, including a bad key length thrown by EncodeAES, is caught
                // below, so callers never see it and get an empty string instead.
                var result = HttpHelper.PostJson(url, paramJson);
                return result;
            }
            catch (Exception ex)
            {
                
                LogDal.SaveLog("云会员服务执行出错:", LogType.Error, "", "U", "", ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// AES in CBC mode with PKCS7 padding, returned as Base64. The same key and IV always give
        /// the same ciphertext for the same text.
        /// </summary>
        private static string EncodeAES(string text, string key, string iv)
        {

            var aes = new RijndaelManaged();
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            // Setting KeySize first does not fix the size: assigning Key afterwards takes the
            // key's actual byte length. A 16-byte UTF-8 key gives AES-128, 24 or 32 bytes give
            // larger keys, and any other length throws.
            aes.KeySize = 128; 
            aes.BlockSize = 128;
            var k = System.Text.Encoding.UTF8.GetBytes(key);
            aes.Key = k;
            // BlockSize is 128 bits, so the IV must come to exactly 16 UTF-8 bytes or the
            // assignment throws. A 16-character ASCII string meets this.
            aes.IV = System.Text.Encoding.UTF8.GetBytes(iv);
            System.Security.Cryptography.ICryptoTransform AESEncrypt = aes.CreateEncryptor();
            byte[] _WordsByteToMatch = System.Text.Encoding.UTF8.GetBytes(text);

            // PKCS7 pads to a whole block: 20 bytes of JSON become 32 bytes of ciphertext, which
            // Base64 turns into 44 characters.
            byte[] _MatchedWordsByte = AESEncrypt.TransformFinalBlock(_WordsByteToMatch, 0, _WordsByteToMatch.Length);

            //得到经过AES加密后的byte数组

            return Convert.ToBase64String(_MatchedWordsByte);

        }

        /// <summary>
        /// Builds the full endpoint by appending the operation path to a configured base address.
        /// The configuration key and its fallback depend on IsTest.
        /// </summary>
        public static string GetUrl(string operation)
        {
            string url = string.Empty;
            // Checked on every call, so switching the system value takes effect at the next
            // request without a restart.
            if (IsTest())
            {
                url = Gfunc.GetConfigValue("CloudMemberTestUrl", "https://test-member.cloud-vip.example") + operation;
            }
            else
            {
                url = Gfunc.GetConfigValue("CloudMemberUrl", "https://vipcloud.cloud-vip.example") + operation;
            }
            return url;
        }
        private static bool IsTest()
        {
            // Only the exact lowercase string "true" selects the test address; "True", "1" or a
            // missing value (default "false") all select production.
            return "true".Equals(DBCommon.GetSystemValue_Service("cloud_member_test", "false"));
        }
        /// <summary>
        /// Reads the incremental watermark that VipInfoDownload writes after each card. Returns an
        /// empty string when the row does not exist yet, and that is passed as startTime as is.
        /// </summary>
        public static string GetStartTime()
        {
            // Only the first row is read; the nolock hint lets this read proceed while another
            // writer holds locks on t_sys_system.
            DataTable dt = DBCommon.dbService.GetData("SELECT sys_var_value FROM  dbo.t_sys_system with(nolock) WHERE sys_var_id = 'UptDt4vipinfo'");

            if (dt.Rows.Count > 0)
            {
                string startTime = dt.Rows[0]["sys_var_value"].ToString();
                return startTime;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Gives milliseconds since 1970-01-01, with that epoch converted to local time, as a
        /// decimal string. StampToDateTime turns such a string back into a DateTime.
        /// </summary>
        public static string GetTimeStamp(DateTime? dateTime = null)
        {
            DateTime dt = DateTime.Now;
            if (dateTime != null && dateTime.HasValue)
                dt = dateTime.Value;
            // Subtracting the converted epoch from a local time keeps both values in local time
            // before they are compared.
            var start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
            // Ticks are 100 ns, so dividing by 10000 gives milliseconds: a time 1.5 s after start
            // is 15,000,000 ticks and returns "1500". Integer division drops any part below one
            // millisecond.
            return ((dt.Ticks - start.Ticks) / 10000).ToString();
        }
        #region 会员卡号、账户信息
        /// <summary>
        /// Asks the remote side how many card records changed since startTime. dataInfo holds the
        /// count that VipInfoDownload turns into a page count.
        /// </summary>
        public static CloudBaseResponse<int> GetVipDetailInfoCount(string merchantId, string MerchantKey, string SecretOffset, string startTime)
        {
            try
            {
                // Only merchantId and startTime are sent. merchantId must parse as a long, or
                // Convert.ToInt64 throws and the method returns null.
                var aesDTO = new GoodsCreateCountDTO<string, string>(merchantId, startTime);
                JObject paramJsonJObject = JObject.FromObject(aesDTO);
                string url = GetUrl(CloudConfig.VIP_LOCAL_BATCH_CREATE_COUNT);
                // An empty body from AuthenticationAES deserializes to null, so reading
                // res.returnCode throws and the catch block returns null. This is how transport
                // failures reach the caller.
                var result = AuthenticationAES(paramJsonJObject, url, Convert.ToInt64(aesDTO.merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<int>>(result, settings);
                // Codes 1000 and 1002 count as success and are not logged. Any other code is
                // logged, but the response is still returned, so the caller must check returnCode
                // or dataInfo itself.
                if (res.returnCode != 1000 && res.returnCode != 1002)
                {
                    LogDal.SaveLog("云会员-查询待同步会员卡信息记录数:", LogType.Error, "GetVipDetailInfoCount", "U", "", res.message);
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-查询待同步会员卡信息记录数:", LogType.Error, "GetVipDetailInfoCount", "U", "", ex.Message);
                // Null means the call or the parsing failed. A non-null result may still carry an
                // error code.
                return null;
            }
        }
        /// <summary>
        /// 查询待下载的会员账户信息记录数
        /// </summary>
        public static CloudBaseResponse<int> GetVipAccountInfoCount(string merchantId, string MerchantKey, string SecretOffset, string startTime)
        {
            // Same flow as GetVipDetailInfoCount but for the account endpoint. VipInfoDownload
            // treats a null result here as zero accounts, not as a failure.
            try
            {
                var aesDTO = new GoodsCreateCountDTO<string, string>(merchantId, startTime);
                JObject paramJsonJObject = JObject.FromObject(aesDTO);
                string url = GetUrl(CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE_COUNT);
                var result = AuthenticationAES(paramJsonJObject, url, Convert.ToInt64(aesDTO.merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<int>>(result, settings);
                if (res.returnCode != 1000 && res.returnCode != 1002)
                {
                    LogDal.SaveLog("云会员-查询待同步会员卡账户信息记录数:", LogType.Error, "GetVipAccountInfoCount", "U", "", res.message);
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-查询待同步会员卡账户信息记录数:", LogType.Error, "GetVipAccountInfoCount", "U", "", ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 批量查询会员卡信息
        /// </summary>
        public static CloudBaseResponse<List<VipDetailDTO>> GetVipDetailInfo(string merchantId, string MerchantKey, string SecretOffset, string startTime, int pageIndex)
        {
            try
            {
                // The page size is fixed at 1000 and the offset is pageIndex * 1000: page 0 starts
                // at 0, page 2 at 2000. The page size here must match the divisor VipInfoDownload
                // uses to count pages.
                var aesDTO = new IncreDataCreateQueryDTO<string, int, string, int>(merchantId, 1000, startTime, pageIndex * 1000);
                JObject paramJsonJObject = JObject.FromObject(aesDTO);
                string url = GetUrl(CloudConfig.VIP_LOCAL_BATCH_CREATE);
                var result = AuthenticationAES(paramJsonJObject, url, Convert.ToInt64(aesDTO.merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<List<VipDetailDTO>>>(result, settings);
                if (res.returnCode != 1000 && res.returnCode != 1002)
                {
                    LogDal.SaveLog("云会员-增量同步会员卡信息失败:", LogType.Error, "GetVipDetailInfo", "U", "", res.message);
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-增量同步会员卡信息异常:", LogType.Error, "GetVipDetailInfo", "U", "", ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Pages through member accounts the same way as GetVipDetailInfo. VipInfoDownload uses
        /// their appAccount as each card's openid.
        /// </summary>
        public static CloudBaseResponse<List<VipAccountDTO>> GetVipAccountInfo(string merchantId, string MerchantKey, string SecretOffset, string startTime, int pageIndex)
        {
            try
            {
                // Same paging rule: 1000 per page, offset pageIndex * 1000.
                var aesDTO = new IncreDataCreateQueryDTO<string, int, string, int>(merchantId, 1000, startTime, pageIndex * 1000);
                JObject paramJsonJObject = JObject.FromObject(aesDTO);
                string url = GetUrl(CloudConfig.ACCOUNT_LOCAL_BATCH_CREATE);
                var result = AuthenticationAES(paramJsonJObject, url, Convert.ToInt64(aesDTO.merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<List<VipAccountDTO>>>(result, settings);
                if (res.returnCode != 1000 && res.returnCode != 1002)
                {
                    LogDal.SaveLog("云会员-增量同步会员卡账号信息失败:", LogType.Error, "GetVipAccountInfo", "U", "", res.message);
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-增量同步会员卡账号信息失败:", LogType.Error, "GetVipAccountInfo", "U", "", ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 获取时间
        /// </summary>
        public static object GetStampToDateTime(string stamp)
        {
            // Used for SQL parameter values: a null or empty stamp gives DBNull.Value, so the
            // column is written as NULL instead of failing in StampToDateTime.
            object time = null;
            if (!string.IsNullOrEmpty(stamp))
            {
                time = StampToDateTime(stamp);
            }
            else
            {
                // The return type is object so it can hold either a DateTime or DBNull.
                time = DBNull.Value;
            }
            return time;
        }
        /// <summary>
        /// Reverses GetTimeStamp: a millisecond stamp string becomes a local DateTime.
        /// </summary>
        public static DateTime StampToDateTime(string timeStamp)
        {
            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending four zeros multiplies milliseconds by 10000 to get ticks: "1500" becomes
            // 15,000,000 ticks, which is 1.5 s after the epoch. A non-numeric stamp throws
            // FormatException. A stamp longer than 14 digits can exceed the range of long and
            // throw.
            long lTime = long.Parse(timeStamp + "0000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dateTimeStart.Add(toNow);
        }
        /// <summary>
        /// 会员资料下载
        /// </summary>
        public static bool VipInfoDownload(string merchantId, string MerchantKey, string SecretOffset)
        {
            // The watermark is read once, so every page request in this run uses the same
            // startTime, even though the loop below rewrites the watermark row as it goes.
            string startTime = GetStartTime();

            // Both counts are fetched before any download. Only the card count is required; if the
            // account count fails, cards are still downloaded but get no openid.
            CloudBaseResponse<int> resCountDetail = GetVipDetailInfoCount(merchantId, MerchantKey, SecretOffset, startTime);
            CloudBaseResponse<int> resCountAccount = GetVipAccountInfoCount(merchantId, MerchantKey, SecretOffset, startTime);

            // Returns false only when the card count itself cannot be obtained. Every later
            // failure stops the loops but still ends in true.
            if (resCountDetail == null)
                return false;

            int dataCountAccount = resCountAccount == null ? 0 : resCountAccount.dataInfo;
            // Integer division plus one always requests at least one page: 0 records give 1 page,
            // 2500 give 3 (pages 0 to 2), 3000 give 4, and the last of those may come back empty.
            int pageNumAccount = dataCountAccount / 1000 + 1;
            List<VipAccountDTO> listAccount = new List<VipAccountDTO>();
            // All account pages are collected into memory first, so the card loop can look up
            // every card's account without further requests.
            for (int i = 0; i < pageNumAccount; i++)
            {
                CloudBaseResponse<List<VipAccountDTO>> resAccount = GetVipAccountInfo(merchantId, MerchantKey, SecretOffset, startTime, i);

                // A failed or empty page ends the account loop. Accounts from earlier pages are
                // kept and the card download still runs.
                if (resAccount == null)
                    break;
                if (resAccount.dataInfo == null)
                    break;

                listAccount.AddRange(resAccount.dataInfo);
            }
            // Unlike the account count, a non-success response is not rejected here. dataInfo is
            // used as returned, and 0 still gives one page.
            int dataCountDetail = resCountDetail.dataInfo;
            int pageNumDetail = dataCountDetail / 1000 + 1;
            // Each page is downloaded and written before the next one is requested, so the cards
            // written so far stay in the database if a later page fails.
            for (int i = 0; i < pageNumDetail; i++)
            {
                CloudBaseResponse<List<VipDetailDTO>> res = GetVipDetailInfo(merchantId, MerchantKey, SecretOffset, startTime, i);
                if (res == null)
                    break;

                // A null dataInfo ends the download. An empty list just skips the foreach, and the
                // next page is still requested.
                List<VipDetailDTO> data = res.dataInfo;
                if (res.dataInfo == null)
                    break;

                try
                {
                    // Computed once per page, so every card in a page gets the same sav_start_date
                    // and an end date two years later.
                    DateTime dtStart = DateTime.Now;
                    DateTime dtEnd = dtStart.AddYears(2);
                    //处理明细数据
                    foreach (var dto in data)
                    {
                        // openid and sql are reset for each card. openid itself is not used in the
                        // statement; the value sent is openid1.
                        string openid = string.Empty;
                        string sql = string.Empty;
                        // Accounts are searched linearly, twice per card. When several accounts
                        // share a card number the first one wins, and a card with no account gets
                        // an empty openid; the UPDATE below then keeps the stored one.
                        string openid1 = listAccount.Exists(t => t.memberCardNo == dto.cardNo) == false ? "" : listAccount.Find(t => t.memberCardNo == dto.cardNo).appAccount;
                        // A remote deleted flag of 2 removes the local card row. Every other value
                        // inserts or updates it. The same parameter list is sent in both cases,
                        // and the DELETE only uses @card_id.
                        if (dto.deleted == 2)
                        {
                            //删除
                            sql = "DELETE FROM t_rm_vip_info WHERE card_id = @card_id";
                        }
                        else
                        {
                            // An upsert keyed on card_id. An existing row keeps vip_name, vip_tel,
                            // vip_tax, homeplace, reg_place, marriage, company, duty and degree,
                            // because the UPDATE branch leaves those columns out. Only a first
                            // insert sets them.
                            sql = @"IF NOT EXISTS(SELECT 1 FROM t_rm_vip_info WHERE card_id = @card_id) 
                                        INSERT INTO t_rm_vip_info(card_id,card_no,card_type,vip_name,vip_sex,vip_tel,mobile,vip_email,social_id,bth_flag,birthday,vip_add,vip_tax,vip_start_date,vip_end_date,sav_start_date,sav_end_date,use_num,save_amt,residual_amt,consum_amt,consum_count,card_status,branch_no,oper_date,father_card,marriage,homeplace,reg_place,live_place,company,duty,degree,favor,memo,oper_id,modify_date,openid,other3,sale_id,pass)
                                        VALUES(@card_id,@card_no,@card_type,@vip_name,@vip_sex,@vip_tel,@mobile,@vip_email,@social_id,@bth_flag,@birthday,@vip_add,@vip_tax,@vip_start_date,@vip_end_date,@sav_start_date,@sav_end_date,@use_num,@save_amt,@residual_amt,@consum_amt,@consum_count,@card_status,@branch_no,@oper_date,@father_card,@marriage,@homeplace,@reg_place,@live_place,@company,@duty,@degree,@favor,@memo,@oper_id,@modify_date,@openid,@other3,@sale_id,@pass)
                                    ELSE
                                        UPDATE t_rm_vip_info SET card_no=@card_no,card_type=@card_type,vip_sex=@vip_sex,vip_add=@vip_add,vip_tel=@vip_tel,vip_email=@vip_email,card_status=@card_status,oper_id=@oper_id,oper_date=@oper_date,vip_start_date=@vip_start_date,vip_end_date=@vip_end_date,use_num=@use_num,birthday=@birthday,social_id=@social_id,residual_amt=@residual_amt,consum_amt=@consum_amt,consum_count=@consum_count,mobile=@mobile,favor=@favor,memo=@memo,other3=@other3,modify_date=@modify_date,bth_flag=@bth_flag,save_amt=@save_amt,father_card=@father_card,sav_start_date=@sav_start_date,sav_end_date=@sav_end_date,branch_no=@branch_no,openid=ISNULL(NULLIF(@openid,''),openid),sale_id=@sale_id,pass=@pass,live_place=@live_place  
                                        WHERE card_id=@card_id
                                    ";
                        }

                        // card_id and card_no both receive the remote cardNo. Stamp fields go
                        // through GetStampToDateTime, so an empty stamp is stored as NULL, and
                        // amounts go through Amount2Decimal, which divides by 100.
                        DBCommon.dbService.ExecuteSql(sql
                        , new SqlParameter("@card_id", dto.cardNo) { SqlDbType = SqlDbType.VarChar, Size = 20 }
                        , new SqlParameter("@card_no", dto.cardNo) { SqlDbType = SqlDbType.VarChar, Size = 20 }
                        , new SqlParameter("@card_type", dto.levelNo) { SqlDbType = SqlDbType.Char, Size = 8 }
                        , new SqlParameter("@vip_name", dto.memberName) { SqlDbType = SqlDbType.VarChar, Size = 40 }
                        , new SqlParameter("@vip_sex", dto.memberSex) { SqlDbType = SqlDbType.Char, Size = 2 }
                        , new SqlParameter("@vip_tel", dto.memberMobile) { SqlDbType = SqlDbType.Char, Size = 16 }
                          , new SqlParameter("@mobile", dto.memberMobile) { SqlDbType = SqlDbType.VarChar, Size = 20 }

                        , new SqlParameter("@vip_email", dto.email) { SqlDbType = SqlDbType.VarChar, Size = 30 }
                        , new SqlParameter("@social_id", dto.certNo) { SqlDbType = SqlDbType.VarChar, Size = 18 }
                        , new SqlParameter("@bth_flag", dto.bth_flag) { SqlDbType = SqlDbType.VarChar, Size = 10 }
                        , new SqlParameter("@birthday", GetStampToDateTime(dto.memberBirthday)) { SqlDbType = SqlDbType.DateTime }

                        , new SqlParameter("@vip_add", "") { SqlDbType = SqlDbType.VarChar, Size = 40 }
                        , new SqlParameter("@vip_tax", Amount2Decimal(dto.memberFee)) { SqlDbType = SqlDbType.Decimal }

                        , new SqlParameter("@vip_start_date", GetStampToDateTime(dto.startDate)) { SqlDbType = SqlDbType.DateTime }
                        , new SqlParameter("@vip_end_date", GetStampToDateTime(dto.endDate)) { SqlDbType = SqlDbType.DateTime }
                        , new SqlParameter("@sav_start_date", dtStart) { SqlDbType = SqlDbType.DateTime }
                        , new SqlParameter("@sav_end_date", dtEnd) { SqlDbType = SqlDbType.DateTime }
                        , new SqlParameter("@use_num", dto.limitQuantity) { SqlDbType = SqlDbType.Int }
                        , new SqlParameter("@save_amt", SqlDbType.BigInt) { SqlDbType = SqlDbType.Decimal }
                        , new SqlParameter("@residual_amt", "") { SqlDbType = SqlDbType.VarChar, Size = 40 }
                        , new SqlParameter("@consum_amt", SqlDbType.BigInt) { SqlDbType = SqlDbType.Decimal }
                        , new SqlParameter("@consum_count", SqlDbType.BigInt) { SqlDbType = SqlDbType.Decimal }
                        , new SqlParameter("@card_status", VipStatus2Map(dto.status.ToString(), false)) { SqlDbType = SqlDbType.Char, Size = 1 }
                        , new SqlParameter("@branch_no", dto.branchNo) { SqlDbType = SqlDbType.VarChar, Size = 8 }
                        , new SqlParameter("@oper_date", GetStampToDateTime(dto.operateDate)) { SqlDbType = SqlDbType.DateTime }
                        , new SqlParameter("@father_card", dto.parentCardId) { SqlDbType = SqlDbType.VarChar, Size = 20 }

                         , new SqlParameter("@marriage", dto.marriage) { SqlDbType = SqlDbType.VarChar, Size = 20 }
                         , new SqlParameter("@homeplace", dto.birthPlace) { SqlDbType = SqlDbType.VarChar, Size = 20 }
                        , new SqlParameter("@reg_place", dto.registerPlace) { SqlDbType = SqlDbType.VarChar, Size = 20 }
                          , new SqlParameter("@live_place", dto.livePlace) { SqlDbType = SqlDbType.NVarChar, Size = 50 }

                         , new SqlParameter("@company", dto.company) { SqlDbType = SqlDbType.VarChar, Size = 40 }
                         , new SqlParameter("@duty", dto.duty) { SqlDbType = SqlDbType.VarChar, Size = 20 }
                         , new SqlParameter("@degree", dto.degree) { SqlDbType = SqlDbType.VarChar, Size = 20 }
                         , new SqlParameter("@favor", dto.hobby) { SqlDbType = SqlDbType.VarChar, Size = 50 }
                         , new SqlParameter("@memo", dto.remark) { SqlDbType = SqlDbType.VarChar, Size = 255 }

                          , new SqlParameter("@oper_id", dto.updatedBy ?? "1001") { SqlDbType = SqlDbType.VarChar, Size = 6 }
                         , new SqlParameter("@modify_date", GetStampToDateTime(dto.updatedTime)) { SqlDbType = SqlDbType.DateTime }
                         , new SqlParameter("@openid", openid1) { SqlDbType = SqlDbType.VarChar, Size = 60 }
                         , new SqlParameter("@other3", dto.salt) { SqlDbType = SqlDbType.VarChar, Size = 20 }

                         , new SqlParameter("@sale_id", dto.operateId) { SqlDbType = SqlDbType.VarChar, Size = 6 }
                         , new SqlParameter("@pass", dto.password) { SqlDbType = SqlDbType.VarChar, Size = 50 }

                        );

                        // Advances the watermark after every card, not once per page. If a card
                        // fails, the watermark holds the updatedTime of the last card written. The
                        // next run then starts from that value.
                        string sqlUpdate = @"IF NOT EXISTS(SELECT 1 FROM t_sys_system WHERE sys_var_id = 'UptDt4vipinfo')
                                      	INSERT INTO t_sys_system(sys_var_id,sys_var_name,sys_var_value,is_changed,sys_var_desc) VALUES('UptDt4vipinfo','会员资料增量同步时间',@sys_var_value,'否',@sys_var_desc)
                                      ELSE
                                      	UPDATE t_sys_system SET sys_var_value = @sys_var_value, sys_var_desc = @sys_var_desc WHERE sys_var_id = 'UptDt4vipinfo'";

                        // sys_var_value stores the raw millisecond stamp read back by
                        // GetStartTime. sys_var_desc stores the same moment as date text, or NULL
                        // when the stamp is empty.
                        DBCommon.dbService.ExecuteSql(sqlUpdate

                             , new SqlParameter("@sys_var_value", dto.updatedTime) { SqlDbType = SqlDbType.VarChar, Size = 200 }
                             , new SqlParameter("@sys_var_desc", GetStampToDateTime(dto.updatedTime)) { SqlDbType = SqlDbType.VarChar, Size = 100 }
                      );

                    }
                }
                catch (Exception ex)
                {
                    // One failing card ends the whole card download, and the later cards on this
                    // page and all later pages are not attempted in this run. The method still
                    // returns true.
                    LogDal.SaveLog("云会员会员资料下载异常:", LogType.Error, "VipInfoDownload", "U", "", ex.Message);
                    break;
                }
            }
            // True means the card count call succeeded. It does not mean every page or card was
            // written.
            return true;
        }
        #endregion

        #region 会员类别信息
        /// <summary>
        /// Fetches every member level in one request with fixed query values. There is no paging,
        /// so everything the service returns in this single call is what VipLevelDownload writes.
        /// </summary>
        public static CloudBaseResponse<List<VipMemberLevel>> GetVipLevelInfo(string merchantId, string MerchantKey, string SecretOffset)
        {
            try
            {
                // merchantId is the fifth constructor argument; the other four are always these
                // same values.
                var aesDTO = new VipLevelQueryDTO<string, int, int, int, string>("0000", 1, 10000, 0, merchantId);
                JObject paramJsonJObject = JObject.FromObject(aesDTO);
                string url = GetUrl(CloudConfig.VIP_LEVEL_ALL_QUERY);
                var result = AuthenticationAES(paramJsonJObject, url, Convert.ToInt64(aesDTO.merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<List<VipMemberLevel>>>(result, settings);
                if (res.returnCode != 1000 && res.returnCode != 1002)
                {
                    LogDal.SaveLog("云会员-增量同步会员卡等级失败:", LogType.Error, "GetVipLevelInfo", "U", "", res.message);
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-增量同步会员卡等级异常:", LogType.Error, "GetVipLevelInfo", "U", "", ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Replaces the local level table with the remote list. False means the fetch failed, the
        /// list was null, or the database work threw.
        /// </summary>
        public static bool VipLevelDownload(string merchantId, string MerchantKey, string SecretOffset)
        {
            try
            {
                // A non-success response with a non-null dataInfo list is still written; only a
                // null response or a null list stops here.
                var res = GetVipLevelInfo(merchantId, MerchantKey, SecretOffset);
                if (res == null)
                    return false;

                List<VipMemberLevel> data = res.dataInfo;
                if (res.dataInfo == null)
                    return false;

                try
                {
                    // The current rows are read before the truncate. This snapshot is the only
                    // source for the four update_* columns carried over below.
                    string sql = "select * from t_rm_vip_type";
                    var dtType = DBCommon.dbService.GetData(sql);
                    // The table is emptied before any level is written, in one transaction with
                    // the inserts. An exception part-way rolls it back, so the old levels stay,
                    // and returns false.
                    string sqlTruncate = "truncate table t_rm_vip_type";
                    using (SqlConnection conn = new SqlConnection(DBCommon.ConnectionString))
                    {
                    conn.Open();
                    SqlTransaction tran = conn.BeginTransaction();
                    ExecuteSql(tran, sqlTruncate);
                    foreach (var dto in data)
                    {
                        // After the truncate this check only matters inside the batch. If the
                        // remote list has the same levelNo twice, the first one wins and later
                        // ones are skipped.
                        string sqlSave = @"IF NOT EXISTS(SELECT 1 FROM t_rm_vip_type WHERE type_id=@type_id)
                                        BEGIN
                                           INSERT INTO t_rm_vip_type( type_id,type_name,sale_way,discount,oper_id ,oper_date,acc_flag,acc_amt ,sale_amt ,limit_times ,card_type ,ic_type ,saving_flag ,memo ,price_type,item_flag ,update_acc ,update_amt ,multiaccamt_flag,branch_clsno ,update_now_acc ,quota_type ,update_rec_amt ,type_ratamt_toplimit)
                                           VALUES  (@type_id,@type_name,@sale_way,@discount,@oper_id ,@oper_date,@acc_flag ,@acc_amt ,@sale_amt ,@limit_times ,@card_type ,@ic_type ,@saving_flag ,@memo ,@price_type,@item_flag ,@update_acc ,@update_amt 
                                           ,@multiaccamt_flag,@branch_clsno ,@update_now_acc ,@quota_type ,@update_rec_amt ,@type_ratamt_toplimit)
                                        end";
                        // Looks up the old row for this level in the in-memory snapshot. The id is
                        // trimmed and single quotes are doubled so the value fits the DataTable
                        // filter syntax. New levels match no row and get 0.
                        DataRow[] listCheck = dtType.Select(" type_id = '" + dto.levelNo.Trim().Replace("'", "''") + "' ");
                        // Mapping rules: acc_flag is "1" when scoredAbility is null or 1.
                        // saving_flag and item_flag are "0" when their source is null or 2.
                        // limit_times defaults to 99999. discount is the remote value divided by
                        // 100, e.g. 95 becomes 0.95. oper_date uses StampToDateTime, so an empty
                        // updatedTime throws and rolls back the whole batch.
                        ExecuteSql(tran, sqlSave
                     , new SqlParameter("@type_id", dto.levelNo) { SqlDbType = SqlDbType.VarChar, Size = 8 }
                     , new SqlParameter("@type_name", dto.levelName) { SqlDbType = SqlDbType.VarChar, Size = 30 }
                     , new SqlParameter("@sale_way", PreferentialWay(dto.preferentialWay)) { SqlDbType = SqlDbType.Char, Size = 1 }
                     , new SqlParameter("@discount", Amount2Decimal(dto.preferentialDiscount)) { SqlDbType = SqlDbType.Decimal }
                      , new SqlParameter("@oper_id", "1001") { SqlDbType = SqlDbType.VarChar, Size = 6 }
                      , new SqlParameter("@oper_date", StampToDateTime(dto.updatedTime)) { SqlDbType = SqlDbType.DateTime }
                     , new SqlParameter("@acc_flag", (dto.scoredAbility ?? 1) == 1 ? "1" : "0") { SqlDbType = SqlDbType.Char, Size = 1 }
                     , new SqlParameter("@acc_amt", SqlDbType.BigInt) { SqlDbType = SqlDbType.Decimal }
                     , new SqlParameter("@sale_amt", SqlDbType.BigInt) { SqlDbType = SqlDbType.Decimal }
                     , new SqlParameter("@limit_times", dto.limitQuantity ?? 99999) { SqlDbType = SqlDbType.Decimal }
                     , new SqlParameter("@card_type", "") { SqlDbType = SqlDbType.VarChar, Size = 40 }
                     , new SqlParameter("@ic_type", "") { SqlDbType = SqlDbType.VarChar, Size = 40 }
                     , new SqlParameter("@saving_flag", (dto.financeAbility ?? 2) == 2 ? "0" : "1") { SqlDbType = SqlDbType.Char, Size = 1 }
                     , new SqlParameter("@memo", dto.remark) { SqlDbType = SqlDbType.VarChar, Size = 60 }
                     , new SqlParameter("@price_type", PriceType(dto.preferentialItem)) { SqlDbType = SqlDbType.Int, Size = 4 }
                     , new SqlParameter("@item_flag", (dto.financeItemAbility ?? 2) == 2 ? "0" : "1") { SqlDbType = SqlDbType.Char, Size = 1 }
                     , new SqlParameter("@update_acc", listCheck.Length > 0 ? SIString.TryDec(listCheck[0]["update_acc"]) : 0) { SqlDbType = SqlDbType.Decimal }
                     , new SqlParameter("@update_amt", listCheck.Length > 0 ? SIString.TryDec(listCheck[0]["update_amt"]) : 0) { SqlDbType = SqlDbType.Decimal }
                     , new SqlParameter("@multiaccamt_flag", dto.scoredDeductionRuleList.Count > 0 ? "1" : "0") { SqlDbType = SqlDbType.VarChar, Size = 1 }
                     , new SqlParameter("@branch_clsno", "ALL") { SqlDbType = SqlDbType.VarChar, Size = 3 }
                     , new SqlParameter("@update_now_acc", listCheck.Length > 0 ? SIString.TryDec(listCheck[0]["update_now_acc"]) : 0) { SqlDbType = SqlDbType.Decimal }
                     , new SqlParameter("@quota_type", "LJ") { SqlDbType = SqlDbType.VarChar, Size = 4 }
                     , new SqlParameter("@update_rec_amt", listCheck.Length > 0 ? SIString.TryDec(listCheck[0]["update_rec_amt"]) : 0) { SqlDbType = SqlDbType.Decimal }
                     , new SqlParameter("@type_ratamt_toplimit", "") { SqlDbType = SqlDbType.VarChar, Size = 10 }

                     );
                    }
                    // Commit is the only point where the truncate and inserts become visible. Any
                    // exception before it leaves the transaction uncommitted, and disposing the
                    // connection rolls it back.
                    tran.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // The inner catch handles database errors and the outer one handles anything
                    // else. Both log and return false, with different log texts.
                    LogDal.SaveLog("云会员同步会员类别信息异常:", LogType.Error, "VipLevelDownload", "U", "", ex.Message);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-同步会员类别信息异常:", LogType.Error, "VipLevelDownload", "U", "", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// DBCommon.dbService.ExecuteSql inside the caller's transaction: a null value is sent as NULL.
        /// </summary>
        private static int ExecuteSql(SqlTransaction tran, string sql, params SqlParameter[] parameters)
        {
            // The command is bound to the transaction's own connection and transaction. A
            // SqlCommand on that connection without the transaction would be rejected while the
            // transaction is open.
            using (SqlCommand cmd = new SqlCommand(sql, tran.Connection, tran))
            {
                // Add returns the parameter just added, so the chained assignment rewrites that
                // parameter's own Value and turns null into DBNull.Value. The caller's
                // SqlParameter objects are changed in place.
                foreach (SqlParameter parameter in parameters)
                    cmd.Parameters.Add(parameter).Value = parameter.Value ?? DBNull.Value;
                // Returns the affected row count. The level download ignores it and relies on
                // exceptions to detect failure.
                return cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region  订单
        /// <summary>
        /// 保存消费订单
        /// </summary>
        public static CloudBaseResponse<ConsumeOrderDTO> SaveConsumeOrder(ConsumeOrderParamDTO dto, string merchantId, string MerchantKey, string SecretOffset)
        {
            try
            {
                // The caller's DTO is changed in place: its merchantId is overwritten with the one
                // passed in before sending.
                dto.merchantId = merchantId;
                string url = GetUrl(CloudConfig.VIP_SAVE_CONSUME_ORDER);
                var result = AuthenticationAES(dto, url, Convert.ToInt64(merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<ConsumeOrderDTO>>(result, settings);
                // Codes 1000 and 1008 count as success. Any other code is logged with the code and
                // message and returns null, so order callers see null for both transport and
                // business failures.
                if (res.returnCode != 1000 && res.returnCode != 1008)
                {
                    LogDal.SaveLog("云会员-保存会员消费订单失败:", LogType.Error, "SaveConsumeOrder", "U", "", res.returnCode + res.message);
                    // Unlike the download queries, the order calls never return a response that
                    // carries an error code.
                    return null;
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-保存会员消费订单异常:", LogType.Error, "SaveConsumeOrder", "U", "", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 确认消费订单
        /// </summary>
        public static CloudBaseResponse<ConsumeOrderDTO> ConfirmConsumeOrder(ConsumeOrderConfirmBoDTO ScoredOrderConfirmBo, string merchantId, string MerchantKey, string SecretOffset)
        {
            try
            {
                // Overwrites the caller's merchantId as SaveConsumeOrder does.
                ScoredOrderConfirmBo.merchantId = merchantId;
                string url = GetUrl(CloudConfig.VIP_CONFIRM_CONSUME_ORDER);
                var result = AuthenticationAES(ScoredOrderConfirmBo, url, Convert.ToInt64(merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<ConsumeOrderDTO>>(result, settings);
                // Only 1000 is accepted here; 1008, which the save and points calls allow, counts
                // as a failure for confirmation.
                if (res.returnCode != 1000)
                {
                    LogDal.SaveLog("云会员-确认会员消费订单失败:", LogType.Error, "ConfirmConsumeOrder", "U", "", res.returnCode + res.message);
                    return null;
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-确认会员消费订单异常:", LogType.Error, "ConfirmConsumeOrder", "U", "", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 添加积分订单
        /// </summary>
        public static CloudBaseResponse<ConsumeOrderDTO> AddScoredOrder(ConsumeOrderParamDTO dto, string merchantId, string MerchantKey, string SecretOffset)
        {
            try
            {
                // Uses the same ConsumeOrderParamDTO and success codes (1000, 1008) as
                // SaveConsumeOrder. It differs only in the endpoint and log texts.
                dto.merchantId = merchantId;
                string url = GetUrl(CloudConfig.VIP_SCORE_ORDER_CREATE);
                var result = AuthenticationAES(dto, url, Convert.ToInt64(merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<ConsumeOrderDTO>>(result, settings);
                // Same acceptance rule as SaveConsumeOrder.
                if (res.returnCode != 1000 && res.returnCode != 1008)
                {
                    LogDal.SaveLog("云会员-添加积分订单失败:", LogType.Error, "AddScoredOrder", "U", "", res.returnCode + res.message);
                    return null;
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-添加积分订单异常:", LogType.Error, "AddScoredOrder", "U", "", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 会员消费订单退货
        /// </summary>
        public static CloudBaseResponse<ConsumeOrderDTO> RefundConsumeOrder(ConsumeRefundOrderParamDTO dto, string merchantId, string MerchantKey, string SecretOffset)
        {
            try
            {
                // The refund DTO's merchantId is overwritten before sending, like the other order
                // calls.
                dto.merchantId = merchantId;
                string url = GetUrl(CloudConfig.VIP_REFUND_CONSUME_ORDER);
                var result = AuthenticationAES(dto, url, Convert.ToInt64(merchantId), MerchantKey, SecretOffset);
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<ConsumeOrderDTO>>(result, settings);
                // Only 1000 counts as success for a refund.
                if (res.returnCode != 1000)
                {
                    LogDal.SaveLog("云会员-会员消费订单退款失败:", LogType.Error, "RefundConsumeOrder", "U", "", res.returnCode + res.message);
                    return null;
                }
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员-会员消费订单退款异常:", LogType.Error, "RefundConsumeOrder", "U", "", ex.Message);
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Changes the given array in place, putting DBNull.Value into null input values, and
        /// returns the same array.
        /// </summary>
        public static DbParameter[] CreateParameter(DbParameter[] cmdParms)
        {
            // The loop variable casts each element to SqlParameter, so an array holding another
            // DbParameter type throws InvalidCastException.
            foreach (SqlParameter parameter in cmdParms)
            {
                // Output and ReturnValue parameters are left alone, since they receive values and
                // are not sent.
                if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) && (parameter.Value == null))
                {
                    parameter.Value = DBNull.Value;
                }
            }
            return cmdParms;
        }
        /// <summary>
        /// Turns an amount in hundredths into a decimal: 1250 or "1250" gives 12.50, 95 gives 0.95.
        /// </summary>
        public static decimal Amount2Decimal(object obj)
        {
            decimal res = 0;
            // Null, DBNull, an empty string and anything TryParse rejects all give 0, so a bad
            // amount is stored as zero.
            if (obj == null || obj == DBNull.Value || obj.Equals(string.Empty))
                return 0;
            else if (Decimal.TryParse(obj.ToString(), out res))
                return res / 100;
            else
                return 0;
        }
        /// <summary>
        ///   会员状态转换
        /// </summary>
        public static string VipStatus2Map(string status, bool toOnline = true)
        {
            // Maps remote card status codes to local card_status codes. The mapping is not the
            // identity: 1→0, 2→2, 3→4, 4→5, 5→3.
            string cardStatus = "0";
            // The match is on the string form, so VipInfoDownload calls ToString on the status
            // first. "01" or " 1" would not match case "1".
            switch (status)
            {
                case "1":
                    // 正常
                    cardStatus = "0";
                    break;
                case "2":
                    // 挂失
                    cardStatus = "2";
                    break;
                case "3":
                    // 报废
                    cardStatus = "4";
                    break;
                case "4":
                    // 锁定
                    cardStatus = "5";
                    break;
                case "5":
                    // 关闭
                    cardStatus = "3";
                    break;
                // Any unknown or null status maps to "5", the same code as status "4".
                default:
                    cardStatus = "5";
                    break;
            }
            return cardStatus;
        }
        /// <summary>
        /// Converts the remote preferential way 1, 2 or 3 to local sale_way "0", "1" or "2".
        /// </summary>
        private static string PreferentialWay(int? preferentialWay)
        {
            // A null value gives "0", the same as way 1.
            if (preferentialWay == null)
                return "0";
            // The cast is safe because null was handled above.
            int num = (int)preferentialWay;
            string res = "0";
            switch (num)
            {
                case 1:
                    res = "0";
                    break;
                case 2:
                    res = "1";
                    break;
                case 3:
                    res = "2";
                    break;
                // Any other number falls through with the initial "0", so unknown ways are stored
                // like way 1.
                default:
                    break;
            }
            return res;
        }
        /// <summary>
        /// Maps the remote preferential item name to a local price_type number from "1" to "5".
        /// </summary>
        private static string PriceType(string preferentialItem)
        {
            // The switch is case-sensitive and exact, so "VIP_PRICE" or a trailing space falls to
            // the default.
            switch (preferentialItem)
            {
                case "vip_price"://会员价1
                    return "1";
                case "vip_price1"://会员价2
                    return "2";
                case "vip_price2"://会员价3
                    return "3";
                case "vip_price3"://会员价4
                    return "4";
                case "vip_price4"://会员价5
                    return "5";
                // Unknown or null item names give "1", the same as "vip_price".
                default:
                    return "1";
            }
        }
    }
}
