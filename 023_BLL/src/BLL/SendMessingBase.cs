/*
 * Runs the message jobs of one product on four System.Timers timers. The constructor copies the
 * product's connection and send settings into GlobalVar and builds the send service with a
 * callback that can stop or start timers by name. Start loads the settings and hangs each job on
 * its timer through Guard. Guard runs every job of every timer under one lock and logs a failure
 * instead of letting it stop the chain. On the main timer, BeginRound and EndRound bracket the
 * jobs. The first disables the timer and reloads the settings, the last re-enables it, so the next
 * interval counts from the end of a round.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Timers;
using Model;

namespace BLL
{
    /// <summary>
    /// Base of the product classes: the settings, the send service and the timers whose Elapsed events run the
    /// message jobs. Each job is a virtual handler that the product classes override; a job a product does not
    /// override does nothing. As in the older program, the main timer runs every auto_time minutes (5 when unset)
    /// and is off while a round runs; the decision-maker timer runs every minute, the marketing timer every 15
    /// minutes, and the monitor timer (upload at set hours, site heartbeat) every 10 minutes.
    /// </summary>
    public abstract class SendMessingBase
    {
        public DataOfSqlServer DataBll;
        /// <summary>
        /// Refilled by GetMessageInfo at every main round; the product jobs read their send times
        /// and windows from it.
        /// </summary>
        public MessageInfoAuto MessageAutoModel = new MessageInfoAuto();
        /// <summary>
        /// The SMS account of the last load that reached it; a load that returns false earlier
        /// leaves it unchanged.
        /// </summary>
        public MessageAgent MessageAgentModel = new MessageAgent();
        public BaseSendMessageService sendMgService;
        public ProductDataInfo ProductModel;
        public SendMessage sendMessage;
        /// <summary>
        /// Wraps SetTimer and is handed to the send service, so that service can stop or start a
        /// timer by its field name.
        /// </summary>
        public ErrorClass ErrorTimerCanllbak;

        /// <summary>
        /// The main timer; its jobs run in the order Start subscribes them.
        /// </summary>
        public Timer _myTimer = new Timer();
        public Timer _myJugleTimer = new Timer();
        public Timer _lsMarkTimer = new Timer();
        public Timer _monitorTimer = new Timer();

        /// <summary>
        /// Set by a job that failed: the main timer is started again at the end of the round.
        /// </summary>
        public bool IsStart;
        public bool IsStartju;
        public bool IsStratLa;

        /// <summary>
        /// Shared by every Guard wrapper, so no two jobs ever run at once, even from different
        /// timers. A marketing job that fires mid-round waits for the main job in progress.
        /// </summary>
        private readonly object lockobj = new object();

        public SendMessingBase(ProductDataInfo p)
        {
            ProductModel = p;
            // Instance and port are joined by a comma, e.g. ExampleName "SRV" and DBPort "1433"
            // give "SRV,1433"; with no port only the instance name is used. GlobalVar is static,
            // so a later instance overwrites these values.
            GlobalVar.ServerName = string.IsNullOrEmpty(p.DBPort) ? p.ExampleName : p.ExampleName + "," + p.DBPort;
            GlobalVar.DataBase = p.DBName;
            GlobalVar.DbLogin = p.Account;
            GlobalVar.DbPassword = p.Password;
            GlobalVar.AppCode = p.Product;
            GlobalVar.AppName = p.ProductName;
            // Not given at start (Program passes only the connection and product): the send settings of the
            // database, as the older program reads them.
            if (string.IsNullOrEmpty(p.SendType))
            {
                p.SendType = SIGfunc.GetSysParm("send_type", "0");
                // Only the text "1" turns OnlySendWx on. Both values are read only when SendType
                // came in empty, so a caller that sets SendType must set OnlySendWx as well.
                p.OnlySendWx = SIGfunc.GetSysParm("onlySendWx", "0") == "1";
            }
            GlobalVar.SendType = p.SendType;
            GlobalVar.OnlySendWx = p.OnlySendWx;

            // SetTimer must exist before the send service is built, because the service receives
            // this callback in its constructor.
            ErrorTimerCanllbak = new ErrorClass(SetTimer);
            DataBll = new DataOfSqlServer();
            sendMgService = new BaseSendMessageService(ErrorTimerCanllbak);
            sendMessage = new SendMessage();
        }

        /// <summary>
        /// Reads the settings and starts the timers.
        /// </summary>
        public void Start()
        {
            // Runs once per Start, before the first settings load and before any timer starts.
            DataBll.UpdatePreviouslyMessageToSent();
            GetMessageInfo();
            // An auto_time of 0 or less, which is also the value when no settings row was found,
            // falls back to 5. For example, auto_time 3 gives an interval of 180000 ms below.
            int iMinute = MessageAutoModel.auto_time > 0 ? MessageAutoModel.auto_time : 5;
            ErrorLog.WriteOtherLog("main_run", string.Format("启动短信|微信业务处理流程，每【{0}】分钟执行一次 时间：{1}" + Environment.NewLine, iMinute, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

            // This order is the run order: Elapsed invokes its handlers one after another on one
            // thread, BeginRound first and EndRound last. A job added between them joins every
            // main round; a job left out never runs on this timer.
            ElapsedEventHandler[] jobs =
            {
                BeginRound,
                vip_CardLowerAmountSend, vip_CheckConsumptionSend, vip_GountConsumptionSend,
                vip_DepositSend, vip_PickGoodsSend, vip_RenturnGoodsSend,
                vip_BirthdaySend, vip_BabyBirthdaySend, vip_PlusBirthdaySend,
                vip_CumulativeIntegralSend, vip_SurplusIntegralSend, VipBonusPointsSendMessage,
                vip_CardConsumptionSend, vip_RechargeSend, vip_CountRechargeSend, VipJiciPackageRechargeSendMessage, SendMessageVipFaPlan,
                vip_NewEstablish, vip_UpgradeSend, vip_RevaluationRebateSend, vip_MarkingGivemoney,
                vip_CouponSend, vip_GiftExchangeSend, vip_VoucherDaySend, vip_OverdaySend, vip_SavOverdaySend,
                PlusVipBuySendMessage, PlusVipFrontDaySendMessage, vip_PlusRebateSend,
                vip_sendMessageToCustomerPartVipItemInstructions, vip_PurchaseItemDaySend, vip_AppointmentSend,
                VipStoredExpireWarnSendMessage, SpecialInfo, Timing_Clearance,
                EndRound
            };
            foreach (ElapsedEventHandler job in jobs)
            {
                // Each job is wrapped separately, so a throwing job is caught in its own wrapper
                // and the next handler still runs.
                _myTimer.Elapsed += Guard(job);
            }
            // Minutes to milliseconds, e.g. 5 gives 300000.
            _myTimer.Interval = 60000 * iMinute;
            _myTimer.Start();

            // Runs every minute whatever the main round's enabled state is, but still waits on the
            // shared lock.
            _myJugleTimer.Elapsed += Guard(SendMessageToDecisionMaker);
            _myJugleTimer.Interval = 1000 * 60 * 1;
            _myJugleTimer.Start();

            // These four run in this order every 15 minutes.
            _lsMarkTimer.Elapsed += Guard(vip_MarketingBusiness);
            _lsMarkTimer.Elapsed += Guard(SendMessageToLsMark);
            _lsMarkTimer.Elapsed += Guard(vip_AccurateMarking);
            _lsMarkTimer.Elapsed += Guard(BabyMarktingSentGift);
            _lsMarkTimer.Interval = 60000 * 15;
            _lsMarkTimer.Start();

            // Upload, then heartbeat, every 10 minutes.
            _monitorTimer.Elapsed += Guard(UploadMonitorMessage);
            _monitorTimer.Elapsed += Guard(HeartCheckInSiteManage);
            _monitorTimer.Interval = 60000 * 10;
            _monitorTimer.Start();
        }

        public void Stop()
        {
            // Stopping does not wait for a job already running; that job finishes under the lock.
            _myTimer.Stop();
            _myJugleTimer.Stop();
            _lsMarkTimer.Stop();
            _monitorTimer.Stop();
        }

        /// <summary>
        /// One job's failure is logged and does not keep the later jobs of the same tick from running.
        /// </summary>
        private ElapsedEventHandler Guard(ElapsedEventHandler job)
        {
            // The lock is taken inside the try, so a throwing job has released it before the catch
            // logs.
            return (sender, e) =>
            {
                try
                {
                    lock (lockobj)
                    {
                        job(sender, e);
                    }
                }
                catch (Exception ex)
                {
                    // job.Method.Name puts the job's name, e.g. vip_BirthdaySend, in the error
                    // log; IsStart marks that some job of this round failed.
                    ErrorLog.WriteErrorLog(job.Method.Name + "报错：" + ex);
                    IsStart = true;
                }
            };
        }

        private void BeginRound(object sender, ElapsedEventArgs e)
        {
            ErrorLog.WriteOtherLog("main_run", string.Format("启动短信|微信业务处理流程 当前线程ID：{0}...... 时间:{1}" + Environment.NewLine, System.Threading.Thread.CurrentThread.ManagedThreadId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            // Disabling stops further ticks while the jobs run, however long they take; EndRound
            // turns the timer back on. IsStart is cleared at the start of each round.
            _myTimer.Enabled = false;
            IsStart = false;
            // Settings are reloaded every round, so database changes take effect at the next tick.
            // The result is not checked, so the jobs run even when the load returned false.
            GetMessageInfo();
        }

        private void EndRound(object sender, ElapsedEventArgs e)
        {
            // Enabling restarts the full interval from now, so rounds are spaced auto_time minutes
            // from end to start. Because Guard catches failures, this handler is reached even
            // after an earlier job threw.
            _myTimer.Enabled = true;
        }

        /// <summary>
        /// The ErrorClass callback: "Start" or "Stop" for the named timer.
        /// </summary>
        private void SetTimer(string timerName, string state)
        {
            // Any name other than the two checked, including _monitorTimer, selects the main
            // timer. Any state other than "Stop" starts the timer.
            Timer timer = timerName == "_myJugleTimer" ? _myJugleTimer : timerName == "_lsMarkTimer" ? _lsMarkTimer : _myTimer;
            if (state == "Stop")
                timer.Stop();
            else
                timer.Start();
        }

        /// <summary>
        /// Loads the notice settings (mess_t_sys_system) and the SMS account (t_sys_system). False when there are
        /// no settings, or when SMS is to be sent (SendType "0" or "2") and the account is incomplete.
        /// </summary>
        public bool GetMessageInfo()
        {
            DataTable dt = DataBll.GetMessageInfoAuto();
            if (dt == null || dt.Rows.Count == 0)
                return false;
            DataRow row = dt.Rows[0];
            // Copies the first row into MessageAutoModel by matching public property names to
            // column names. Properties with no column keep their previous values. Int properties
            // go through SIGfunc.TryInt; every other property gets the text, with a DB null stored
            // as an empty string.
            foreach (PropertyInfo prop in typeof(MessageInfoAuto).GetProperties())
            {
                if (!dt.Columns.Contains(prop.Name))
                    continue;
                string value = row[prop.Name] == DBNull.Value ? null : row[prop.Name].ToString();
                if (prop.PropertyType == typeof(int))
                    prop.SetValue(MessageAutoModel, SIGfunc.TryInt(value), null);
                else
                    prop.SetValue(MessageAutoModel, value ?? string.Empty, null);
            }
            // Empty start or end default to 09:00 and 19:00. Convert.ToDateTime of a bare time
            // gives that time on today's date, e.g. "09:00" becomes today 09:00:00.
            if (string.IsNullOrEmpty(MessageAutoModel.time_Start))
                MessageAutoModel.time_Start = "09:00";
            if (string.IsNullOrEmpty(MessageAutoModel.time_end))
                MessageAutoModel.time_end = "19:00";
            MessageAutoModel.caretimestart = MessageAutoModel.time_Start;
            MessageAutoModel.caretimeend = MessageAutoModel.time_end;
            MessageAutoModel.careStartSendTiem = Convert.ToDateTime(MessageAutoModel.time_Start);
            MessageAutoModel.careEndSendTiem = Convert.ToDateTime(MessageAutoModel.time_end);

            // "start/end" of the SMS window; only the time of day counts, on today's date. Unset: the last 24 hours.
            DateTime n = DateTime.Now;
            string[] window = (MessageAutoModel.saleSMS_sendTitem ?? "").Split('/');
            // Both parts must be non-empty. For example, "08:30/21:00" gives today 08:30:00 to
            // 21:00:00. A value with no slash or with three parts takes the else branch.
            if (window.Length == 2 && window[0] != "" && window[1] != "")
            {
                DateTime s = Convert.ToDateTime(window[0]);
                DateTime t = Convert.ToDateTime(window[1]);
                MessageAutoModel.saveStartSendTiem = new DateTime(n.Year, n.Month, n.Day, s.Hour, s.Minute, s.Second);
                MessageAutoModel.saveEndSendTiem = new DateTime(n.Year, n.Month, n.Day, t.Hour, t.Minute, t.Second);
            }
            else
            {
                // Recomputed every round, so the start 24 hours back and the end 100 years ahead
                // keep isSendTime true at any hour.
                MessageAutoModel.saveStartSendTiem = n.AddHours(-24);
                MessageAutoModel.saveEndSendTiem = n.AddYears(100);
            }

            // The SMS account comes from a second data class. An empty result returns false and
            // leaves MessageAgentModel as it was.
            DataTable link = new EVMETOR.AutoMess.BLL.DataOfSqlServer().GetMessageInfo();
            if (link == null || link.Rows.Count == 0)
                return false;
            DataRow l = link.Rows[0];
            MessageAgentModel.messageSend = l["mess_supplier"].ToString();
            MessageAgentModel.userId = l["link_net_user"].ToString();
            MessageAgentModel.userPwd = l["link_net_pass"].ToString();
            MessageAgentModel.linkRef = l["link_net_ref"].ToString();
            MessageAgentModel.linkID = l["link_net_id"].ToString();
            string messname = l["link_net_messname"].ToString();
            // An empty name stays empty; otherwise it is bracketed, e.g. "Shop" becomes "[Shop]".
            MessageAgentModel.userEnd = string.IsNullOrEmpty(messname) ? messname : "[" + messname + "]";

            // Only SendType "0" and "2" need the account; other types return true with whatever
            // fields were read. One supplier, named in the check below, also needs link_net_id.
            if (GlobalVar.SendType == "0" || GlobalVar.SendType == "2")
            {
                if (string.IsNullOrEmpty(MessageAgentModel.messageSend.Trim())
                    || string.IsNullOrEmpty(MessageAgentModel.userId.Trim())
                    || string.IsNullOrEmpty(MessageAgentModel.userPwd.Trim())
                    || string.IsNullOrEmpty(MessageAgentModel.linkRef.Trim()))
                    return false;
                if (MessageAgentModel.messageSend == "三三得玖" && string.IsNullOrEmpty(MessageAgentModel.linkID.Trim()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True inside the SMS window of today.
        /// </summary>
        public bool isSendTime()
        {
            // Both ends are inclusive and come from the last load, so the window is as fresh as
            // the latest round.
            DateTime n = DateTime.Now;
            return n >= MessageAutoModel.saveStartSendTiem && n <= MessageAutoModel.saveEndSendTiem;
        }

        /// <summary>
        /// Value-added function 19 (marketing send, item instructions): on only when its registration code is set.
        /// </summary>
        public bool IsVafunc19on()
        {
            // Read on every call, so a change takes effect without a restart; any non-empty value
            // counts as on.
            return !string.IsNullOrEmpty(SIGfunc.GetSysParm("vafunc_19", ""));
        }

        /// <summary>
        /// A line in log.txt beside the program.
        /// </summary>
        public void Write(string content)
        {
            // Appends with a timestamp to the second; AppendAllText creates the file on first
            // write.
            File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "log.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " :" + content + Environment.NewLine);
        }

        /// <summary>
        /// The jobs Start hangs on the main timer, listed here in the same order. Each is empty
        /// here; a product class gets a job run by overriding it.
        /// </summary>
        public virtual void vip_CardLowerAmountSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_CheckConsumptionSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_CheckConsumptionSend20190302(object sender, ElapsedEventArgs e) { }
        public virtual void vip_GountConsumptionSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_DepositSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_PickGoodsSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_RenturnGoodsSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_BirthdaySend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_BabyBirthdaySend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_PlusBirthdaySend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_CumulativeIntegralSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_SurplusIntegralSend(object sender, ElapsedEventArgs e) { }
        public virtual void VipBonusPointsSendMessage(object sender, ElapsedEventArgs e) { }
        public virtual void vip_CardConsumptionSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_RechargeSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_CountRechargeSend(object sender, ElapsedEventArgs e) { }
        public virtual void VipJiciPackageRechargeSendMessage(object sender, ElapsedEventArgs e) { }
        public virtual void SendMessageVipFaPlan(object sender, ElapsedEventArgs e) { }
        public virtual void vip_NewEstablish(object sender, ElapsedEventArgs e) { }
        public virtual void vip_UpgradeSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_RevaluationRebateSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_MarkingGivemoney(object sender, ElapsedEventArgs e) { }
        public virtual void vip_CouponSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_GiftExchangeSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_VoucherDaySend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_OverdaySend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_SavOverdaySend(object sender, ElapsedEventArgs e) { }
        public virtual void PlusVipBuySendMessage(object sender, ElapsedEventArgs e) { }
        public virtual void PlusVipFrontDaySendMessage(object sender, ElapsedEventArgs e) { }
        public virtual void vip_PlusRebateSend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_sendMessageToCustomerPartVipItemInstructions(object sender, ElapsedEventArgs e) { }
        public virtual void vip_PurchaseItemDaySend(object sender, ElapsedEventArgs e) { }
        public virtual void vip_AppointmentSend(object sender, ElapsedEventArgs e) { }
        public virtual void VipStoredExpireWarnSendMessage(object sender, ElapsedEventArgs e) { }
        public virtual void SpecialInfo(object sender, ElapsedEventArgs e) { }
        public virtual void Timing_Clearance(object sender, ElapsedEventArgs e) { }
        /// <summary>
        /// These run on the other timers: the decision-maker job every minute, the next four every
        /// 15 minutes, the last two every 10 minutes.
        /// </summary>
        public virtual void SendMessageToDecisionMaker(object sender, ElapsedEventArgs e) { }
        public virtual void vip_MarketingBusiness(object sender, ElapsedEventArgs e) { }
        public virtual void SendMessageToLsMark(object sender, ElapsedEventArgs e) { }
        public virtual void vip_AccurateMarking(object sender, ElapsedEventArgs e) { }
        public virtual void BabyMarktingSentGift(object sender, ElapsedEventArgs e) { }
        public virtual void UploadMonitorMessage(object sender, ElapsedEventArgs e) { }
        public virtual void HeartCheckInSiteManage(object sender, ElapsedEventArgs e) { }
    }
}
