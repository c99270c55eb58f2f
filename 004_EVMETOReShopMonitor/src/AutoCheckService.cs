/*
 * Runs as a Windows service driven by two one-minute System.Timers timers, which start database
 * maintenance and member jobs when a tick counter or the wall-clock time matches a configured
 * schedule. The constructor loads the schedule through GetSysSetInfo into shared static and
 * instance fields. On each tick CheckMemberInfo decides which local jobs to run, mostly by
 * executing SQL or stored procedures, while CloudMemberInfo pushes level changes and pending point
 * orders to the cloud member API. Several jobs clear a bool flag while they run so later ticks
 * skip them, and some flags are re-armed only when the tick counter wraps. Schedule settings are
 * strings such as 1/04/30 (switch, hour, minute), compared with the current time formatted the
 * same way.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Timers;
using System.Data;
using EVMETOR.Common;
using System.Threading;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using JalviNo.eShop.CloudVIpService;
using EVMETOR.Common.ComFun;
using Newtonsoft.Json;
using EVMETOR.Common.Common;

namespace EVMETOR.eShop.Monitor
{
    partial class AutoCheckService : ServiceBase
    {
        /// <summary>
        /// Performs the headquarters data download that CheckMemberInfo starts during the minute
        /// equal to _autoDownDataTime, when _autoDownData is on.
        /// </summary>
        private AutoDoBranchDownDataBll _branchDownDataBll = new AutoDoBranchDownDataBll();
        private BackupRestoreBll _backupBll = new BackupRestoreBll();

        /// <summary>
        /// Built from the application base directory, so the path follows wherever the service
        /// executable is installed.
        /// </summary>
        public static string InitFile = AppDomain.CurrentDomain.BaseDirectory + "\\" + "eShopConfig.ini";

        /// <summary>
        /// Interval fields here are counted in timer ticks, one tick per minute. CheckMemberInfo
        /// runs a job when the tick counter modulo the interval is zero. GetSysSetInfo overwrites
        /// _saveCardTime, _tempSheetTime and _certificateCheckTime from settings given in hours,
        /// multiplied by 60, so a setting of 0.5 becomes 30 ticks. _branchPriceTime is never
        /// reloaded and stays 30.
        /// </summary>
        public static int _saveCardTime = 30;
        public static int _tempSheetTime = 24 * 60;
        public static int _branchPriceTime = 30;
        /// <summary>
        /// Compared verbatim with the HH:mm string from GetDateTime. It must therefore be
        /// zero-padded to match: 02:00 works, 2:00 never does.
        /// </summary>
        public static string _autoDownDataTime = "02:00";
        /// <summary>
        /// Holds only the hour until GetSysSetInfo pads it and appends :00. If loading settings
        /// throws before that step, the value stays 03, which can never equal an HH:mm string, so
        /// the day-summary job is never reached.
        /// </summary>
        public static string _autoJXCDaySumTime = "03";
        /// <summary>
        /// The default of 6 ticks applies only when the setting is empty. A configured value is
        /// treated as hours, so 1 becomes 60 ticks.
        /// </summary>
        public static int _certificateCheckTime = 6;
        /// <summary>
        /// The initial true is replaced by GetSysSetInfo, and that setting defaults to 0. Storage
        /// checking is therefore off unless Mt_RPSaveData is 1.
        /// </summary>
        public static bool _saveCard = true;
        public static bool _tempSheet = true;
        public static bool _branchPrice = true;
        public static bool _autoDownData = true;
        public static bool _autoJXCDaySum = false;
        public static bool _certificateCheck = true;
        /// <summary>
        /// Recomputed from the FXComputTime setting on every tick in CheckMemberInfo, so this
        /// initial value is never used for a decision.
        /// </summary>
        public static bool _fenxiaocomput = true;
        /// <summary>
        /// Once the salesman deduction has run at its scheduled minute, this stays false until the
        /// tick counter wraps to 0. That allows at most one run per 1441-tick counter cycle.
        /// </summary>
        public static bool _saleManDeductComput = true;
        /// <summary>
        /// _rebatecomput and _rebatesave are cleared by their jobs on entry and set again in
        /// finally. They only keep an overlapping tick from entering a job that is still running.
        /// </summary>
        public static bool _rebatecomput = true;
        public static bool _rebatesave = true;
        /// <summary>
        /// Cleared on entry to AutoGenerateScaleTask and restored in its finally, so an overlapping
        /// tick skips the scale job while a run is in progress.
        /// </summary>
        public static bool _autoGenerateScaleTask = true;
        /// <summary>
        /// The guard for AutoAccClear follows the same pattern. _autoAccClearTime is an hour of day
        /// compared with DateTime.Now.Hour, so with 3 the job is considered on every tick from
        /// 03:00 to 03:59.
        /// </summary>
        public static bool _autoAccClear = true;
        public static int _autoAccClearTime = 3;
        /// <summary>
        /// PlusVipAutoDowngrade acts when _plusDowngradeCount modulo _plusDowngradeInterval is
        /// zero. That is the first call (count 0) and then every 30th call, because the count
        /// restarts at 1 after each run.
        /// </summary>
        public static int _plusDowngradeInterval = 30;
        public static int _plusDowngradeCount = 0;
        /// <summary>
        /// Like _saleManDeductComput, this is cleared after a run and re-armed only when the tick
        /// counter wraps.
        /// </summary>
        public static bool _vipAccRebateCompute = true;
        /// <summary>
        /// 云会员私有key
        /// </summary>
        public static string cloud_PrivateSecretKey = string.Empty;
        /// <summary>
        /// 云会员位移量
        /// </summary>
        public static string cloud_PrivateSecretOffset = string.Empty;
        /// <summary>
        /// 云会员merchant id
        /// </summary>
        public static string cloud_MerchantId = string.Empty;
        /// <summary>
        /// 会员线下版本
        /// </summary>
        public static bool IsVipOffline = false;


        /// <summary>
        /// Main scheduler timer. Its Elapsed handler, CheckMemberInfo, runs on a thread-pool
        /// thread. With AutoReset a new tick can begin while a slow earlier tick is still running,
        /// and the guard flags above are what keep such ticks out of active jobs.
        /// </summary>
        private System.Timers.Timer _checkMemberTimer = new System.Timers.Timer();
        /// <summary>
        /// The interval is in seconds, and both timers multiply it by 1000, giving 60,000 ms.
        /// </summary>
        private int _internal = 60;
        /// <summary>
        /// 时间
        /// </summary>
        private decimal _intTimer = 1;

        /// <summary>
        /// 云会员同步计数
        /// </summary>
        private int _cloudTimer = 1;
        /// <summary>
        /// 云会员下载码的间隔时间
        /// </summary>
        private int _vipDownloadTime = 3;
        /// <summary>
        /// 拉取可对接的会员列表
        /// </summary>
        private int _vipLevelDownloadTime = 5;
        /// <summary>
        /// 推送降级会员
        /// </summary>
        private int _vipLevelUploadTime = 5;
        /// <summary>
        /// 检查异常积分
        /// </summary>
        private int _vipSettleErrorOrder = 5;
        /// <summary>
        /// Second timer, used for cloud member work. Its interval and handler are set only in
        /// OnStart, so unlike _checkMemberTimer it raises nothing before the service starts.
        /// </summary>
        private System.Timers.Timer _cloudMemberTimer = new System.Timers.Timer();

        /// <summary>
        /// These time strings are overwritten on every tick with the current time, so their initial
        /// values are never compared. The HH/mm fields are matched against slash-separated
        /// settings. _vipSaleRebateComputTime receives the unpadded hour, and _vipSaleRebateSave
        /// receives the day of month.
        /// </summary>
        public string _vipFxRotaltyComputTime = "00:00";
        public string _saleManCoputTime = "04/00";//营业员定时提成计算时间
        public string _vipSaleRebateComputTime = "0";//会员消费返利设置时间
        public string _vipSaleRebateSave = "1";//会员消费返利生成时间
        /// <summary>
        /// Replaced in OnStart by a random minute offset from 0 to 14. AutoGenerateScaleTask runs
        /// only when DateTime.Now.Minute % 15 equals this value.
        /// </summary>
        public int _autoGenerateScaleTaskTime = 15;//自动生成传秤任务时间
        public string _vipAccRebateComputeTime = "04/00";//会员成长值返利计算时间

        public AutoCheckService()
        {
            // InitializeComponent sets the service name. Settings are then loaded before the timer
            // is enabled, so the first tick already sees the configured intervals and switches.
            InitializeComponent();
            GetSysSetInfo();

            _checkMemberTimer.Elapsed += new System.Timers.ElapsedEventHandler(CheckMemberInfo);
            _checkMemberTimer.Interval = _internal * 1000;
            _checkMemberTimer.AutoReset = true;
            // The main timer is enabled in the constructor, not only in OnStart, so ticks can
            // begin as soon as the instance exists.
            _checkMemberTimer.Enabled = true;

            try
            {
                // The cloud member component is initialized, and its own download timer started,
                // unless pos_upload_app is 1. Any exception is logged and construction continues
                // without it.
                if (DBCommon.GetSystemValue_Service("pos_upload_app", "0") != "1")
                {
                    LogDal.SaveLog("云会员组件初始化开始", LogType.Error, "云会员组件初始化", "U", "", "eShop监控服务");
                    Main cloudMemberClass = new Main();
                    cloudMemberClass.Init("0", "");
                    //开启定时下载
                    cloudMemberClass.StartCmTimer();
                    LogDal.SaveLog("云会员组件初始化结束", LogType.Error, "云会员组件初始化", "U", "", "eShop监控服务");
                }
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("云会员组件初始化异常，错误原因：" + ex.Message, LogType.Error, "云会员组件初始化", "U", "", "eShop监控服务");
            }
        }

        protected override void OnStart(string[] args)
        {
            // Re-enables the main timer in case OnStop disabled it, and picks the scale-task
            // minute. Random.Next(15) returns a value from 0 to 14.
            if (this._checkMemberTimer != null)
            {
                _checkMemberTimer.Enabled = true;
                _autoGenerateScaleTaskTime = new Random().Next(15);
            }

            // The cloud handler is attached here, after settings and credentials were loaded in
            // the constructor. Ticks every 60 seconds then drive CloudMemberInfo.
            if (this._cloudMemberTimer != null)
            {
                this._cloudMemberTimer.Interval = _internal * 1000;
                this._cloudMemberTimer.Elapsed += new System.Timers.ElapsedEventHandler(CloudMemberInfo);
                this._cloudMemberTimer.Enabled = true;
            }
        }

        protected override void OnStop()
        {
            // Each timer is disabled first so that no new ticks are raised, then closed to release
            // it.
            if (this._checkMemberTimer != null)
            {
                _checkMemberTimer.Enabled = false;
                _checkMemberTimer.Close();
            }

            if (this._cloudMemberTimer != null)
            {
                this._cloudMemberTimer.Enabled = false;
                this._cloudMemberTimer.Close();
            }
        }

        /// <summary>
        /// 获取监控服务设置信息
        /// </summary>
        public void GetSysSetInfo()
        {
            // All settings are read inside one try. If any read or conversion throws, for example
            // Convert.ToInt32 on a non-numeric Cloud_ value, every later field keeps its earlier
            // value and only a warning is logged.
            try
            {
                //首先创建数据库连接
                DBCommon.DbConnect();
                //临时单清理开关
                string isTempSheet = DBCommon.GetSystemValue_Service("Mt_TempSheet", "1");
                // Only the exact string 1 turns a switch on, and any other text turns it off. The
                // same rule applies to every switch read below.
                _tempSheet = (isTempSheet == "1" ? true : false);
                //临时单清理时间
                string intTempSheetTime = DBCommon.GetSystemValue_Service("Mt_TempSheetTime", "");
                if (intTempSheetTime == "")
                {
                    _tempSheetTime = 24 * 60;
                }
                else
                {
                    // Converts hours to ticks: TryDec parses the text, the result is multiplied by
                    // 60, and the product is converted to int, so 1.5 becomes 90. A result of 0
                    // would make the modulo in CheckMemberInfo divide by zero.
                    _tempSheetTime = SIString.TryInt(SIString.TryDec(intTempSheetTime) * 60);
                }
                //储值数据检查开关
                string intIsCardCheck = DBCommon.GetSystemValue_Service("Mt_RPSaveData", "0");
                _saveCard = (intIsCardCheck == "1" ? true : false);
                //储值数据检查时间
                string intCardCheckTime = DBCommon.GetSystemValue_Service("Mt_RPSaveDataTime", "");
                if (intCardCheckTime == "")
                {
                    _saveCardTime = 30;
                }
                else
                {
                    _saveCardTime = SIString.TryInt(SIString.TryDec(intCardCheckTime) * 60);
                }

                //自动下载总部数据开关
                string strIsDownData = DBCommon.GetSystemValue_Service("Mt_CreateDB", "0");
                // Mt_CreateDB defaults to 0 here, so the automatic download is off unless it is
                // set to 1, although the field starts as true.
                _autoDownData = (strIsDownData == "1" ? true : false);
                //自动下载总部数据时间
                _autoDownDataTime = DBCommon.GetSystemValue_Service("Mt_CreateDBTime", "02:00");
                //自动处理进销存日结数据开关
                string strIsJXCDaySum = DBCommon.GetSystemValue_Service("update_jxc_daysum", "0");
                _autoJXCDaySum = (strIsJXCDaySum == "1" ? true : false);
                //自动处理进销存日结数据时间
                _autoJXCDaySumTime = DBCommon.GetSystemValue_Service("update_daysum_time", "03").PadLeft(2, '0') + ":00";
                //证书检查开关
                string strCertCheck = DBCommon.GetSystemValue_Service("Mt_CertCheck", "1");
                _certificateCheck= (strCertCheck == "1" ? true : false);
                //证书检查时间
                string intCertCheckTime = DBCommon.GetSystemValue_Service("Mt_CertCheckTime", "");
                if (intCertCheckTime == "")
                {
                    _certificateCheckTime = 6;
                }
                else
                {
                    // Same conversion from hours to ticks as above, so a certificate interval of 2
                    // becomes 120 ticks.
                    _certificateCheckTime = SIString.TryInt(SIString.TryDec(intCertCheckTime) * 60);
                }

                //读取云会员信息
                CloudVipConfigDTO cloudVipConfig = CloudVipConfig.GetCloudVipConfig();

                // Credentials are replaced only when a merchant id is present. Otherwise
                // cloud_MerchantId stays empty and CloudMemberInfo returns at once on every tick.
                if (cloudVipConfig != null && !string.IsNullOrWhiteSpace(cloudVipConfig.MerchantId))
                {
                    cloud_PrivateSecretKey = cloudVipConfig.MerchantKey;
                    cloud_MerchantId = cloudVipConfig.MerchantId;
                    cloud_PrivateSecretOffset = cloudVipConfig.SecretOffset;
                }

                //云会员自动下载码
                _vipDownloadTime = Convert.ToInt32(DBCommon.GetSystemValue_Service("Cloud_VipInfoDownloadTime", "3"));
                //云会员自动会员级别下载码
                _vipLevelDownloadTime = Convert.ToInt32(DBCommon.GetSystemValue_Service("Cloud_VipLevelDownloadTime", "5"));
                //云会员自动会员级别上传码
                _vipLevelUploadTime = Convert.ToInt32(DBCommon.GetSystemValue_Service("Cloud_VipLevelUploadTime", "5"));
                //检查异常积分
                _vipSettleErrorOrder = Convert.ToInt32(DBCommon.GetSystemValue_Service("Cloud_VipSettleErrorOrder", "5"));
                // Logged because this interval also drives the modulo in CloudMemberInfo, where a
                // 0 would throw.
                LogDal.WriteLine($"VipSettleErrorOrder Set {_vipSettleErrorOrder}");
                //检查是否线下版本
                IsVipOffline = DBCommon.GetSystemValue_Service("Vip_Offline_Key", "").Length > 0;
                
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("获取监控服务参数出现错误，错误原因：" + ex.Message, LogType.Warning, "获取监控服务设置参数", "U", "", "eShop监控服务");
            }
        }

        /// <summary>
        /// Builds a zero-padded 24-hour HH:mm string, so 9:05 becomes 09:05. This is the format
        /// that _autoDownDataTime and _autoJXCDaySumTime must use to match.
        /// </summary>
        private string GetDateTime(DateTime dt)
        {
            string time = "";
            time += dt.Hour.ToString().PadLeft(2, '0') + ":";
            time += dt.Minute.ToString().PadLeft(2, '0');
            return time;
        }

        /// <summary>
        /// 会员功能
        /// 包括：证书检查，自动计算会员分销提成，自动计算营业员的提成
        /// 计算会员消费返利，计算会员消费返利储值卡充值
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void CheckMemberInfo(object source, ElapsedEventArgs e)
        {
            DateTime now = System.DateTime.Now;
            // A slash is used because the matching settings are stored as switch/hour/minute. At
            // 04:30 these fields become 04/30, which matches a setting of 1/04/30.
            _saleManCoputTime = now.ToString("HH/mm");
            _vipFxRotaltyComputTime = now.ToString("HH/mm");
            _vipAccRebateComputeTime = now.ToString("HH/mm");

            DateTime curDateTime = DateTime.Now;
            string curTime = GetDateTime(curDateTime);
            // The rebate hour is not padded, so at 04:xx it is 4 and the setting must be 4, not
            // 04. The day of month runs from 1 to 31 without padding.
            _vipSaleRebateComputTime = curDateTime.Hour.ToString();
            _vipSaleRebateSave = curDateTime.Day.ToString();

            //计算会员消费返利
            if (_rebatecomput)
            {
                VipReateComput();
            }

            //会员消费返利生成
            if (_rebatesave)
            {
                VipReateSave();
            }

            //储值数据检查
            if (_intTimer % _saveCardTime == 0)
            {
                SaveModify();
            }

            //机构价格检查
            if (_intTimer % _branchPriceTime == 0)
            {
                BranchPirceMoify();
            }

            //计算传秤任务
            if (_autoGenerateScaleTask == true)
            {
                AutoGenerateScaleTask();
            }

            //临时单清理
            if (_intTimer % _tempSheetTime == 0)
            {
                TempSheetMoify();
            }

            //自动下载总部数据
            if (curTime == _autoDownDataTime && _autoDownData)
            {
                _branchDownDataBll.DoAllBranchDownData();
            }

            //自动处理进销存日结数据
            if (curTime == _autoJXCDaySumTime)
            {
                if (_autoJXCDaySum)
                {
                    JXCDaySumMoify();
                }
            }

            //证书检查
            if ((this._intTimer % _certificateCheckTime) == 0)
            {
                if (_certificateCheck)
                {
                    AutoCheckEShopCertificate();
                }
            }

            //判断是否允许计算
            string curFXRoyaltyTimeValue = DBCommon.GetSystemValue_Service("FXComputTime", "0/00/00");

            _fenxiaocomput = false;
            if (!string.IsNullOrEmpty(curFXRoyaltyTimeValue) && curFXRoyaltyTimeValue.Length == 7 && curFXRoyaltyTimeValue.StartsWith("1") && _vipFxRotaltyComputTime == curFXRoyaltyTimeValue.Substring(2, 5))
            {
                _fenxiaocomput = true;
            }
            else
            {
                _fenxiaocomput = false;
            }

            //计算会员分销提成
            if (_fenxiaocomput)
            {
                VipRoyaltyComput();
            }

            //计算营业员提成
            if (_saleManDeductComput)
            {
                SaleManDeductComput();
            }

            //自动清理会员过期积分
            if (DateTime.Now.Hour == _autoAccClearTime && _autoAccClear && Gfunc.GetConfigValue("Version", "思迅eShop考拉母婴管理系统6") == "CalteNo")
            {
                AutoAccClear();
            }

            // Called on every tick. The method counts calls itself and acts only on every 30th.
            PlusVipAutoDowngrade();
                
            //计算会员成长值返利
            if (_vipAccRebateCompute)
            {
                VipAccRebateCompute();
            }
            //奖励点计算
            VipRewardComputeTask(now.ToString("HH/mm"));
            //个性组计算
            VipGroupComputeTask(now.ToString("HH/mm"));
            //自动分配营业员
            VipSaleManAssignTask(now.ToString("HH/mm"));

            // The counter runs 1 through 1440 and then wraps to 0, a cycle of 1441 ticks. The wrap
            // is the only place where the salesman and growth-value jobs are re-armed.
            if (_intTimer < 1440)
            {
                _intTimer++;
            }
            else
            {
                _saleManDeductComput = true;
                _vipAccRebateCompute = true;
                _intTimer = 0;
            }
        }

        /// <summary>
        /// Two cloud jobs run by modulo of _cloudTimer. With both intervals at 5, UploadVipLevel
        /// and then VipSettleErrorOrder run on ticks 5, 10, 15 and so on. An interval of 0 throws
        /// DivideByZeroException, which the catch below logs. The counter wraps like _intTimer.
        /// </summary>
        public void CloudMemberInfo(object source, ElapsedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(cloud_MerchantId) || IsVipOffline)
                {
                    return;
                }

                //推送会员降级信息
                if (_cloudTimer % _vipLevelUploadTime == 0)
                {
                    UploadVipLevel();
                }

                //处理异常订单
                if (_cloudTimer % _vipSettleErrorOrder == 0)
                {
                    VipSettleErrorOrder();
                }

                if (_cloudTimer < 1440)
                {
                    _cloudTimer++;
                }
                else
                {
                    _cloudTimer = 0;
                }
            }
            catch(Exception ex)
            {
                LogDal.SaveLog("云会员服务执行出错:", LogType.Error, "", "U", "", ex.Message);
            }
        }

        /// <summary>
        /// 处理异常会员积分订单
        /// </summary>
        private void VipSettleErrorOrder()
        {
            // Retries cloud point operations that were recorded locally and are still pending
            // (oper_status 0). A row leaves the pending set once its status becomes 1 or 3. Rows
            // whose cloud call returns null keep status 0 and are tried again on the next run. An
            // exception on any row ends the whole pass.
            try
            {
                LogDal.WriteLine("VipSettleErrorOrder Begin ==========");

                string selectsql = @"select v.flow_id,v.card_id,v.flow_no,v.oper_type,v.oper_status,v.oper_date,v.memo,v.oper_value,v.pay_amount,v.branch_no,v.oper_id,v.refund_order_no
									,op.oper_name  
								from t_rm_yunvip_operrecord as v left join t_sys_operator as op on op.oper_id = v.oper_id where v.oper_status = '0'";

                DataTable dt = DBCommon.dbService.GetData(selectsql);
                // Each row is logged as JSON before its cloud call, so a failed pass can be traced
                // row by row.
                foreach (DataRow row in dt.Rows)
                {
                    // oper_type selects which cloud call is made. Values outside 0 to 4 fall to
                    // default, are left untouched, and stay pending.
                    var type = SIString.TryStr(row["oper_type"]);
                    var flow_id = SIString.TryDec(row["flow_id"]);

                    var branch_no = SIString.TryStr(row["branch_no"]);
                    var card_id = SIString.TryStr(row["card_id"]);
                    var flow_no = SIString.TryStr(row["flow_no"]);
                    var oper_id = SIString.TryStr(row["oper_id"]);
                    var oper_name = SIString.TryStr(row["oper_name"]);
                    var pay_amount = SIString.TryDec(row["pay_amount"]);
                    var oper_value = SIString.TryDec(row["oper_value"]);
                    var refund_order_no = SIString.TryStr(row["refund_order_no"]);
                    var memo = SIString.TryStr(row["memo"]);

                    var t = new
                    {
                        type,
                        flow_id,
                        branch_no,
                        card_id,
                        flow_no,
                        oper_id,
                        oper_name,
                        pay_amount,
                        oper_value,
                        refund_order_no,
                        memo
                    };

                    string json = LogDal.ToJson(t);
                    LogDal.WriteLine("VipSettleErrorOrder：{0}", json);

                    switch (type)
                    {
                        // Type 0 needs two calls: save the consume order, then confirm it. If the
                        // save returns null, nothing is written and the row is retried as type 0.
                        case "0":
                            var param = new EVMETOR.Common.Common.ConsumeOrderParamDTO();
                            param.branchNo = branch_no;
                            param.cardNo = card_id;
                            param.description = "";
                            param.mainOrderNo = flow_no;
                            param.operateBy = oper_id;
                            param.operateName = oper_name;
                            param.operateOrderNo = param.mainOrderNo;
                            // Every cloud request carries a fresh timestamp, so a retried row is
                            // sent with the current time, not the original operation time.
                            param.operateTime = CloudMemberService.GetTimeStamp();
                            //限流开启
                            param.limitQuantityFlag = 1;
                            param.amount = pay_amount;
                            param.orderOrigin = 2;
                            param.scored = oper_value;
                            param.status = 1;
                            param.operateSubType = 201;

                            var resp = CloudMemberService.SaveConsumeOrder(param, cloud_MerchantId, cloud_PrivateSecretKey, cloud_PrivateSecretOffset);
                            if (resp != null)
                            {
                                var paramCom = new EVMETOR.Common.Common.ConsumeOrderConfirmBoDTO();
                                paramCom.confirmTag = 2;
                                paramCom.operateOrderNo = param.mainOrderNo;
                                paramCom.updatedBy = param.operateBy;
                                var respCom = CloudMemberService.ConfirmConsumeOrder(paramCom, cloud_MerchantId, cloud_PrivateSecretKey, cloud_PrivateSecretOffset);
                                if (respCom != null)
                                {
                                    UpdateRecordStatus(flow_id, "1");
                                }
                                else
                                {
                                    // The save succeeded but the confirm failed. The row's
                                    // oper_type is rewritten to 2 while oper_status stays 0, so
                                    // the next pass runs only the confirm in case 2 instead of
                                    // saving again.
                                    UpdateRecordStatus(flow_id, "2", "oper_type");
                                }
                            }
                            break;

                        // Refund sends the absolute value of the points, so a negative oper_value
                        // goes out as positive. On failure the row stays pending.
                        case "1":
                            var paramRefund = new EVMETOR.Common.Common.ConsumeRefundOrderParamDTO();
                            paramRefund.amount = pay_amount;
                            paramRefund.branchNo = branch_no;
                            paramRefund.cardNo = card_id;
                            paramRefund.description = "";
                            paramRefund.mainOrderNo = flow_no;
                            paramRefund.operateBy = oper_id;
                            paramRefund.operateOrderNo = flow_no;
                            paramRefund.operateSubType = 301;
                            paramRefund.operateTime = CloudMemberService.GetTimeStamp();
                            paramRefund.orderOrigin = 2;
                            paramRefund.refundOrderNo = refund_order_no;
                            paramRefund.scored = Math.Abs(oper_value);

                            var respRefund = CloudMemberService.RefundConsumeOrder(paramRefund, cloud_MerchantId, cloud_PrivateSecretKey, cloud_PrivateSecretOffset);
                            if (respRefund != null)
                            {
                                UpdateRecordStatus(flow_id, "1");
                            }
                            break;

                        // Confirm only, for orders already saved. A failed confirm leaves the row
                        // pending.
                        case "2":
                            var paramUpd = new EVMETOR.Common.Common.ConsumeOrderConfirmBoDTO();
                            paramUpd.confirmTag = 2;
                            paramUpd.operateOrderNo = flow_no;
                            paramUpd.updatedBy = oper_id;
                            var respUpd = CloudMemberService.ConfirmConsumeOrder(paramUpd, cloud_MerchantId, cloud_PrivateSecretKey, cloud_PrivateSecretOffset);
                            if (respUpd != null)
                            {
                                UpdateRecordStatus(flow_id, "1");
                            }
                            break;

                        // Adds points with the memo as description. A failed call sets oper_status
                        // 3, which removes the row from later passes because the query selects
                        // only status 0.
                        case "3":
                            var paramResale = new EVMETOR.Common.Common.ConsumeOrderParamDTO();
                            paramResale.branchNo = branch_no;
                            paramResale.cardNo = card_id;
                            paramResale.description = memo;
                            paramResale.mainOrderNo = flow_no;
                            paramResale.operateBy = oper_id;
                            paramResale.operateOrderNo = paramResale.mainOrderNo;
                            paramResale.operateTime = CloudMemberService.GetTimeStamp();
                            //限流开启
                            paramResale.limitQuantityFlag = 1;
                            paramResale.amount = pay_amount;
                            paramResale.orderOrigin = 2;
                            paramResale.scored = oper_value;
                            paramResale.status = 2;
                            paramResale.operateSubType = 101;

                            var respResale = CloudMemberService.AddScoredOrder(paramResale, cloud_MerchantId, cloud_PrivateSecretKey, cloud_PrivateSecretOffset);
                            LogDal.WriteLine("VipSettleErrorOrder：{0}", LogDal.ToJson(respResale));

                            if (respResale != null)
                            {
                                UpdateRecordStatus(flow_id, "1");
                            }
                            else
                            {
                                UpdateRecordStatus(flow_id, "3");
                            }
                            break;

                        // Same as case 3 except for the sub-type. A failed call leaves the row
                        // pending instead of marking it 3.
                        case "4":
                            var paramReResale = new EVMETOR.Common.Common.ConsumeOrderParamDTO();
                            paramReResale.branchNo = branch_no;
                            paramReResale.cardNo = card_id;
                            paramReResale.description = memo;
                            paramReResale.mainOrderNo = flow_no;
                            paramReResale.operateBy = oper_id;
                            paramReResale.operateOrderNo = paramReResale.mainOrderNo;
                            paramReResale.operateTime = CloudMemberService.GetTimeStamp();
                            //限流开启
                            paramReResale.limitQuantityFlag = 1;
                            paramReResale.amount = pay_amount;
                            paramReResale.orderOrigin = 2;
                            paramReResale.scored = oper_value;
                            paramReResale.status = 2;
                            paramReResale.operateSubType = 105;

                            var respReResale = CloudMemberService.AddScoredOrder(paramReResale, cloud_MerchantId, cloud_PrivateSecretKey, cloud_PrivateSecretOffset);
                            LogDal.WriteLine("VipSettleErrorOrder：{0}", LogDal.ToJson(respReResale));

                            if (respReResale != null)
                            {
                                UpdateRecordStatus(flow_id, "1");
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogDal.WriteLine(ex);
                LogDal.SaveLog("处理异常积分订单:", LogType.Error, "VipSettleErrorOrder", "U", "", ex.Message);
            }
            finally
            {
                LogDal.WriteLine("VipSettleErrorOrder End ==========");
            }
        }

        /// <summary>
        /// Writes status into column_name, which is oper_status by default or oper_type when case 0
        /// re-routes a row, and stamps oper_date with the server time. Errors are only logged, so a
        /// failed update leaves the row to be processed again.
        /// </summary>
        public void UpdateRecordStatus(decimal flow_id, string status, string column_name = "oper_status")
        {
            try
            {
                string update = $@"update t_rm_yunvip_operrecord set {column_name} = '{status}',oper_date = getdate() where flow_id = {flow_id}";
                DBCommon.dbService.ExecuteSql(update);
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("更新订单异常表状态失败:", LogType.Error, "UpdateRecordStatus", "U", "", ex.Message);
            }
        }

        /// <summary>
        /// 上传本地会员等级变动数据
        /// </summary>
        public void UploadVipLevel()
        {
            // Sends level-change rows whose id is above a saved breakpoint, the system value
            // UploadVipLevelBreak. The loop stops at the first failure, and the id of the last
            // success becomes the new breakpoint. Example: breakpoint 10 and rows 11, 12 and 13
            // with 13 failing saves 12, so 13 is retried next time.
            try
            {
                LogDal.WriteLine("UploadVipLevel Begin ==========");

                #region 传降级会员信息
                //获取当前上传会员降级断点值
                string systemBreak = DBCommon.GetSystemValue_Service("UploadVipLevelBreak", "0");
                string strUroleSql = "select * from t_rm_vip_updown_record with(nolock) where id > @break_id";

                // The breakpoint text is passed as a parameter. With the default 0 every row of
                // the table is read.
                DataTable dtUrole = DBCommon.dbService.GetData(strUroleSql, new SqlParameter[] { new SqlParameter("@break_id", systemBreak) });

                int curBreak = 0;

                //上传会员降级
                string urlLevel = CloudMemberService.GetUrl("/basic-program/user-service/app/memberinfo/updateCardLevel");
                foreach (DataRow row in dtUrole.Rows)
                {
                    //会员等级变动Id（断点）
                    var id = Convert.ToInt32(row["id"]);
                    var cardId = row["card_id"].ToString();
                    var cardNo = row["card_no"].ToString();
                    var branchNo = row["branch_no"].ToString();
                    var oldLevel = row["old_level"].ToString();
                    var newLevel = row["new_level"].ToString();
                    try
                    {
                        //降级
                        Dictionary<string, object> dic = new Dictionary<string, object>();
                        // The cloud cardNo field receives card_id, not card_no; card_no appears
                        // only in log messages.
                        dic.Add("cardNo", cardId.Trim());
                        dic.Add("levelNo", newLevel.Trim());
                        dic.Add("merchantId", cloud_MerchantId);
                        string str = Newtonsoft.Json.JsonConvert.SerializeObject(dic);
                        // Convert.ToInt64 requires a numeric merchant id. Otherwise the exception
                        // is caught below and the loop stops at the first row.
                        string result = CloudMemberService.AuthenticationAES(Newtonsoft.Json.JsonConvert.SerializeObject(dic), urlLevel, Convert.ToInt64(cloud_MerchantId), cloud_PrivateSecretKey, cloud_PrivateSecretOffset);
                        LogDal.WriteLine("{0}\t|\t{1}\t|\t{2}\t|", str, urlLevel, result);
                        CloudBaseResponse<object> rt = Newtonsoft.Json.JsonConvert.DeserializeObject<CloudBaseResponse<object>>(result);
                        if (rt != null && rt.returnCode == 1000)
                        {
                            LogDal.SaveLog("上传会员等级成功:", LogType.Error, "UploadVipLevel", "U", "", "[" + "" + id + "" + "]");
                            // curBreak takes the id of the latest success. Rows after a failure
                            // are not sent in this run.
                            curBreak = id;
                        }
                        else
                        {
                            if (rt == null)
                            {
                                LogDal.SaveLog("上传会员等级接口报错:", LogType.Error, "UploadVipLevel", "U", "", "[" + cardNo + "]" + "返回信息为NULL");
                            }
                            else
                            {
                                LogDal.SaveLog("上传会员等级接口报错:", LogType.Error, "UploadVipLevel", "U", "", "[" + cardNo + "]" + rt.message);
                            }
                            break;
                        }
                    }
                    catch (Exception err)
                    {
                        LogDal.SaveLog("上传会员等级程序报错:", LogType.Error, "UploadVipLevel", "U", "", "[" + cardNo + "]" + err.Message);
                        LogDal.WriteLine(err);

                        break;
                    }

                }

                // Nothing is written when no row succeeded. When the value read was the default 0,
                // the setting row is taken to be absent and inserted; otherwise the existing row
                // is updated.
                if (curBreak > 0)
                {
                    strUroleSql = string.Format("update t_sys_system set sys_var_value = '{0}' where sys_var_id = 'UploadVipLevelBreak' ", curBreak);
                    if (systemBreak == "0")
                    {
                        strUroleSql = string.Format("insert into t_sys_system (sys_var_id,sys_var_value) values('UploadVipLevelBreak','{0}') ", curBreak);
                    }
                    DBCommon.dbService.ExecuteSql(strUroleSql);
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("上传会员等级:", LogType.Error, "UploadVipLevel", "U", "", ex.Message);
                LogDal.WriteLine(ex);
            }
            finally
            {
                LogDal.WriteLine("UploadVipLevel End ==========");
            }
        }

        //计算分销传目计划数据
        public void VipRoyaltyComput()
        {
            string curRoyaltyTimeValue = DBCommon.GetSystemValue_Service("FXComputTime", "0/00/00");

            // Split('/')[0] always exists, so reading the switch cannot throw. The [1] and [2]
            // parts are read inside the try.
            string strFXParam1 = curRoyaltyTimeValue.Split('/')[0];

            string strFXTime = "";

            try
            {
                if (strFXParam1 == "1")
                {
                    DateTime dtStart = DateTime.Now;
                    LogDal.SaveLog(dtStart.ToString() + "开始计算会员分销提成:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员分销提成");

                    strFXTime = curRoyaltyTimeValue.Split('/')[1] + "/" + curRoyaltyTimeValue.Split('/')[2];

                    if (_vipFxRotaltyComputTime == strFXTime)
                    {
                        dtStart = DateTime.Now;
                        // The range covers today from 00:00:00 to 23:59:59. For the particular
                        // Version value checked just below, it moves to yesterday.
                        DateTime beginDate = Convert.ToDateTime(dtStart.ToString("yyyy-MM-dd") + " 00:00:00");
                        dtStart = DateTime.Now;
                        DateTime endDate = Convert.ToDateTime(dtStart.ToString("yyyy-MM-dd") + " 23:59:59");

                        //考拉计算昨天提成
                        if (Gfunc.GetConfigValue("Version", "思迅eShop考拉母婴管理系统6") == "CalteNo")
                        {
                            dtStart = DateTime.Now;
                            dtStart = dtStart.AddDays(-1);
                            beginDate = Convert.ToDateTime(dtStart.ToString("yyyy-MM-dd") + " 00:00:00");
                            dtStart = DateTime.Now;
                            dtStart = dtStart.AddDays(-1);
                            endDate = Convert.ToDateTime(dtStart.ToString("yyyy-MM-dd") + " 23:59:59");
                        }

                        List<string> execSql = new List<string>();

                        // Only branches whose trade_type is 0, 1, 3 or 8 are included, and every
                        // VIP type is paired with each of them.
                        string selectSql = @"SELECT branch_no from t_bd_branch_info where trade_type in ('0','3','1','8')";
                        DataTable branchData = DBCommon.dbService.GetData(selectSql);
                        string selectCardTypeSql = "select type_id from t_rm_vip_type";
                        DataTable cardTypeData = DBCommon.dbService.GetData(selectCardTypeSql);
                        foreach (DataRow dr in branchData.Rows)
                        {
                            string branch_no = dr["branch_no"] == null ? "" : dr["branch_no"].ToString();
                            foreach (DataRow rowData in cardTypeData.Rows)
                            {
                                string card_type = rowData["type_id"] == null ? "" : rowData["type_id"].ToString();

                                SqlParameter[] parm ={  new SqlParameter("@card_type",SqlDbType.VarChar),
                                                        new SqlParameter("@branch_no",SqlDbType.VarChar) ,
                                                        new SqlParameter("@begin_date",SqlDbType.DateTime),
                                                        new SqlParameter("@end_date",SqlDbType.DateTime)};
                                parm[0].Value = card_type;
                                parm[1].Value = branch_no;
                                parm[2].Value = beginDate;
                                parm[3].Value = endDate;

                                LogDal.SaveLog("开始计算门店为" + branch_no + "会员等级为" + card_type + "会员分销提成:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员分销提成");
                                // The procedure runs once for each branch and VIP type pair, so 3
                                // branches and 4 types give 12 calls. An exception stops the
                                // remaining pairs.
                                DBCommon.dbService.ExecuteSql("exec pr_vip_fa_plan_compute @card_type,@branch_no,@begin_date,@end_date", parm);
                            }
                        }
                        _fenxiaocomput = false;
                        dtStart = DateTime.Now;
                        LogDal.SaveLog(dtStart.ToString() + "开始计算会员分销提成:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员分销提成结束");
                    }
                }
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("计算会员分销提成出错:", LogType.Error, "许可证服务检查", "U", "", ex.Message);
            }
        }

        //计算营业员提成
        public void SaleManDeductComput()
        {
            // SaleManComputTime has the form switch/HH/mm. At the matching minute the deduction
            // procedure runs and _saleManDeductComput is cleared, so CheckMemberInfo skips this
            // job until the counter wraps. A value without two slashes throws inside the try and
            // is logged.
            string curDeductTimeValue = DBCommon.GetSystemValue_Service("SaleManComputTime", "0/00/00");

            string strDeductParam1 = curDeductTimeValue.Split('/')[0];

            string strDeductTime = "";

            try
            {
                if (strDeductParam1 == "1")
                {
                    strDeductTime = curDeductTimeValue.Split('/')[1] + "/" + curDeductTimeValue.Split('/')[2];

                    if (_saleManCoputTime == strDeductTime)
                    {
                        LogDal.SaveLog("计算营业员提成", LogType.Introduction, "定时任务", "U", "", "计算营业员提成开始");
                        DBCommon.dbService.ExecuteSql("exec pr_rm_deduct_run");
                        _saleManDeductComput = false;
                        LogDal.SaveLog("计算营业员提成", LogType.Introduction, "定时任务", "U", "", "计算营业员提成结束");
                    }
                }
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("计算营业员提成出错", LogType.Error, "定时任务", "U", "", ex.Message);
            }
        }

        //自动清理会员过期积分
        public void AutoAccClear()
        {
            // The guard is cleared on entry and restored on every exit path. auto_clear_acc has
            // the form type_months, e.g. 1_12: the type must be 1 and the months from 1 to 99
            // before the clear procedure runs. The default 0 has no underscore and returns at
            // once, and a non-numeric month count throws and is logged.
            _autoAccClear = false;
            try
            {
                //开关
                string param1 = DBCommon.GetSystemValue_Service("auto_clear_acc", "0");

                string strType = "";
                int monthCnt = 0;
                if (param1.Split('_') != null && param1.Split('_').Length == 2)
                {
                    strType = param1.Split('_')[0];
                    monthCnt = Convert.ToInt32(param1.Split('_')[1]);
                }
                else
                {
                    _autoAccClear = true;
                    return;
                }

                if (strType != "1")
                {
                    _autoAccClear = true;
                    return;
                }

                if (!(monthCnt >= 1 && monthCnt <= 99))
                {
                    LogDal.SaveLog("自动清理积分异常", LogType.Error, "定时任务", "U", "", "月份数据异常");
                    _autoAccClear = true;
                    return;
                }

                LogDal.SaveLog("自动清理积分", LogType.Introduction, "定时任务", "U", "", "自动清理积分开始");
                DBCommon.dbService.ExecuteSql("exec pr_auto_vip_acc_clear");
                LogDal.SaveLog("自动清理积分", LogType.Introduction, "定时任务", "U", "", "自动清理积分结束");
                _autoAccClear = true;
            }
            catch (Exception ex)
            {
                _autoAccClear = true;
                LogDal.SaveLog("自动清理积分出错", LogType.Error, "定时任务", "U", "", ex.Message);
            }
        }

        //计算会员消费返利
        public void VipReateComput()
        {
            // Acts only for the Version value checked here and when sale_vip_rebate is 1. Because
            // the guard is restored in finally, it is entered on every tick during the hour equal
            // to compute_time. The NOT EXISTS filter skips flows that already have a row in
            // t_vip_rebate_sale_compute.
            try
            {
                _rebatecomput = false;
                if (Gfunc.GetConfigValue("Version", "思迅eShop考拉母婴管理系统6") == "CalteNo")
                {
                    string saleVipRebate = DBCommon.GetRebateSystemValue_Service("sale_vip_rebate", "0");

                    if (saleVipRebate == "1")
                    {
                        string strComputeTime = DBCommon.GetRebateSystemValue_Service("compute_time", "0");
                        if (_vipSaleRebateComputTime == strComputeTime)
                        {
                            LogDal.SaveLog(DateTime.Now.ToString() + "计算会员消费返利-开始:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员消费返利");

                            List<string> execSql = new List<string>();
                            // Candidate flows are consumption rows dated on or after the switch's
                            // oper_date, with flow_id above the branch's rebate_break value, taken
                            // in flow_id order.
                            string strSql = @"select a.flow_id,a.flow_no,a.branch_no,a.card_id,v.card_type from t_rm_vip_acclist a
        left join t_rm_vip_info v on v.card_id=a.card_id 
		where  (a.oper_type='2' or a.oper_type='0')  
		and not exists (select 1 from t_vip_rebate_sale_compute where flow_no=a.flow_no)
        and a.ope_date>=(select oper_date from t_vip_rebate_system_set where sys_var_id='sale_vip_rebate' and branch_no='0000')
		and a.flow_id>isnull((select isnull(flow_id,0) from t_vip_rebate_system_set where sys_var_id='rebate_break' and branch_no=a.branch_no),0)
		and (oper_des='会员消费积分' or oper_des='会员消费') order by a.flow_id ";

                            DataTable dt = DBCommon.dbService.GetData(strSql);
                            foreach (DataRow dr in dt.Rows)
                            {
                                string branch_no = dr["branch_no"] == null ? "" : dr["branch_no"].ToString();
                                string flow_no = dr["flow_no"] == null ? "" : dr["flow_no"].ToString();
                                decimal flow_id = dr["flow_id"] == null ? 0 : SIString.TryDec(dr["flow_id"]);
                                string card_id = dr["card_id"] == null ? "" : dr["card_id"].ToString();
                                string card_type = dr["card_type"] == null ? "" : dr["card_type"].ToString();

                                int num = 0;
                                SqlParameter[] parm = {
                                                         new SqlParameter("@flow_no",SqlDbType.VarChar)
                                                         ,new SqlParameter("@card_id",SqlDbType.VarChar)
                                                         ,new SqlParameter("@branch_no",SqlDbType.VarChar,4)
                                                         ,new SqlParameter("@card_type",SqlDbType.VarChar,2)
                                                         ,new SqlParameter("@flow_id",SqlDbType.Decimal)
                                                         ,new SqlParameter("@num",SqlDbType.Int)
                                                     };

                                parm[0].Value = flow_no;
                                parm[1].Value = card_id;
                                parm[2].Value = branch_no;
                                parm[3].Value = card_type;
                                parm[4].Value = flow_id;
                                parm[5].Value = num;
                                parm[5].Direction = ParameterDirection.ReturnValue;

                                LogDal.SaveLog("开始计算门店为" + branch_no + "会员为" + card_id + "单号为" + flow_no + "会员消费:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员消费返利");

                                // Each qualifying flow is passed to the procedure on its own,
                                // identified by flow number, card, branch, card type and flow_id.
                                DBCommon.dbService.ExecuteSql("exec pr_vip_rebate_plan_compute_one @flow_no,@card_id,@branch_no,@card_type,@flow_id", parm);

                            }
                            LogDal.SaveLog(DateTime.Now.ToString() + "计算会员消费返利-结束:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员消费返利");

                        }
                    }
                }
                _rebatecomput = true;
            }
            catch (Exception ex)
            {
                _rebatecomput = true;
                LogDal.SaveLog("计算会员消费返利计算出错:", LogType.Error, "许可证服务检查", "U", "", ex.Message);
            }
            finally
            {
                _rebatecomput = true;
            }
        }

        //计算会员消费返利充值
        public void VipReateSave()
        {
            // rebate_time chooses how compute_date is read. In mode 0 it is the day of month, so
            // 15 runs on the 15th. In mode 1 it is the current hour. While the condition holds,
            // the job is entered on every tick, because the guard is restored in finally.
            try
            {
                _rebatesave = false;
                if (Gfunc.GetConfigValue("Version", "思迅eShop考拉母婴管理系统6") == "CalteNo")
                {
                    string curDay = DBCommon.GetRebateSystemValue_Service("compute_date", "0");
                    string rebateMode = DBCommon.GetRebateSystemValue_Service("rebate_time", "0");

                    if ((rebateMode == "0" && _vipSaleRebateSave == curDay) || (rebateMode == "1" && _vipSaleRebateComputTime == curDay))//自动计算与上传
                    {
                        LogDal.SaveLog(DateTime.Now.ToString() + "开始计算会员消费返利充值:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员消费返利充值");

                        List<string> execSql = new List<string>();

                        string strSql = @"select branch_no,card_id from t_vip_rebate_sale_compute 
		            where rebate_status='0' group by branch_no,card_id order by branch_no,card_id  ";
                        // Pending rebate rows (rebate_status 0) are grouped so that each branch
                        // and card pair is saved once.
                        DataTable dt = DBCommon.dbService.GetData(strSql);
                        foreach (DataRow dr in dt.Rows)
                        {

                            string branch_no = dr["branch_no"] == null ? "" : dr["branch_no"].ToString();
                            // Each branch and card pair gets a new sheet number for its rebate
                            // deposit before the procedure is called.
                            string inflow_no = DBCommon.GetSaleSheetNo(branch_no);
                            string card_id = dr["card_id"] == null ? "" : dr["card_id"].ToString();

                            int num = 0;
                            SqlParameter[] parm = {
                                            new SqlParameter("@branch_no",SqlDbType.VarChar),
                                             new SqlParameter("@card_id",SqlDbType.VarChar),
                                            new SqlParameter("@inflow_no",SqlDbType.VarChar,20),
                                             new SqlParameter("@num",SqlDbType.Int)
                                         };

                            parm[0].Value = branch_no;
                            parm[1].Value = card_id;
                            parm[2].Value = inflow_no;
                            parm[3].Value = num;
                            parm[3].Direction = ParameterDirection.Output;

                            LogDal.SaveLog("开始计算门店为" + branch_no + "会员为" + card_id + "会员消费返利充值:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员消费返利充值");

                            // The procedure's return value lands in the output parameter @num. A
                            // result of 0 stops the loop and leaves the remaining pairs for a
                            // later run.
                            DBCommon.dbService.ExecuteSql("exec @num = pr_vip_rebate_plan_save_one @branch_no,@card_id,@inflow_no,'1001'", parm);
                            if (parm[3].Value.ToString() == "0")
                            {
                                LogDal.SaveLog("开始计算门店为" + branch_no + "会员为" + card_id + "会员消费返利充值:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员消费返利充值失败");
                                break;
                            }//返利积分失败
                        }
                        LogDal.SaveLog(DateTime.Now.ToString() + "开始计算会员消费返利充值:", LogType.Introduction, "许可证服务检查", "U", "", "计算会员消费返利充值结束");
                    }
                }
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("计算会员消费返利充值出错:", LogType.Error, "许可证服务检查", "U", "", ex.Message);
            }
            finally
            {
                _rebatesave = true;
            }
        }

        /// <summary>
        /// 自动生成传称任务
        /// </summary>
        public void AutoGenerateScaleTask()
        {
            try
            {
                // Runs only when the current minute modulo 15 equals the random offset, four times
                // an hour: offset 7 gives minutes 7, 22, 37 and 52. Old tasks and logs are trimmed
                // before the pos_transfer_auto check, so trimming happens even when generation is
                // off.
                _autoGenerateScaleTask = false;
                //清理数据
                if (DateTime.Now.Minute % 15 != _autoGenerateScaleTaskTime)
                {
                    return;
                }

                // Each clear deletes at most 5000 rows older than 7 days, so a large backlog is
                // removed over several runs.
                if (ClearScaleTask())
                {
                    LogDal.SaveLog(DateTime.Now.ToString() + "自动清除传称任务:", LogType.Introduction, "自动生成传称任务", "U", "", "自动清除传称任务");
                }

                if (ClearScaleLog())
                {
                    LogDal.SaveLog(DateTime.Now.ToString() + "自动清除传称日志:", LogType.Introduction, "自动生成传称日志", "U", "", "自动清除传称日志");
                }

                // Generation stops here when pos_transfer_auto is 0. This reads through
                // GetSystemValue, not the GetSystemValue_Service used elsewhere.
                if (DBCommon.GetSystemValue("pos_transfer_auto", "1") == "0")
                {
                    _autoGenerateScaleTask = true;
                    return;
                }

                LogDal.SaveLog(DateTime.Now.ToString() + "开始生成传称任务:执行时间点为" + _autoGenerateScaleTaskTime, LogType.Introduction, "自动生成传称任务", "U", "", "自动生成传称任务开始");

                //抓取数据
                //当天/后一天/后第二天

                string selectsql = @"DECLARE @oper_date0 DATETIME
                                DECLARE @oper_date1 DATETIME
                                DECLARE @oper_date2 DATETIME
                                SET @oper_date0 = CONVERT(VARCHAR, DATEADD(DAY,0, GETDATE()),23)
                                SET @oper_date1 = CONVERT(VARCHAR, DATEADD(DAY,1, GETDATE()),23)
                                SET @oper_date2 = CONVERT(VARCHAR, DATEADD(DAY,2, GETDATE()),23)
                                SELECT * FROM t_rm_plan_master m WHERE 1=1
                                AND (vip_type LIKE '%ALL%') AND rule_no='PS'
                                AND((
                                --当天
                                -- 非时段促销只需要判断起、止、终止日期当日条件即可
                                -- 时段促销则需要判断起止时间段范围，以及终止日期当日条件
                                (approve_flag = '1' AND @oper_date0 BETWEEN CONVERT(VARCHAR,begin_date,23) AND CONVERT(VARCHAR,end_date,23))
                                -- 终止单据
                                OR (CONVERT(VARCHAR,stop_date,23)=@oper_date0 OR CONVERT(VARCHAR,partstop_date,23)=@oper_date0)
                                )
                                OR(
                                --后一天
                                -- 非时段促销只需要判断起、止、终止日期当日条件即可
                                -- 时段促销则需要判断起止时间段范围，以及终止日期当日条件
                                    (approve_flag = '1' AND @oper_date1 BETWEEN CONVERT(VARCHAR,begin_date,23) AND CONVERT(VARCHAR,end_date,23))
                                -- 终止单据
                                OR (CONVERT(VARCHAR,stop_date,23)=@oper_date1 OR CONVERT(VARCHAR,partstop_date,23)=@oper_date1)
                                )
                                OR(
                                --后两天
                                -- 非时段促销只需要判断起、止、终止日期当日条件即可
                                -- 时段促销则需要判断起止时间段范围，以及终止日期当日条件
                                    (approve_flag = '1' AND @oper_date2 BETWEEN CONVERT(VARCHAR,begin_date,23) AND CONVERT(VARCHAR,end_date,23))
                                -- 终止单据
                                OR (CONVERT(VARCHAR,stop_date,23)=@oper_date2 OR CONVERT(VARCHAR,partstop_date,23)=@oper_date2)
                                ))";

                // Picks PS plans for all VIP types that are approved and active today, tomorrow or
                // the day after, or that are stopped or partly stopped on one of those days. Dates
                // are compared as yyyy-mm-dd strings (style 23).
                DataTable dt = DBCommon.dbService.GetData(selectsql);
                foreach (DataRow row in dt.Rows)
                {
                    var plan_no = SIString.TryStr(row["plan_no"]);
                    var rule_no = SIString.TryStr(row["rule_no"].ToString());
                    var begin_date = SIString.TryDateTime(row["begin_date"].ToString());
                    var end_date = SIString.TryDateTime(row["end_date"].ToString());
                    var stop_date = SIString.TryDateTime(row["stop_date"].ToString());
                    var partstop_date = SIString.TryDateTime(row["partstop_date"].ToString());

                    string valid_type = "0";
                    DateTime now = DateTime.Now;
                    // A stop date or a partial stop date adds its own task, with valid_type 2 or
                    // 3, in addition to the start and end tasks below.
                    if (stop_date != null)
                    {
                        valid_type = "2";
                        GenerateScaleTask(plan_no, rule_no, stop_date, valid_type);
                    }

                    if (partstop_date != null)
                    {
                        valid_type = "3";
                        GenerateScaleTask(plan_no, rule_no, partstop_date, valid_type);
                    }

                    // A plan that begins at 00:00:00 and ends at 23:59:59 counts as whole-day and
                    // gets tasks at its real begin and end moments. Otherwise the begin and end
                    // times of day are applied to today's date. A null begin or end date throws
                    // and ends the loop for all remaining plans.
                    if (begin_date.Value.ToString("HHmmss") == "000000" && end_date.Value.ToString("HHmmss") == "235959")
                    {
                        valid_type = "0";
                        GenerateScaleTask(plan_no, rule_no, begin_date, valid_type);

                        valid_type = "1";
                        GenerateScaleTask(plan_no, rule_no, end_date, valid_type);
                    }
                    else
                    {
                        // Example: begin 08:30:00 and end 20:00:00 give tasks today at 08:30 and
                        // 20:00, whatever the plan's own dates are.
                        var start = now.Date.AddHours(begin_date.Value.Hour).AddMinutes(begin_date.Value.Minute).AddSeconds(begin_date.Value.Second);
                        valid_type = "0";
                        GenerateScaleTask(plan_no, rule_no, start, valid_type);

                        var end = now.Date.AddHours(end_date.Value.Hour).AddMinutes(end_date.Value.Minute).AddSeconds(end_date.Value.Second);
                        valid_type = "1";
                        GenerateScaleTask(plan_no, rule_no, end, valid_type);
                    }
                }

                LogDal.SaveLog(DateTime.Now.ToString() + "开始生成传称任务:", LogType.Introduction, "自动生成传称任务", "U", "", "自动生成传称任务结束");
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("自动生成传称任务出错:", LogType.Error, "自动生成传称任务", "U", "", ex.Message);
            }
            finally
            {
                _autoGenerateScaleTask = true;
            }
        }

        /// <summary>
        /// Returns true only when at least one row was deleted, and the caller logs only in that
        /// case.
        /// </summary>
        static bool ClearScaleTask()
        {
            string strSql = "DELETE TOP(5000) FROM t_cm_scale_trans_task WHERE valid_date < DATEADD(DAY,-7,GETDATE())";
            var result = DBCommon.dbService.ExecuteSql(strSql);
            return result > 0;
        }

        static bool ClearScaleLog()
        {
            string strSql = "DELETE TOP(5000) FROM t_cm_scale_trans_log WHERE oper_date < DATEADD(DAY,-7,GETDATE())";
            var result = DBCommon.dbService.ExecuteSql(strSql);
            return result > 0;
        }

        /// <summary>
        /// Inserts a task only when no row with the same trans_no, sheet_no and valid_date exists,
        /// so runs every 15 minutes do not duplicate tasks. rule_no is stored as trans_no and
        /// plan_no as sheet_no. Returns true when a row was inserted.
        /// </summary>
        static bool GenerateScaleTask(string plan_no, string rule_no, DateTime? valid_date, string valid_type)
        {
            SqlParameter[] pars ={
                                         new SqlParameter("@trans_no",SqlDbType.VarChar,4)
                                         ,new SqlParameter("@sheet_no",SqlDbType.VarChar)
                                         ,new SqlParameter("@valid_date",SqlDbType.DateTime)
                                         ,new SqlParameter("@valid_type",SqlDbType.Char,1)
                                     };
            pars[0].Value = rule_no;
            pars[1].Value = plan_no;
            pars[2].Value = valid_date;
            pars[3].Value = valid_type;

            string strSql = @"if not exists(select 1 from t_cm_scale_trans_task where trans_no=@trans_no and sheet_no=@sheet_no and valid_date=@valid_date)
                                        insert into t_cm_scale_trans_task (trans_no,sheet_no,valid_date,valid_type,memo,oper_date) values (@trans_no,@sheet_no,@valid_date,@valid_type,'',GETDATE())";

            var result = DBCommon.dbService.ExecuteSql(strSql, pars);
            return result > 0;
        }

        //检查证书设置
        public void AutoCheckEShopCertificate()
        {
           
            // LockServiceName names a Windows service, which is started when it is not Running.
            // ServiceController.Start does not wait for the service to reach Running, so the log
            // records only that a start was requested. Errors, such as a name that matches no
            // service, are logged as warnings.
            string serviceName = Gfunc.GetConfigValue("LockServiceName","");
            try
            {

                #region 常规版 服务检查
                if (string.IsNullOrEmpty(serviceName))
                {
                    LogDal.SaveLog("监控服务自动检查思迅eShop系统许可证服务状态 检查前状态：许可服务配置信息缺失", LogType.Warning, "许可证服务检查", "U", "", "eShop监控服务");
                }
                else
                {
                    ServiceController con = new ServiceController(serviceName);
                    if (con.Status == ServiceControllerStatus.Running)
                    {
                        LogDal.SaveLog(string.Format("监控服务自动检查思迅eShop系统许可证服务【{0}】状态 检查前状态：已开启 操作：无操作", serviceName), LogType.Warning, "许可证服务检查", "U", "", "eShop监控服务");
                    }
                    else
                    {
                        con.Start();
                        LogDal.SaveLog(string.Format("监控服务自动检查思迅eShop系统许可证服务【{0}】状态 检查前状态：关闭 操作：自动开启", serviceName), LogType.Warning, "许可证服务检查", "U", "", "eShop监控服务");

                    }
                }
              #endregion

            }
            catch (Exception ex)
            {
                LogDal.SaveLog(string.Format("监控服务自动检查思迅eShop系统许可证服务【{0}】状态出现错误，错误原因：{1}", serviceName, ex.Message), LogType.Warning, "许可证服务检查", "U", "", "eShop监控服务");
            }
        }

        //检查流水储值数据完善
        public void SaveModify()
        {
            // Finds stored-value card payments in t_rm_payflow that have no matching
            // t_rm_vip_savelist row. It then builds the missing savelist row and a corrected card
            // balance for each. All statements are collected first and passed together to
            // ExecuteSqlTran after the loop.
            try
            {
                if (!_saveCard) return;

                bool isFirst = true;

                // The marker file sets the scan window. On the first run the file is absent, so
                // the scan starts from a fixed early date and the file is created; after that only
                // the last 7 days are scanned.
                string jugleFilePath = System.AppDomain.CurrentDomain.BaseDirectory + "\\" + "Jugle.txt";
                if (File.Exists(jugleFilePath))//判断是否存在
                {
                    isFirst = false;
                }
                else
                {
                    File.CreateText(jugleFilePath);
                }

                //检查储值卡充值、付款是否存在异常情况
                List<string> tran_data = new List<string>();

                List<string> monitorList = new List<string>();

                // Only payments with pay_way SAV and a memo starting with the card-payment prefix
                // are considered. A savelist row counts as matching only if it falls within the
                // same date window.
                string selectsql = "select a.flow_no,left(a.branch_no,4) as branch_no,a.pay_amount,b.card_id,b.card_no,a.oper_date,a.oper_id,b.card_type,a.sell_way,a.com_no " +
                       "from t_rm_payflow a  inner join t_rm_vip_info b on a.pay_card=b.card_id left outer join t_rm_vip_savelist c on a.flow_no=c.flow_no " +
                       " and c.ope_date>" + (isFirst == true ? "'2014-08-15' " : "CONVERT(varchar(10),dateadd(d,-7,GETDATE()),121) ") +
                       "where a.pay_way='SAV' and ISNULL(c.flow_no,'')='' and a.oper_date>" +
                       (isFirst == true ? "'2014-08-15'" : "CONVERT(varchar(10),dateadd(d,-7,GETDATE()),121)") + " and a.memo like '储值卡付款%' ";

                DataTable dt = DBCommon.dbService.GetData(selectsql);
                if (dt.Rows.Count > 0)
                {
                    //计算所有会员的储值卡数据，包括增加和消费储值卡的
                    Dictionary<string, decimal> cardTransData = new Dictionary<string, decimal>();
                    // cardTransData accumulates, per card, the signed total of the missing
                    // payments seen so far: sell_way B counts as a return (negative), anything
                    // else as spending (positive).
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (cardTransData.ContainsKey(dr["card_id"].ToString()) == false)
                        {
                            cardTransData.Add(dr["card_id"].ToString(), (dr["sell_way"].ToString() != "B" ? Convert.ToDecimal(dr["pay_amount"].ToString()) : (-Convert.ToDecimal(dr["pay_amount"].ToString()))));
                        }
                        else
                        {
                            //已存在进行累加
                            decimal curMoney = cardTransData[dr["card_id"].ToString()] + (dr["sell_way"].ToString() != "B" ? Convert.ToDecimal(dr["pay_amount"].ToString()) : (-Convert.ToDecimal(dr["pay_amount"].ToString())));
                            cardTransData.Remove(dr["card_id"].ToString());
                            cardTransData.Add(dr["card_id"].ToString(), curMoney);
                        }

                        decimal residual_amt = 0;
                        //获取会员当前余额
                        DataTable residual_amtData = DBCommon.dbService.GetData("select dbo.fn_get_residual_amt(residual_amt) from t_rm_vip_info where card_id=@card_id ", new SqlParameter[] { new SqlParameter("@card_id", dr["card_id"].ToString()) });
                        if (residual_amtData.Rows.Count > 0)
                        {
                            // The stored balance does not change until the batches run, so
                            // subtracting the running total gives the balance after every missing
                            // row seen so far. Example: balance 100 with missing payments of 10
                            // and then 20 gives 90 for the first row and 70 for the second.
                            residual_amt = Convert.ToDecimal(residual_amtData.Rows[0][0].ToString()) - ((cardTransData[dr["card_id"].ToString()]));

                            //update数据
                            StringBuilder sb = new StringBuilder();
                            sb.Append(" declare @remain_amt decimal(16,2) ");
                            // @remain_amt is computed when each batch executes, from the balance
                            // already updated by earlier batches. With the example above this
                            // gives 100 − 10 = 90 and then 90 − 20 = 70, matching residual_amt.
                            // The amount uses InvariantCulture so the decimal point survives any
                            // locale.
                            sb.Append(" set @remain_amt=((select top 1 dbo.fn_get_residual_amt( residual_amt) from t_rm_vip_info where card_id='" + SqlLiteral(dr["card_id"]) + "')" + (dr["sell_way"].ToString() == "B" ? "+" : "-") + Convert.ToDecimal(dr["pay_amount"].ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
                            sb.Append(" insert into t_rm_vip_savelist(card_id,card_no,card_type,branch_no,flow_no,db_flag,consum_amt,remain_amt,oper_des,oper_type,oper_id,ope_date,memo) ");
                            // Returns (B) are written with db_flag -1 and oper_type 4, and
                            // spending with db_flag 1 and oper_type 5. The memo marks each row as
                            // an automatic repair.
                            sb.Append(" values('" + SqlLiteral(dr["card_id"]) + "','" + SqlLiteral(dr["card_no"]) + "','" + SqlLiteral(dr["card_type"]) + "','" + SqlLiteral(dr["branch_no"]) + "','" + SqlLiteral(dr["flow_no"]) + "','" + (dr["sell_way"].ToString() == "B" ? "-1" : "1") +
                                        "','" + SqlLiteral(dr["pay_amount"]) + "',@remain_amt,'" + (dr["sell_way"].ToString() == "B" ? "储值卡金额返还" : "储值卡消费") + "','" + (dr["sell_way"].ToString() == "B" ? "4" : "5") +
                                        "','" + SqlLiteral(dr["oper_id"]) + "','" + SqlLiteral(dr["oper_date"]) + "','自动修复') ");
                            // The new balance is stored through SIString.SaveEncrypt and read back
                            // through dbo.fn_get_residual_amt.
                            sb.Append(" update t_rm_vip_info set residual_amt='" + SqlLiteral(SIString.SaveEncrypt(residual_amt.ToString())) + "' where card_id='" + SqlLiteral(dr["card_id"]) + "' ");
                            tran_data.Add(sb.ToString());

                            // balanceCnt adds this row's amount back only for the log message,
                            // giving the balance before this row: 70 + 20 = 90.
                            string balanceCnt = (residual_amt + (dr["sell_way"].ToString() != "B" ? Convert.ToDecimal(dr["pay_amount"].ToString()) : (-Convert.ToDecimal(dr["pay_amount"].ToString())))).ToString();
                            monitorList.Add("表t_rm_payflow中记录com_no:" + dr["com_no"].ToString() + " flow_no:" + dr["flow_no"].ToString() + "数据缺少对应t_rm_vip_savelist表流水数据，增加对应t_rm_vip_savelist表流水数据，修改对应会员card_id:" + dr["card_id"].ToString() + "余额，修改前余额：" + balanceCnt + " 修改后余额：" + residual_amt.ToString());
                        }
                    }

                    //执行数据添加/修改
                    DBCommon.dbService.ExecuteSqlTran(tran_data);

                    //记录下修改的监控记录
                    foreach (var monitor in monitorList)
                    {
                        // One log entry per repaired payment, written after the batch call, with
                        // the before and after balances.
                        LogDal.SaveLog("储值数据检查监控内容:" + monitor.ToString(), LogType.Warning, "储值数据修复", "U", "", "eShop监控服务");
                    }
                }

            }
            catch (Exception ex)
            {
                LogDal.SaveLog("储值数据检查监控出现错误:" + ex.Message, LogType.Warning, "储值数据修复", "U", "", "eShop监控服务");
            }
        }

        /// <summary>
        /// Turns a value into text for a quoted SQL literal. Null becomes empty and each single
        /// quote is doubled, so ab'c becomes ab''c.
        /// </summary>
        private static string SqlLiteral(object value)
        {
            return (value == null ? "" : value.ToString()).Replace("'", "''");
        }

        //检查机构价格
        public void BranchPirceMoify()
        {
            try
            {
                if (!_branchPrice) return;
                // The check counts branches with a four-character branch_no and lists the items
                // whose number of branch price rows differs from that count.
                string sql = "";
                //下面的查询语句用民俗法： 如果全国机构数为cnt， t_pc_branch_price中机构与商品个数为cnt， 则正常
                sql = @" DECLARE @cnt int
                            SELECT @cnt = COUNT(1) FROM t_bd_branch_info WHERE len(branch_no) = 4
                            SELECT item_no
                            FROM t_bd_item_info a
                            WHERE @cnt <> (SELECT COUNT(1) FROM t_pc_branch_price b, t_bd_branch_info c WHERE b.item_no = a.item_no AND b.branch_no = c.branch_no) ";

                DataTable dt = DBCommon.dbService.GetData(sql);


                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        StringBuilder strSql = new StringBuilder();
                        // When any item is listed, one insert adds a price row, copied from the
                        // item, for every missing item and branch pair whose branch trade_type is
                        // 0, 1, 2, 3 or 8. Insert errors are logged separately from query errors.
                        strSql.Append(@"insert t_pc_branch_price (branch_no,item_no,price, base_price,sale_price,vip_price,scheme_price,vip_price2,vip_price3,
	                          vip_price4,vip_price5,price_list,sale_flag,base_price1, base_price2, base_price3, base_price4, base_price5, base_price6, base_price7, base_price8)
                           select b.branch_no ,a.item_no,a.price,a.base_price,a.sale_price,a.vip_price,a.scheme_price,a.vip_price2,a.vip_price3,
		                          a.vip_price4,a.vip_price5,'111111111','0',base_price1, base_price2, base_price3, base_price4, base_price5, base_price6, base_price7, base_price8
	                        from t_bd_item_info a,  t_bd_branch_info b 
                           where b.trade_type in ('0','1', '2', '3', '8')
	                         and not exists (select 1 from t_pc_branch_price c where c.branch_no = b.branch_no and c.item_no = a.item_no)");

                        int count = DBCommon.dbService.ExecuteSql(strSql.ToString());

                        LogDal.SaveLog("机构价格不完善检查:共修复" + count.ToString() + "条数据", LogType.Warning, "机构价格修复", "U", "", "eShop监控服务");

                    }
                    catch (Exception ex)
                    {
                        LogDal.SaveLog("机构价格不完善检查出现错误:" + ex.Message, LogType.Warning, "机构价格修复", "U", "", "eShop监控服务");
                    }
                }

            }
            catch (Exception ex)
            {
                LogDal.SaveLog("机构价格检查监控出现错误:" + ex.Message, LogType.Warning, "机构价格修复", "U", "", "eShop监控服务");
            }
        }

        //临时单号修复
        public void TempSheetMoify()
        {
            // Deletes detail rows of TM-prefixed sheets whose embedded date is more than 7 days
            // old. The date is taken as the first six of the last ten characters of sheet_no and
            // converted by SQL Server.
            if (!_tempSheet) return;
            try
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append(" delete from t_pm_sheet_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");
                strSql.Append(" delete from t_wm_sheet_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");
                strSql.Append(" delete from t_im_sheet_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");
                strSql.Append(" delete from t_im_check_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");
                strSql.Append(" delete from t_pc_price_flow_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");
                strSql.Append(" delete from t_fm_charge_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");
                strSql.Append(" delete from t_fm_recpay_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");
                strSql.Append(" delete from t_im_comb_split_detail where sheet_no like 'TM%' AND Datediff(day,convert(datetime,LEFT(RIGHT(sheet_no,10),6)),getdate())>7");

                // All eight deletes run as one batch. The log line states the cutoff date but not
                // the returned count.
                int count = DBCommon.dbService.ExecuteSql(strSql.ToString());

                DateTime dt = DateTime.Now.AddDays(-7);
                LogDal.SaveLog("清理临时单号数据修复成功,清理数据(采购，批发，库存，调价，费用结算及组合拆分单)为" + dt.ToString("yyyy-MM-dd") + "以前的临时单号数据", LogType.Warning, "临时单号修复", "U", "", "eShop监控服务");

            }
            catch (Exception ex)
            {
                LogDal.SaveLog("清理临时单号数据出现错误:" + ex.Message, LogType.Warning, "临时单号修复", "U", "", "eShop监控服务");
            }
        }

        //进销存日结表中存在延期上传的情况进行了期初期末值重算（汇总的方式进行重算，速度较快）
        public void JXCDaySumMoify()
        {
            try
            {
                if (!_autoJXCDaySum) return;

                string sql = "";

                // Pending rerun requests (runflag 0) are read, keeping the earliest date per
                // branch and item. The list only decides whether to act and what to log.
                sql = @"select a.branch_no,ltrim(a.item_no) as item_no,min(a.oper_date) as oper_date
                            from t_sys_modifydaysum a
                            where a.runflag='0'
                            group by a.branch_no,a.item_no
                            order by a.branch_no ";

                DataTable dt = DBCommon.dbService.GetData(sql);

                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        // The procedure does the recalculation itself. The list read before it is
                        // what gets logged afterwards.
                        DBCommon.dbService.RunProcedureWithTrans("pr_da_jxc_daysum_rerun");
                        LogDal.SaveLog("对日进销存表中存在延期上传的情况进行了期初期末值重算成功!", LogType.Warning, "日进销存表修复", "U", "", "eShop监控服务");

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            LogDal.SaveLog("机构[" + dt.Rows[i]["branch_no"].ToString().Trim() + "]下对商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]从" + dt.Rows[i]["oper_date"] + "开始进行了进销存日结表中期初期末值进行了重算！", LogType.Warning, "日进销存表修复", "U", "", "eShop监控服务");
                        }

                    }
                    catch (Exception ex)
                    {
                        LogDal.SaveLog("对日进销存表中存在延期上传的情况进行了期初期末值重算出现错误:" + ex.Message, LogType.Warning, "日进销存表修复", "U", "", "eShop监控服务");
                    }
                }

            }
            catch (Exception ex)
            {
                LogDal.SaveLog("对日进销存表中存在延期上传的情况进行了期初期末值重算出现错误:" + ex.Message, LogType.Warning, "日进销存表修复", "U", "", "eShop监控服务");
            }
        }

        /// <summary>
        /// PLUS会员到期自动降级
        /// </summary>
        public void PlusVipAutoDowngrade()
        {
            // Logged on every call, including the calls that skip.
            LogDal.SaveLog("PLUS会员到期自动降级：Internal=" + _plusDowngradeCount.ToString(), LogType.Introduction, "定时任务", "U", "", "PLUS会员到期自动降级");

            // Trace: count 0 runs and leaves 1; counts 1 to 29 skip and step up to 30; count 30
            // runs again. One run happens in every 30 calls.
            if (_plusDowngradeCount % _plusDowngradeInterval != 0) { _plusDowngradeCount++; return; };

            // plus_auto_vip_type has the form switch/type. A value without a slash throws on the
            // next lines, before the try, which ends the caller's tick.
            string curSetValue = DBCommon.GetSystemValue_Service("plus_auto_vip_type", "1/1");
            string plusAutoIsDowngrade = curSetValue.Split('/')[0];
            string plusAutoType = curSetValue.Split('/')[1];

            try
            {
                if (plusAutoIsDowngrade == "1" && plusAutoType == "1")
                {
                    LogDal.SaveLog("PLUS会员到期自动降级开始", LogType.Introduction, "定时任务", "U", "", "PLUS会员到期自动降级");
                    // The procedure runs only if it exists in the database, so a missing procedure
                    // is skipped without error.
                    DBCommon.dbService.ExecuteSql(@"IF EXISTS ( SELECT 1 FROM sysobjects WHERE type = 'P' AND id = OBJECT_ID('pr_plus_downgrade_run') )
                                                            exec pr_plus_downgrade_run");
                    LogDal.SaveLog("PLUS会员到期自动降级结束", LogType.Introduction, "定时任务", "U", "", "PLUS会员到期自动降级");
                }

            }
            catch (Exception ex)
            {
                LogDal.SaveLog("PLUS会员到期自动降级出错：" + ex.Message, LogType.Error, "定时任务", "U", "", "PLUS会员到期自动降级");
            }
            // Reset to 0 and then incremented, leaving 1, so the next run comes 30 calls later.
            _plusDowngradeCount = 0;
            _plusDowngradeCount++;
        }

        /// <summary>
        /// 会员成长值返利计算
        /// </summary>
        public void VipAccRebateCompute()
        {
            // Same pattern as SaleManDeductComput, reading vipacc_rebate_auto. After a run the
            // guard stays false until the tick counter wraps.
            string curRoyaltyTimeValue = DBCommon.GetSystemValue_Service("vipacc_rebate_auto", "0/00/00"); ;
            string open = curRoyaltyTimeValue.Split('/')[0];

            try
            {
                if (open == "1")
                {
                    string curTime = curRoyaltyTimeValue.Split('/')[1] + "/" + curRoyaltyTimeValue.Split('/')[2];

                    if (_vipAccRebateComputeTime == curTime)
                    {
                        LogDal.SaveLog("会员成长值返利计算开始", LogType.Introduction, "定时任务", "U", "", "会员成长值返利计算");
                        DBCommon.dbService.ExecuteSql("exec pr_vip_acc_rebate_compute");
                        _vipAccRebateCompute = false;
                        LogDal.SaveLog("会员成长值返利计算结束", LogType.Introduction, "定时任务", "U", "", "会员成长值返利计算");
                    }
                }
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("会员成长值返利计算出错：" + ex.Message, LogType.Error, "定时任务", "U", "", "会员成长值返利计算");
            }
        }

        /// <summary>
        /// 营销员奖励计算
        /// </summary>
        public void VipRewardComputeTask(string curTime)
        {
            // Runs pr_vip_deduct_task, if it exists, in the minute matching reward_compute_task
            // (switch/HH/mm, off by default). h starts with a placeholder and is replaced by the
            // configured time when the switch is on.
            string ex = string.Empty;
            string curRoyaltyTimeValue = "0/00/00";
            string de = "0";
            string h = "02/00";

            string sql = "IF OBJECT_ID('pr_vip_deduct_task', 'P') IS NOT NULL exec pr_vip_deduct_task";

            try
            {
                curRoyaltyTimeValue = DBCommon.GetSystemValue_Service("reward_compute_task", "0/00/00");
                de = curRoyaltyTimeValue.Split('/')[0];
                if (de == "1")
                {
                    string curTime2 = curRoyaltyTimeValue.Split('/')[1] + "/" + curRoyaltyTimeValue.Split('/')[2];
                    h = curTime2;
                    if (curTime == curTime2)
                    {
                        DBCommon.dbService.ExecuteSql(sql);
                    }
                }
            }
            catch (Exception err)
            {
                ex = string.Format("{0}", err.ToString());
            }
            finally
            {
                // Logs only when an error occurred or the job was due this minute. Ticks that are
                // enabled but not due, and ticks that are disabled, log nothing.
                if (!(string.IsNullOrEmpty(ex) && (de != "1" || curTime != h)))
                {
                    LogDal.SaveLog(string.Format("每天{0}自动计算营销员奖励数据。{1}", h, ex), LogType.Introduction, "定时任务", "U", "", "自动计算营销员奖励数据");
                }
            }
        }
        /// <summary>
        /// 会员个性组计算
        /// </summary>
        public void VipGroupComputeTask(string curTime)
        {
            // Differs from the reward task only in its procedure and its default
            // group_compute_task of 1/03/30, so it is on at 03:30 when the setting is missing.
            string ex = string.Empty;
            string curRoyaltyTimeValue = "0/00/00";
            string de = "1";
            string h = "03/30";

            string sql = "IF OBJECT_ID('pr_vip_marketing_group_compute', 'P') IS NOT NULL exec pr_vip_marketing_group_compute @group_no=0,@oper_id='1001'";

            try
            {
                curRoyaltyTimeValue = DBCommon.GetSystemValue_Service("group_compute_task", "1/03/30");
                de = curRoyaltyTimeValue.Split('/')[0];
                if (de == "1")
                {
                    string curTime2 = curRoyaltyTimeValue.Split('/')[1] + "/" + curRoyaltyTimeValue.Split('/')[2];
                    h = curTime2;
                    if (curTime == curTime2)
                    {
                        DBCommon.dbService.ExecuteSql(sql);
                    }
                }
            }
            catch (Exception err)
            {
                ex = string.Format("{0}", err.ToString());
            }
            finally
            {
                if (!(string.IsNullOrEmpty(ex) && (de != "1" || curTime != h)))
                {
                    LogDal.SaveLog(string.Format("每天{0}自动计算个性组数据。{1}", h, ex), LogType.Introduction, "定时任务", "U", "", "自动计算个性组数据");
                }
            }
        }

        /// <summary>
        /// 自动分配营销员
        /// </summary>
        public void VipSaleManAssignTask(string curTime)
        {
            // Uses the fixed time 00/00, so the allocation procedure runs in the midnight minute.
            // The log is written then or after an error.
            string ex = string.Empty;
            string h = "00/00";

            string sql = "IF OBJECT_ID('pr_vip_alloc_sale_run', 'P') IS NOT NULL exec pr_vip_alloc_sale_run";

            try
            {
                if (curTime == h)
                {
                    DBCommon.dbService.ExecuteSql(sql);
                }
            }
            catch (Exception err)
            {
                ex = string.Format("{0}", err.ToString());
            }
            finally
            {
                if (!(string.IsNullOrEmpty(ex) && curTime != h))
                {
                    LogDal.SaveLog(string.Format("每天{0}点整自动分配营销员。{1}", h, ex), LogType.Introduction, "定时任务", "U", "", "自动分配营销员");
                }
            }
        }
    }
}
