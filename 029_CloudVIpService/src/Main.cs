using System;
using System.Data.SqlClient;
using System.Threading;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalviNo.eShop.CloudVIpService
{
    /// <summary>
    /// The cloud member component a host service starts: the monitor service (004) runs its timed
    /// downloads of member levels and cards into the local database, the message service (023) asks
    /// it for a card's balance. Every call goes to the cloud member service through
    /// EVMETOR.Common.Common.CloudMemberService, whose address is the host's appSettings
    /// CloudMemberUrl (CloudMemberTestUrl when t_sys_system cloud_member_test is "true").
    /// </summary>
    public class Main
    {
        /// <summary>
        /// Paths of the two queries this component adds to CloudConfig's list (same service).
        /// </summary>
        public const string SCORE_SAV_INFO_QUERY = "/basic-program/user-service/app/memberinfo/queryScoreSavInfo";
        public const string FINANCE_ORDER_QUERY = "/basic-program/user-service/app/financeorder/query";

        private CloudVipConfigDTO _config;
        private System.Timers.Timer _cmTimer;
        private int _cmTick;
        private int _vipDownloadTime = 3;
        private int _vipLevelDownloadTime = 5;
        private int _running;

        /// <summary>
        /// mode "0": the host's own database (DBCommon's "DBCommon" connection string). mode "1": the
        /// database named by config, "instance;port;database;account;password". Then reads the
        /// merchant settings from that database.
        /// </summary>
        public void Init(string mode, string config)
        {
            if (mode == "1")
                DBCommon.ConnectionString = BuildConnectionString(config);
            _config = CloudVipConfig.GetCloudVipConfig();
        }

        /// <summary>
        /// An empty port leaves the instance as it is; a port is added SQL Server's way, "host,port".
        /// </summary>
        private static string BuildConnectionString(string config)
        {
            string[] parts = (config ?? string.Empty).Split(';');
            if (parts.Length < 5)
                throw new ArgumentException("云会员组件数据库配置应为 实例;端口;数据库;账号;密码", "config");
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = string.IsNullOrWhiteSpace(parts[1]) ? parts[0].Trim() : parts[0].Trim() + "," + parts[1].Trim();
            builder.InitialCatalog = parts[2].Trim();
            builder.UserID = parts[3].Trim();
            // The password is the rest, so it may itself hold ';'.
            builder.Password = string.Join(";", parts, 4, parts.Length - 4);
            return builder.ToString();
        }

        /// <summary>
        /// One tick a minute. Member levels are downloaded every Cloud_VipLevelDownloadTime minutes and
        /// member cards every Cloud_VipInfoDownloadTime minutes (t_sys_system, defaults 5 and 3), both
        /// on the first tick too. Nothing runs while no merchant is configured, and a tick that finds
        /// the previous one still running is skipped.
        /// </summary>
        public void StartCmTimer()
        {
            _vipDownloadTime = ReadMinutes("Cloud_VipInfoDownloadTime", 3);
            _vipLevelDownloadTime = ReadMinutes("Cloud_VipLevelDownloadTime", 5);
            if (_cmTimer != null)
                _cmTimer.Dispose();
            _cmTick = 0;
            _cmTimer = new System.Timers.Timer(60 * 1000);
            _cmTimer.Elapsed += (s, e) => RunCmJobs();
            _cmTimer.AutoReset = true;
            _cmTimer.Enabled = true;
        }

        /// <summary>
        /// What one tick does; the tick counter wraps after a day like the monitor service's own.
        /// </summary>
        public void RunCmJobs()
        {
            if (Interlocked.CompareExchange(ref _running, 1, 0) != 0)
                return;
            try
            {
                if (_config == null || string.IsNullOrWhiteSpace(_config.MerchantId))
                    return;
                if (_cmTick % _vipLevelDownloadTime == 0)
                    CloudMemberService.VipLevelDownload(_config.MerchantId, _config.MerchantKey, _config.SecretOffset);
                if (_cmTick % _vipDownloadTime == 0)
                    CloudMemberService.VipInfoDownload(_config.MerchantId, _config.MerchantKey, _config.SecretOffset);
                _cmTick = _cmTick < 1440 ? _cmTick + 1 : 0;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员定时下载出错:", LogType.Error, "StartCmTimer", "U", "", ex.Message);
            }
            finally
            {
                Interlocked.Exchange(ref _running, 0);
            }
        }

        /// <summary>
        /// The card's points and stored balance as the cloud holds them. A failed call gives an empty
        /// result (no balance text) rather than null, so a message template still fills.
        /// </summary>
        public ScoreSavInfoDTO GetScoreSavInfoByCardNo(string cardNo)
        {
            var res = Query<ScoreSavInfoDTO>(SCORE_SAV_INFO_QUERY, new JObject { ["cardNo"] = cardNo }, "GetScoreSavInfoByCardNo");
            if (res == null || res.returnCode != 1000 || res.dataInfo == null)
                return new ScoreSavInfoDTO { cardNo = cardNo };
            return res.dataInfo;
        }

        /// <summary>
        /// The finance (stored value) order of a sale, by its order number. On a reply with data the
        /// card number is handed back through cardNo; null when the service cannot be reached.
        /// </summary>
        public CloudBaseResponse<FinanceOrderDTO> QueryFinanceOrder(string flowId, ref string cardNo)
        {
            var res = Query<FinanceOrderDTO>(FINANCE_ORDER_QUERY, new JObject { ["operateOrderNo"] = flowId }, "QueryFinanceOrder");
            if (res != null && res.dataInfo != null && !string.IsNullOrEmpty(res.dataInfo.cardNo))
                cardNo = res.dataInfo.cardNo;
            return res;
        }

        private CloudBaseResponse<T> Query<T>(string path, JObject param, string title)
        {
            try
            {
                if (_config == null || string.IsNullOrWhiteSpace(_config.MerchantId))
                {
                    LogDal.SaveLog("云会员商户未配置:", LogType.Error, title, "U", "", "");
                    return null;
                }
                param["merchantId"] = _config.MerchantId;
                string result = CloudMemberService.AuthenticationAES(param, CloudMemberService.GetUrl(path), Convert.ToInt64(_config.MerchantId), _config.MerchantKey, _config.SecretOffset);
                if (string.IsNullOrEmpty(result))
                    return null;
                var res = JsonConvert.DeserializeObject<CloudBaseResponse<T>>(result, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                if (res != null && res.returnCode != 1000)
                    LogDal.SaveLog("云会员查询失败:", LogType.Error, title, "U", "", res.returnCode + res.message);
                return res;
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员查询异常:", LogType.Error, title, "U", "", ex.Message);
                return null;
            }
        }

        private static int ReadMinutes(string key, int def)
        {
            try
            {
                int value = SIString.TryInt(DBCommon.GetSystemValue_Service(key, def.ToString()), def);
                return value > 0 ? value : def;
            }
            catch (Exception)
            {
                return def;
            }
        }
    }
}
