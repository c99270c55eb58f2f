/*
 * Runs timed jobs for a member messaging and marketing service. Each message handler reads a
 * slash-separated setting from MessageAutoModel and, when its first field is "1", passes the
 * remaining fields to a sendMgService method together with send windows, allsalehh and
 * MessageAgentModel.userEnd. Two jobs do the work here instead. The baby-plan job joins three
 * DataBll result sets into gift certificate records, and SpecialInfo posts pending rows straight
 * to an HTTP gateway. UploadMonitorMessage starts upload or cleanup threads by clock hour.
 * Failures are written through ErrorLog, and most catch blocks set the inherited IsStart flag,
 * which the send calls also receive by reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;
using System.Web;
using System.Net;
using System.IO;
using WxMessageSend;
using BLL;
using Model;
using WxMessageSend.Comm;

namespace BLL.ProductBLL
{
    /// <summary>
    /// eShop5商业管理系统功能类集
    /// </summary>
    public class ProductEshop5 : SendMessingBase
    {
        /// <summary>
        /// Passes the product settings to the base constructor and also keeps them in ProductModel.
        /// Its SendType and OnlySendWx later decide which handlers send text messages.
        /// </summary>
        public ProductEshop5(ProductDataInfo p)
            : base(p)
        {
            this.ProductModel = p;
        }
        /// <summary>
        /// 处理会员营销业务
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_MarketingBusiness(object sender, ElapsedEventArgs e)
        {
            // Runs the ordinary member marketing pass through DataBll.ExecVipNormalMarkRun. Only
            // the exception message is logged, and unlike the messaging handlers this one leaves
            // IsStart unchanged.
            try
            {
                DataBll.ExecVipNormalMarkRun();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理会员普通营销业务报错：" + ex.Message);
            }
        }
        /// <summary>
        /// Turns active baby marketing plans into gift certificate rows. It goes from plans to
        /// their gift time points, then to the certificates of each time point, then to the members
        /// each certificate applies to. It stores the results only after every loop has finished.
        /// There is no try block, so a conversion error in any row leaves this method.
        /// </summary>
        public override void BabyMarktingSentGift(object sender, ElapsedEventArgs e)
        {
            // The heartbeat is written to the main_run log on every tick, before the hour check.
            // It shows the timer fired even when nothing is issued.
            ErrorLog.WriteOtherLog("main_run", "监测baby方案执行..." + DateTime.Now);
            // Work happens only when the hour leaves remainder 1 after division by 4, that is at
            // 1, 5, 9, 13, 17 and 21 o'clock. For example, at 13:20, 13 % 4 = 1, so it runs; at
            // 14:05 it returns without doing anything.
            if (DateTime.Now.Hour % 4 == 1)
            {
                //  宝宝营销方案启用的营销方案
                ErrorLog.WriteErrorLog("监测baby方案执行..." + DateTime.Now);
                DataTable dataBabyMarktingPlans = new DataTable();
                // The empty table is replaced at once by the query result. Null or zero rows means
                // no active plan, so the method ends before any further query.
                dataBabyMarktingPlans = DataBll.GetValidBabyMarktingPlans();
                #region 方案营销启用的方案
                if (dataBabyMarktingPlans == null || dataBabyMarktingPlans.Rows.Count < 1)
                {
                    return;
                }
                #endregion

                # region 获取赠送的时间点
                // Collects every active plan_no. The same full list is passed later to each member
                // lookup, not just the plan being processed.
                List<string> marktingNos = dataBabyMarktingPlans.AsEnumerable().ToList().Select(x => x.Field<string>("plan_no")).ToList();
                DataTable dataMarktingTime = new DataTable();
                // The time rows must carry plan_no and time_guid, because the filters below read
                // both. No time rows means nothing to issue.
                dataMarktingTime = DataBll.GetTimeOfPlans(marktingNos);
                if (dataMarktingTime == null || dataMarktingTime.Rows.Count < 1)
                {
                    return;
                }
                #endregion
                #region 赠送优惠券的时间 cerGuids
                // Every time_guid is used to fetch certificate rows. Each row supplies cert_code,
                // plan_no, pre_day and send_num to the code below.
                List<string> cerGuids = dataMarktingTime.AsEnumerable().ToList().Select(x => x.Field<string>("time_guid")).ToList();
                DataTable dataMarktingCert = new DataTable();
                dataMarktingCert = DataBll.GetCertOfTimes(cerGuids);
                if (dataMarktingCert == null || dataMarktingCert.Rows.Count < 1)
                {
                    return;
                }
                #endregion
                #region 赠送码券的 ID和 优惠券所对应的会员
                // Certificates for all plans are gathered here and written only after every loop
                // ends. An exception inside the loops therefore leaves none of them stored.
                List<t_rm_gift_certificate> certList = new List<t_rm_gift_certificate>();
                foreach (DataRow dr in dataBabyMarktingPlans.Rows)
                {
                    // DefaultView belongs to the table, so setting RowFilter replaces the previous
                    // plan's filter. ToTable then copies only the matching rows into a new table.
                    DataView view1 = dataMarktingTime.DefaultView;
                    // Single quotes in the value are doubled so the filter expression stays a
                    // valid string literal. For example, a plan_no of A'1 becomes plan_no='A''1'.
                    view1.RowFilter = " plan_no='" + dr["plan_no"].ToString().Replace("'", "''") + "'";
                    DataTable vipTimeDT = view1.ToTable();
                    if (vipTimeDT == null || vipTimeDT.Rows.Count < 1)
                    {
                        continue;
                    }

                    // Each time point of the current plan is matched to its certificates the same
                    // way, through time_guid, using the certificate table's own shared view.
                    foreach (DataRow dr1 in vipTimeDT.Rows)
                    {
                        DataView view2 = dataMarktingCert.DefaultView;
                        view2.RowFilter = " time_guid='" + dr1["time_guid"].ToString().Replace("'", "''") + "'";
                        DataTable dataCertsByPlanTime = view2.ToTable();
                        if (dataCertsByPlanTime == null || dataCertsByPlanTime.Rows.Count < 1)
                        {
                            continue;
                        }
                        foreach (DataRow dr2 in dataCertsByPlanTime.Rows)
                        {
                            DataTable vipDT = new DataTable();
                            // Only the values needed by the chosen cal_type are filled in. The
                            // others stay 0 when passed to the member lookup.
                            int birthday = 0, birthmonth = 0, forward_day = 0;
                            // cal_type 2 takes its day offset from the time row's birth_days and
                            // ignores the certificate's pre_day.
                            if (Convert.ToInt32(dr["cal_type"]) == 2)
                            {
                                forward_day = Convert.ToInt32(dr1["birth_days"]);
                                vipDT = DataBll.GetVipInfos(dr["vip_type"].ToString(), forward_day, marktingNos);
                            }
                            else if (Convert.ToInt32(dr["cal_type"]) == 3)
                            {
                                // birth_range must hold two comma-separated whole numbers. For
                                // example, "3,6" gives starMonth 3 and endMonth 6. A value without
                                // a comma makes br[1] throw, and the exception leaves this
                                // handler.
                                string[] br = dr1["birth_range"].ToString().Split(',');
                                int starMonth = Convert.ToInt32(br[0]);
                                int endMonth = Convert.ToInt32(br[1]);
                                // For range plans the lead days come from the certificate row, not
                                // from the time row.
                                forward_day = Convert.ToInt32(dr2["pre_day"]);
                                vipDT = DataBll.GetVipInfosForRange(dr["vip_type"].ToString(), starMonth, endMonth, forward_day, marktingNos);
                            }
                            else
                            {
                                #region
                                // cal_type 1 puts birth_days into birthday, and cal_type 0 puts it
                                // into birthmonth. Any other value leaves both at 0. All of these
                                // cases use the certificate's pre_day.
                                if (Convert.ToInt32(dr["cal_type"]) == 1)
                                {
                                    birthday = Convert.ToInt32(dr1["birth_days"]);
                                }
                                else if (Convert.ToInt32(dr["cal_type"]) == 0)
                                {
                                    birthmonth = Convert.ToInt32(dr1["birth_days"]);
                                }
                                forward_day = Convert.ToInt32(dr2["pre_day"]);
                                // This overload takes birthday and birthmonth separately. For
                                // example, cal_type 1 with birth_days 7 and pre_day 3 passes
                                // birthday 7, birthmonth 0 and forward_day 3.
                                vipDT = DataBll.GetVipInfos(dr["vip_type"].ToString(), birthday, birthmonth, forward_day, marktingNos);
                                #endregion
                            }
                            // One certificate row and its member table expand into send_num copies
                            // per member. An empty member table adds nothing.
                            certList.AddRange(GetCertOfSendGiftToVip(dr2, vipDT));
                        }
                    }
                }
                #endregion
                // Certificates are stored one at a time. certList is never null here, so the check
                // only skips a run that found nothing.
                if (certList != null && certList.Count > 0)
                {
                    foreach (t_rm_gift_certificate t in certList)
                    {
                        DataBll.AddSingleCert(t);
                    }
                }
            }
        }
        /// <summary>
        /// Builds, without saving, one certificate object per member per copy for the certificate
        /// row dr2. Missing input returns an empty list instead of throwing.
        /// </summary>
        private List<t_rm_gift_certificate> GetCertOfSendGiftToVip(DataRow dr2, DataTable vipDT)
        {
            List<t_rm_gift_certificate> listCert = new List<t_rm_gift_certificate>();
            // A DBNull or blank cert_code, a null row, or an empty member table ends early with
            // the empty list.
            if (dr2 == null || Convert.IsDBNull(dr2["cert_code"]) || string.IsNullOrWhiteSpace(dr2["cert_code"].ToString())
                || vipDT == null || vipDT.Rows.Count < 1)
            {
                return listCert;
            }
            #region 获取活动券优惠和卡明细
            DataTable giftDataTable = new DataTable();
            // Only the first row of the certificate base info is read below. An empty result means
            // nothing is issued.
            giftDataTable = DataBll.GetGiftCertBaseInfo(dr2["cert_code"].ToString());
            #endregion
            if (giftDataTable == null || giftDataTable.Rows.Count < 1)
            {
                return listCert;
            }
            #region 得到优惠券的开始和结束指定的时间
            DateTime? begindate = null;
            DateTime? enddate = null;
            // Fixed dates are used only when both begin_date and end_date are present. If only one
            // is set, both stay null.
            if (!Convert.IsDBNull(giftDataTable.Rows[0]["begin_date"]) && !Convert.IsDBNull(giftDataTable.Rows[0]["end_date"]))
            {
                begindate = Convert.ToDateTime(giftDataTable.Rows[0]["begin_date"]);
                enddate = Convert.ToDateTime(giftDataTable.Rows[0]["end_date"]);
            }
            #endregion
            // Equals on the boxed cell matches only when the column holds the string "2". Then
            // relative validity replaces any fixed dates: begin is now plus start_day, and end is
            // begin plus validity_day. For example, start_day 1 and validity_day 30 give a window
            // that opens tomorrow at this time and closes thirty days after that.
            if (giftDataTable.Rows[0]["validity_type"].Equals("2"))
            {
                begindate = DateTime.Now.AddDays(Convert.ToInt32(giftDataTable.Rows[0]["start_day"]));
                enddate = begindate.Value.AddDays(Convert.ToInt32(giftDataTable.Rows[0]["validity_day"]));
            }
            #region 没有发送时间
            // With no window from either source, no certificate is issued for this row.
            if (!begindate.HasValue || !enddate.HasValue)
            {
                return listCert;
            }
            #endregion

            // A DBNull amount becomes 0 and a DBNull type becomes an empty string, so neither
            // field is left unset.
            decimal cert_amt = Convert.IsDBNull(giftDataTable.Rows[0]["cert_amt"]) ? 0 : Convert.ToDecimal(giftDataTable.Rows[0]["cert_amt"]);
            string cert_type = Convert.IsDBNull(giftDataTable.Rows[0]["cert_type"]) ? "" : giftDataTable.Rows[0]["cert_type"].ToString();
            // The outer loop repeats the whole member list send_num times. For example, send_num 2
            // with 3 members gives 6 objects, ordered member 1, 2, 3, 1, 2, 3. A send_num of 0 or
            // less gives none.
            for (int i = 0; i < Convert.ToInt32(dr2["send_num"]); i++)
            {
                foreach (DataRow dr in vipDT.Rows)
                {
                    // All objects share the amount, type, plan and window. Only card_id changes
                    // per member row, and operator, used_type, status and branch are fixed
                    // literals.
                    t_rm_gift_certificate t = new t_rm_gift_certificate();
                    t.gift_money = cert_amt;
                    t.cert_code = dr2["cert_code"].ToString(); 
                    t.plan_no = dr2["plan_no"].ToString();
                    t.card_id = dr["card_id"].ToString();
                    t.gift_type = cert_type;
                    t.oper_id = "1001";
                    // oper_date is read for each object, so objects in one batch can differ by a
                    // few ticks.
                    t.oper_date = DateTime.Now;
                    t.used_type = "0";
                    t.begin_date = begindate;
                    t.end_date = enddate;
                    t.status = "1";
                    t.send_branch = "0000";
                    listCert.Add(t);
                }
            }
            return listCert;
        }
        /// <summary>
        /// 上传监控信息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void UploadMonitorMessage(object sender, ElapsedEventArgs e)
        {
            // Each branch checks the clock hour on its own, so at most one job starts per tick.
            // The heartbeat line is logged on every tick.
            ErrorLog.WriteOtherLog("main_run", "监测上传监控方案执行..." + DateTime.Now);
            if (DateTime.Now.Hour == 1)
            {
                // The upload runs on a new thread so this callback returns at once. Every tick
                // inside the matching hour starts another thread, because nothing here tracks
                // whether one is already running.
                Thread th = new Thread(new ThreadStart(UploadTheMessage));
                th.Start();
            }
           // During hour 3 a thread is started to remove expired trace records.
           if (DateTime.Now.Hour == 3)
            {
                Thread th1 = new Thread(new ThreadStart(DeleteTheOldMessage));
                th1.Start();
            }
            // During hour 4 a thread is started to upload the parameter table.
            if (DateTime.Now.Hour == 4)
            {
                Thread th1 = new Thread(new ThreadStart(UploadBaseMess));
                th1.Start();
            }
        }

        /// <summary>
        /// Posts the parameter table to the monitor's reportdog endpoint. It tries at most three
        /// times and stops at the first non-empty reply. Errors are logged with their full text.
        /// </summary>
        protected virtual void UploadBaseMess()
        {
            try
            {
                DataTable dt = new DataTable();
                // Rows are fetched once, outside the retry loop, so every attempt sends the same
                // data. An empty table means nothing is posted.
                dt = DataBll.GetParamMeterDT("eShop5商业管理系统");
                if (dt != null && dt.Rows.Count>0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        string monitorUrl = GlobalVar.MonitorUrl + "/api/reportdog";
                        JsonSerializeHelper helper = new JsonSerializeHelper();
                        string json = helper.Serialize(dt);
                        // Removing every '[' and ']' turns the serialized array into its bare
                        // element, so [{"a":1}] becomes {"a":1}. With two rows the body becomes
                        // two objects joined by a comma. Brackets inside field values are removed
                        // as well.
                        json = json.Replace("[", "");
                        json = json.Replace("]", "");
                        // A null or empty reply counts as a failure and the loop tries again. An
                        // exception from the post is not retried; it goes to the catch below.
                        string returnResult = SmartHttp.Post(monitorUrl, json);
                        ErrorLog.WriteErrorLog("监测执行上传基础返回..." + returnResult);
                        if (!String.IsNullOrEmpty(returnResult))
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());
            }
        }
        /// <summary>
        /// Posts the upload info table as JSON to the report endpoint with the same three-try loop.
        /// It keeps the array brackets and does not log the reply.
        /// </summary>
        protected virtual void UploadTheMessage()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = DataBll.GetUpLoadInfo();
                if (dt != null && dt.Rows.Count>0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        string monitorUrl = GlobalVar.MonitorUrl + "/api/report";
                        JsonSerializeHelper helper = new JsonSerializeHelper();
                        string json = helper.Serialize(dt);
                        string returnResult = SmartHttp.Post(monitorUrl, json);
                        if (!String.IsNullOrEmpty(returnResult))
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());
            }
        }
        protected virtual void DeleteTheOldMessage()
        {
            try
            {
                // Expired trace logs are removed through DataBll.DelTraceLogAsExpire. Any error is
                // logged with its full text.
                DataBll.DelTraceLogAsExpire();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("监测运行失败情况..." + ex.ToString());
            }
        }

        /// <summary>
        /// 发送会员储值卡余额不足消息提示
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_CardLowerAmountSend(object sender, ElapsedEventArgs e)
        {
            // GetMessageInfo is called before the try, so an exception from it is not caught here.
            // A false result skips the handler.
            if (!GetMessageInfo())
            {
                return;
            }
            try
            {
                // Outside the configured send time the handler returns without sending.
                if (!isSendTime())
                {
                    return;
                }
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.card_little;//储值卡余额不足
                // card_little has the form flag/amount/message. For example, "1/50/text" enables
                // sending for amount 50 with the message "text". The split is on every '/', so a
                // message containing '/' keeps only the part before it.
                string[] str_autoconfig = str_auto.Split('/');
                if (str_autoconfig[0].ToString().Equals("1"))
                {
                    // A non-numeric amount throws here and ends in the catch, which sets IsStart.
                    int amt = Convert.ToInt32(str_autoconfig[1]);
                    string mess = str_autoconfig[2].ToString(); //储值卡余额不足
                    // IsStart is passed by reference, so the send service can change the same
                    // shared flag that the catch blocks set to true.
                    sendMgService.VipStoredCardAmtLowerSendMessage(1, amt, mess, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员储值卡金额低于】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员消费X元以上短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_CheckConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region  获取账户信息
                // Only MessageAgentModel is checked for null. MessageAutoModel is used below
                // without a check, so a missing one throws into the catch.
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
 
                #region  消费单审核消费X元的时候发送消息
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.consumer_auto;
                string[] str_spendconfig = str_auto.Split('/');
                // one is true only when vip_sale_single is exactly the string "1".
                bool one = MessageAutoModel.vip_sale_single == "1" ? true : false;//是否是1笔消费            
                if (str_spendconfig[0].ToString().Equals("1")) //限制 X 元以上 （true）
                {
                    // consumer_auto has the form flag/amount/message. For example, "1/200/text"
                    // gives amt 200. A setting with fewer than three fields throws into the catch.
                    int amt = Convert.ToInt32(str_spendconfig[1]);
                    string mess = str_spendconfig[2].ToString(); //消费金额消息

                    // The save send window and allsalehh are passed through unchanged, together
                    // with the single-sale flag.
                    sendMgService.VipConsumeAmtAboveSendMessage(1, amt, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, one, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, ref IsStart);
                }
                #endregion
                
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员消费X元以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员消费X次以上短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_GountConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion

                #region 消费单审核消费X次以上的时候发送消息
                DataTable dt = new DataTable();
                // consumer_jici has the form flag/count/message. For example, "1/5/text" gives
                // Count 5 and the message "text".
                string str_auto = MessageAutoModel.consumer_jici;
                string[] str_timesconfig = str_auto.Split('/');
                if (str_timesconfig[0].ToString().Equals("1")) //限制 X 次以上
                {
                    int Count = Convert.ToInt32(str_timesconfig[1]);
                    string mess = str_timesconfig[2].ToString(); //消费计次消息

                    sendMgService.VipTimeConsumeNumAboveSendMessage(1, Count, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,MessageAgentModel.userEnd,MessageAutoModel.allsalehh,ref IsStart);
                }
                #endregion
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员计次消费X次以上】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员寄存消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_DepositSend(object sender, ElapsedEventArgs e)
        {
            // This handler has no try block. A null MessageAutoModel, a short setting or a failure
            // in the send call therefore goes back to the timer's caller, and IsStart is not set.
            if (MessageAgentModel == null)
            {
                return;
            }
            DataTable dt = new DataTable();
            string str_auto = MessageAutoModel.jc_save;//寄存
            // jc_save has only two fields, flag/message, so the message is at index 1. A setting
            // holding just the flag makes str_accconfig[1] throw.
            string[] str_accconfig = str_auto.Split('/');
            if (str_accconfig[0].ToString().Equals("1"))
            {
                string mess = str_accconfig[1].ToString();

                sendMgService.VipDepositSendMessage(1, mess,  MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,MessageAgentModel.userEnd,MessageAutoModel.allsalehh,ref IsStart);
            }
        }

        /// <summary>
        /// 发送会员取货消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_PickGoodsSend(object sender, ElapsedEventArgs e)
        {
            // Same shape as the deposit handler: no try block, with qh_save read as flag/message.
            if (MessageAgentModel == null)
            {
                return;
            }
            DataTable dt = new DataTable();
            string str_auto = MessageAutoModel.qh_save;//取货
            string[] str_accconfig = str_auto.Split('/');
            if (str_accconfig[0].ToString().Equals("1"))
            {
                string mess = str_accconfig[1].ToString();

                sendMgService.VipPickupSendMessage(1, mess,  MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh,ref IsStart);
            }
        }

        /// <summary>
        /// 发送会员退货消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_RenturnGoodsSend(object sender, ElapsedEventArgs e)
        {
            // Same shape again, with no try block and th_save read as flag/message.
            if (MessageAgentModel == null)
            {
                return;
            }
            DataTable dt = new DataTable();
            string str_auto = MessageAutoModel.th_save;//退货
            string[] str_accconfig = str_auto.Split('/');
            if (str_accconfig[0].ToString().Equals("1"))
            {
                string mess = str_accconfig[1].ToString();

                sendMgService.VipReturnGoodsSendMessage(1, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh,ref IsStart);
            }
        }

        /// <summary>
        /// 发送会员生日前X天短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_BirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                // The vip setting has the form flag/days/message. For example, "1/3/text" gives
                // amt 3. The care time window and vipbirthday_save are passed as strings for the
                // service to interpret.
                string str_auto = MessageAutoModel.vip;
                string[] str_vipsendconfig = str_auto.Split('/');
                if (str_vipsendconfig[0].ToString().Equals("1")) //如果开启发送短信
                {
                    int amt = Convert.ToInt32(str_vipsendconfig[1]);
                    string time_start = MessageAutoModel.caretimestart;
                    string time_end = MessageAutoModel.caretimeend;
                    string saveday = MessageAutoModel.vipbirthday_save;
                    string mess = str_vipsendconfig[2].ToString(); //会员生日消息
                    sendMgService.VipBirthdayFrontDaySendMessage(1, amt, time_start, time_end, saveday, mess, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送宝宝生日前X天短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_BabyBirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                // vipbabybirthday uses the same flag/days/message form. It also passes
                // vipbirthday_save, the value the member birthday handler uses.
                string str_auto = MessageAutoModel.vipbabybirthday;
                string[] str_vipsendconfig = str_auto.Split('/');
                if (str_vipsendconfig[0].ToString().Equals("1")) //如果开启发送短信
                {
                    int amt = Convert.ToInt32(str_vipsendconfig[1]);
                    string time_start = MessageAutoModel.caretimestart;
                    string time_end = MessageAutoModel.caretimeend;
                    string saveday = MessageAutoModel.vipbirthday_save;
                    string mess = str_vipsendconfig[2].ToString(); //宝宝生日消息
                    sendMgService.BabyBirthdayFrontDaySendMessage(1, amt, time_start, time_end, saveday, mess, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【宝宝生日前X天】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员积分满X分短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_CumulativeIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.acc_num;
                string[] vip_accumulativeconfig = str_auto.Split('/');
                string time_start = MessageAutoModel.caretimestart;
                string time_end = MessageAutoModel.caretimeend;
                // Convert.ToDateTime on a time-only string such as "08:00" gives today's date at
                // that time, so the window is rebuilt for the current day on each tick.
                DateTime start = Convert.ToDateTime(time_start);
                DateTime end = Convert.ToDateTime(time_end);
                DateTime now = DateTime.Now;
                // Both comparisons are strict, so nothing is sent at exactly the start or end
                // time. A window whose end comes before its start, such as 22:00 to 06:00, never
                // matches.
                if (DateTime.Compare(start, now) < 0 && DateTime.Compare(end, now) > 0)
                {
                    if (vip_accumulativeconfig[0].ToString().Equals("1")) //限制 X 分以上
                    {
                        // acc_num has the form flag/points/message. For example, "1/500/text"
                        // passes 500 as the points threshold.
                        int amt = Convert.ToInt32(vip_accumulativeconfig[1]);
                        string mess = vip_accumulativeconfig[2].ToString(); //积分累计短信
                        sendMgService.VipAccFullSendMessage(1, amt, mess, MessageAgentModel.userEnd, ref IsStart);
                    }
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员剩余积分满X分短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_SurplusIntegralSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.remainderIntegral;
                string[] str_accconfig = str_auto.Split('/');
                string time_start = MessageAutoModel.caretimestart;//时间范围判断
                string time_end = MessageAutoModel.caretimeend;//时间范围判断
                // Unlike the accumulated points handler, this one passes the window strings
                // unparsed, so any time check is done by the service.
                if (str_accconfig[0].Equals("1")) //限制 X 余额以上
                {
                    int amt = Convert.ToInt32(str_accconfig[1]);
                    string mess = str_accconfig[2].ToString(); //剩余积分消息
                    sendMgService.VipResidualAccEqualsSendMessage(1, amt, mess, MessageAgentModel.userEnd, time_start, time_end, ref IsStart);

                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员剩余积分满X分】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送储值卡消费短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_CardConsumptionSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.savecard_pay;
                // savecard_pay has the form flag/message. The amount threshold is taken from
                // consumer_auto instead.
                string[] str_spendconfig = str_auto.Split('/');
                if (str_spendconfig[0].ToString().Equals("1"))
                {
                    string str_consconfig = MessageAutoModel.consumer_auto;
                    string[] str_amonut = str_consconfig.Split('/');
                    // consumptionAmount is -1 when consumer_auto has no second field, its numeric
                    // value when that field parses, and 0 otherwise. For example, "1/50/x" gives
                    // 50, "1" gives -1, and "1/abc/x" gives 0.
                    double consumptionAmount = -1;
                    if (str_amonut.Length > 1)
                    {
                        double amount = 0;
                        if ((double.TryParse(str_amonut[1], out amount)))
                        {
                            consumptionAmount = Convert.ToDouble(str_amonut[1]);
                        }
                        else
                        {
                            consumptionAmount = 0;
                        }
                    }
                    string mess = str_spendconfig[1].ToString(); //消费金额消息
                    // ConsumptionAndStored_msg is passed next to the message, along with the
                    // derived threshold.
                    sendMgService.StoredCardConsumeSendMessage(1, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh, MessageAutoModel.ConsumptionAndStored_msg, consumptionAmount, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【储值卡消费】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送储值卡充值短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_RechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                string str_auto = MessageAutoModel.card_save;
                // card_save has the form flag/message. The message at index 1 goes to the recharge
                // send call.
                string[] str_accconfig = str_auto.Split('/');
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string mess = str_accconfig[1].ToString(); //储值卡充值
                    sendMgService.StoredCardRechargeSendMessage(1, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem,MessageAgentModel.userEnd,MessageAutoModel.allsalehh,ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【储值卡充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送计次充值提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_CountRechargeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.jici_save;//计次充值
                // jici_save has the form flag/message, read the same way as the other two-field
                // settings.
                string[] str_accconfig = str_auto.Split('/');
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string mess = str_accconfig[1].ToString(); //计次充值

                    sendMgService.VipConsumeRechargeSendMessage(1, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh,ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【计次充值】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员新发卡短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_NewEstablish(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.vip_new;
                string[] str_accconfig = str_auto.Split('/');
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string mess = str_accconfig[1].ToString();
                    // Today's date is put in front of each care time. For example, caretimestart
                    // "08:30" becomes today at 08:30, so the service gets full DateTime bounds for
                    // the current day. An unparsable time throws into the catch.
                    string date = DateTime.Now.ToString("yyyy-MM-dd");
                    DateTime time_start = Convert.ToDateTime(date + " " + MessageAutoModel.caretimestart);
                    DateTime time_end = Convert.ToDateTime(date + " " + MessageAutoModel.caretimeend); 

                    sendMgService.VipNewHairpinSendMessage(1, mess, time_start, time_end, MessageAgentModel.userEnd, ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员新发卡】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送优惠券发送短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_CouponSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                string str_auto = MessageAutoModel.gift_grant;
                string[] str_accconfig = str_auto.Split('/');
                // giftType defaults to "0" when gift_grant has fewer than three fields. Otherwise
                // its third field is used, as a string.
                string giftType = "0";
                if (str_accconfig.Length >= 3)
                {
                    giftType = str_accconfig[2].ToString();
                }

                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string mess = str_accconfig[1].ToString();
                    // onlineorlinunder and giftType are passed with the message. IsStart is shared
                    // by reference as in the other handlers.
                    sendMgService.GiftCouponSendMessage(1, mess, MessageAgentModel.userEnd, MessageAutoModel.onlineorlinunder, giftType, ref IsStart);

                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【优惠券发送】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 精准营销短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_MarkingGivemoney(object sender, ElapsedEventArgs e)
        {
            // No try block here, and IsStart is not passed. Any exception goes back to the timer's
            // caller.
            if (MessageAgentModel == null)
            {
                return;
            }
            DataTable dt = new DataTable();
            string str_auto = MessageAutoModel.marking_send;//精准营销
            string[] str_accconfig = str_auto.Split('/');
            if (str_accconfig[0].ToString().Equals("1"))
            {
                string mess = str_accconfig[1].ToString(); //精准营销
                // The window DateTimes are turned into text with ToString, so their format follows
                // the current culture.
                sendMgService.vip_MarkingGivemoney(MessageAutoModel.saveStartSendTiem.ToString(), MessageAutoModel.saveEndSendTiem.ToString(), mess, MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
            }
        }

        /// <summary>
        /// 发送积分冲减短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_GiftExchangeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.vip_giv3;//积分冲减
                string[] str_accconfig = str_auto.Split('/');
                // Sends only when the setting is on and SendType is not "1", the same gate used by
                // SpecialInfo and SendMessageVipFaPlan.
                if (str_accconfig[0].ToString().Equals("1") && this.ProductModel.SendType != "1")
                {
                    string mess = str_accconfig[1].ToString(); //积分冲减

                    sendMgService.GiftBlankingSendMessage(1, mess, MessageAgentModel.userEnd,MessageAutoModel.allsalehh,ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员积分冲减】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        
        /// <summary>
        /// 发送会员返利短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_RevaluationRebateSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.fanli_save;//会员返利
                string[] str_accconfig = str_auto.Split('/');
                // fanli_save has the form flag/message, with the save send window and allsalehh
                // passed through.
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string mess = str_accconfig[1].ToString(); //会员返利

                    sendMgService.vip_RevaluationRebateSend(1, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh ,ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员返利】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员礼券即将到期短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_VoucherDaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.gift_overdate;
                string[] str_accconfig = str_auto.Split('/');
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    // An empty day field becomes 0, and a non-numeric one throws into the catch.
                    // The message is the third field, at index 2.
                    int day = string.IsNullOrEmpty(str_accconfig[1])?0:Convert.ToInt32(str_accconfig[1]);
                    sendMgService.vip_VoucherDaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, str_accconfig[2], day, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员礼券还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员升级消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_UpgradeSend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                string str_auto = MessageAutoModel.vip_grade;//会员升级
                string[] str_accconfig = str_auto.Split('/');
                // vip_grade has the form flag/message. The care times go to the service as
                // strings.
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string mess = str_accconfig[1].ToString(); //会员升级

                    sendMgService.vip_UpgradeSend(1, mess, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, MessageAgentModel.userEnd, MessageAutoModel.allsalehh,ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员升级】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }
        
        /// <summary>
        /// 定时清理短信记录
        /// </summary>
        public override void Timing_Clearance(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region/***按月清理会员短信记录***/

                string str_auto = MessageAutoModel.clearmsg_save;//清理短信记录
                // clearmsg_save has the form flag/count. The count is converted to an int and
                // passed to both the query and the delete.
                string[] str_onconfig = str_auto.Split('/');

                if (str_onconfig[0].ToString().Equals("1"))
                {
                    DateTime saveStartSendTiem = MessageAutoModel.saveStartSendTiem;
                    DateTime saveEndSendTiem = MessageAutoModel.saveEndSendTiem;
                    DateTime now = DateTime.Now;

                    // Member message cleanup runs only strictly inside the save send window.
                    if (DateTime.Compare(saveStartSendTiem, now) < 0 && DateTime.Compare(saveEndSendTiem, now) > 0)
                    {
                        DataTable dt = DataBll.GetVipMsgAllList(Convert.ToInt32(str_onconfig[1]));

                        // The delete runs only if the query found rows. A null table throws into
                        // the catch.
                        if (dt.Rows.Count > 0)
                        {
                            DataBll.DeleteVipMsgAllList(Convert.ToInt32(str_onconfig[1]));
                        }
                    }
                }
               

                #endregion

                #region/***清理流程发送的短信***/
                // Flow message cleanup does not depend on clearmsg_save or the send window. It
                // runs on every tick that gets this far, that is, unless the member part threw.
                DataTable dt1 = DataBll.GetFlowMsgAllList();
                if (dt1.Rows.Count > 0)
                {
                    DataBll.DeleteFlowMsgAllList();
                }
                #endregion
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("自动清除短信记录报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员的推算使用天数商品相关的短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_PurchaseItemDaySend(object sender, ElapsedEventArgs e)
        {
            if (MessageAgentModel == null)
            {
                return;
            }
            #region  判断所有客户短信设定的发送时间范围限制
            // The null check and this time check run before the try, so the handler returns
            // silently outside the window.
            if (!this.isSendTime()) //判断当前时间是否在所设定的时间段内
            {
                return;
            }
            #endregion
            string allTime = MessageAutoModel.saleSMS_sendTitem;
            string[] split = allTime.Split('/');
            string startTime = split[0];
            string endTime = split[1];
            //转换时间
            DateTime time1 = Convert.ToDateTime(startTime);
            DateTime time2 = Convert.ToDateTime(endTime);
            DateTime time3 = DateTime.Now;
            time1 = new DateTime(time3.Year, time3.Month, time3.Day, time1.Hour, time1.Minute, time1.Second);
            time2 = new DateTime(time3.Year, time3.Month, time3.Day, time2.Hour, time2.Minute, time2.Second);

            #region
            string SMS_url, SMS_name, SMS_pwd, SMS_connector, SMS_compensate, SMS_interface;
            SMS_url = MessageAgentModel.messageSend;
            SMS_name = MessageAgentModel.userId;

            SMS_pwd = MessageAgentModel.userPwd;
            SMS_connector = string.IsNullOrEmpty(MessageAgentModel.userEnd) ? MessageAgentModel.userEnd : "[" + MessageAgentModel.userEnd + "]";//【公司名】
            SMS_compensate = MessageAgentModel.linkRef;
            SMS_interface = MessageAgentModel.linkID;
            #endregion
            try
            {
                ErrorLog.WriteOtherLog("main_run", string.Format("会员购买的商品根据推算使用天数，提前N天自动发送短信提醒 ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                #region/***会员购买的商品根据推算使用天数，提前N天自动发送短信提醒***/
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.vipitem_advanceday;//商品使用天数提醒
                string[] str_accconfig = str_auto.Split('/');
                // vipitem_advanceday is read as flag/?/message. Only the flag and the third field
                // are used here.
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    sendMgService.vip_PurchaseItemDaySend(MessageAutoModel.caretimestart,
                        MessageAutoModel.caretimeend, str_accconfig[2].ToString(),
                        MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
                #endregion
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员购买的商品根据推算使用天数，提前N天自动发送短信提醒】短信报错：" + ex.ToString());
                // This catch calls _myTimer.Start(), where the other handlers set IsStart.
                _myTimer.Start();
            }
        }

        /// <summary>
        /// 发送会员积分有效期还有N天到期短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_OverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                #region  判断所有客户短信设定的发送时间范围限制
                if (!this.isSendTime()) //判断当前时间是否在所设定的时间段内
                {
                    return;
                }
                #endregion

                #region/***生成会员积分有效期还有N天到期，自动发送短信息记录***/
                string str_auto = MessageAutoModel.vipoverdate;//会员积分
                string[] str_accconfig = str_auto.Split('/');
                // vipoverdate is read for its flag and third field. The care times, allsalehh and
                // userEnd are passed as they are.
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    sendMgService.vip_OverdaySend(MessageAutoModel.caretimestart,
                        MessageAutoModel.caretimeend, str_accconfig[2],
                        MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
                #endregion
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员积分有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        ///  发送充值账户有效期还有N天到期短信提醒 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_SavOverdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }
                #region  判断所有客户短信设定的发送时间范围限制
                if (!this.isSendTime()) //判断当前时间是否在所设定的时间段内
                {
                    return;
                }
                #endregion

                #region/***生成会员充值账户有效期还有N天到期，自动发送短信息记录***/
                string str_auto = MessageAutoModel.vip_sav_overdate;//会员充值账户有效期还有N天到期
                string[] str_accconfig = str_auto.Split('/');
                // vip_sav_overdate follows the same form as vipoverdate. The null check and send
                // time check both run inside the try here.
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    sendMgService.vip_SavOverdaySend(MessageAutoModel.caretimestart,
                        MessageAutoModel.caretimeend, str_accconfig[2],
                        MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
                #endregion
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员储值有效期还有N天到期，自动发送短信提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        public override void vip_sendMessageToCustomerPartVipItemInstructions(object sender, ElapsedEventArgs e)
        {
            // auto_name is used both in the heartbeat text and as the log name in the catch.
            string auto_name = "会员买单后自动发送商品使用说明短信提醒";
            try
            {
                ErrorLog.WriteOtherLog("main_run", string.Format("{1} ...... 时间:{0}" + Environment.NewLine, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), auto_name));
                #region  营销功能开启
                // IsVafunc19on gates the whole handler. When it returns false, a note goes to
                // main_run and nothing is sent.
                if (!IsVafunc19on())
                {
                    ErrorLog.WriteOtherLog("main_run", string.Format("营销功能未开启"));
                    return;
                }
                #endregion

                #region/***发送短信***/
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.vip_iteminstructions;//会员使用说明短信发送
                string[] str_accconfig = str_auto.Split('/');
                // Field 1 of vip_iteminstructions becomes the last argument. The window DateTimes
                // are passed as culture-dependent text.
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string jiajujiadian = str_accconfig[1].ToString();
                    sendMgService.vip_sendMessageToCustomerPartVipItemInstructions(MessageAutoModel.saveStartSendTiem.ToString(),
                  MessageAutoModel.saveEndSendTiem.ToString(), MessageAutoModel.allsalehh, jiajujiadian);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Only the stack trace is written, under a log named after auto_name. The
                // exception message is not written and IsStart is left unchanged.
                ErrorLog.WriteOtherLog(auto_name, ex.StackTrace);
            }
        }

        /// <summary>
        /// 会员买单后，分享成功发送优惠券（发送短信）
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void PlusVipBuySendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion

                #region  判断所有客户短信设定的发送时间范围限制
                if (!this.isSendTime()) //判断当前时间是否在所设定的时间段内
                {
                    return;
                }
                #endregion

                string str_auto = MessageAutoModel.plusvip_save;//plus会员买单后提醒
                // plusvip_save has the form flag/message. The null check and send time check both
                // come first.
                string[] str_accconfig = str_auto.Split('/');

                #region/***自动发送短信***/
                if (str_accconfig[0].ToString().Equals("1"))
                {
                    string mess = str_accconfig[1].ToString(); //plus会员买单后提醒
                    sendMgService.PlusVipBuySendMessage(1, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh,ref IsStart);
                }
                #endregion
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("处理PLUS会员购买提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// Plus会员到期提醒提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void PlusVipFrontDaySendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                string str_auto = MessageAutoModel.plusvip_overdate;
                string[] str_accconfig = str_auto.Split('/');
                if (str_accconfig[0].ToString().Equals("1")) //如果开启发送短信
                {
                    // plusvip_overdate has the form flag/days/message. For example, "1/7/text"
                    // passes 7 days.
                    int amt = Convert.ToInt32(str_accconfig[1]);
                    string mess = str_accconfig[2].ToString(); //到期提醒消息

                    sendMgService.PlusVipFrontDaySendMessage(1, amt, MessageAutoModel.caretimestart, MessageAutoModel.caretimeend, mess, MessageAgentModel.userEnd,ref IsStart);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("处理PLUS会员到期提醒业务报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员生日前X天短信提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_PlusBirthdaySend(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion
                DataTable dt = new DataTable();
                string str_auto = MessageAutoModel.plus_vip;
                string[] str_vipsendconfig = str_auto.Split('/');
                // plus_vip is read for its flag and its third field, the message.
                if (str_vipsendconfig[0].ToString().Equals("1")) //如果开启发送短信
                {
                    sendMgService.vip_PlusBirthdaySend(MessageAutoModel.caretimestart, MessageAutoModel.caretimeend,
                        str_vipsendconfig[2].ToString(), MessageAutoModel.allsalehh, MessageAgentModel.userEnd);
                }
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员生日前X天】短信报错：" + ex.Message);
                IsStart = true;
            }
        }

        /// <summary>
        /// 发送会员计次充值包发送时间到期提醒消息
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void VipJiciPackageRechargeSendMessage(object sender, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// 特殊后台短信发送
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void SpecialInfo(object sender, ElapsedEventArgs e)
        {
            try
            {
                

                // Sending is skipped when SendType is "1" or no agent settings are loaded. In both
                // cases the pending rows are not touched.
                if (this.ProductModel.SendType != "1" && MessageAgentModel != null)
                {

                    DataTable dt = new DataTable();
                    // Each pending row must have mobile, mess and flow_id. flow_id is unboxed with
                    // a decimal cast, so any other column type throws InvalidCastException. That
                    // exception escapes the per-row try and ends the whole loop in the outer
                    // catch.
                    dt = DataBll.GetWaitForSendFlow();
                    string SMS_url, mess_connector, mobile;
                    decimal flow_id;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // SMS_url is reset for each row so the previous row's value is never
                        // reused.
                        SMS_url = "";
                        mobile = dr["mobile"].ToString();
                        mess_connector = dr["mess"].ToString();
                        flow_id = (decimal)dr["flow_id"];
                        // A request URL is built from linkRef for the three gateway names, with
                        // the values encoded as GB2312. For any other gateway the URL stays
                        // empty, so the request fails and is logged for each row.
                        if (MessageAgentModel.messageSend.Equals("吉信通"))
                        {
                            // For the first gateway name, id, pwd, to and content are each
                            // URL-encoded as GB2312. The filter value gets the local time text
                            // unencoded.
                            SMS_url = MessageAgentModel.linkRef + "id=" + HttpUtility.UrlEncode(MessageAgentModel.userId, Encoding.GetEncoding("gb2312")) + "&pwd=" + HttpUtility.UrlEncode(MessageAgentModel.userPwd, Encoding.GetEncoding("gb2312"))
                                + "&to=" + HttpUtility.UrlEncode(mobile, Encoding.GetEncoding("gb2312")) + "&content=" + HttpUtility.UrlEncode(mess_connector, Encoding.GetEncoding("gb2312")) + "&time=&filter=" + DateTime.Now.ToString();
                        }
                        else if (MessageAgentModel.messageSend.Equals("三三得玖"))
                        {
                            // For the second name, username is linkID and userId joined by a
                            // colon, and only the content is encoded.
                            SMS_url = MessageAgentModel.linkRef + "username=" + MessageAgentModel.linkID + ":" + MessageAgentModel.userId + "&password=" + MessageAgentModel.userPwd
                                + "&from=001&to=" + mobile + "&content=" + HttpUtility.UrlEncode(mess_connector, Encoding.GetEncoding("gb2312")) + "&presendTime=";
                        }
                        else if (MessageAgentModel.messageSend.Equals("快易通"))
                        {
                            // For the third name, pwd is EncryptAndDecrypt.GetMd5 of userId
                            // followed by userPwd, and only the content is encoded.
                            SMS_url = MessageAgentModel.linkRef + "sn=" + MessageAgentModel.userId + "&pwd=" + EncryptAndDecrypt.GetMd5(MessageAgentModel.userId + MessageAgentModel.userPwd)
                                + "&mobile=" + mobile + "&content=" + HttpUtility.UrlEncode(mess_connector, Encoding.GetEncoding("gb2312")) + "&ext=&rrid=&stime=";
                        }
                        else
                        {
                            SMS_url = "";
                        }
                        try
                        {
                            //发送
                            WebRequest wReq = WebRequest.Create(SMS_url);
                            string[] arrayStr;
                            // The nested using blocks close the reader, the stream and the
                            // response even if reading fails.
                            using (WebResponse wResp = wReq.GetResponse())
                            using (Stream rs = wResp.GetResponseStream())
                            using (StreamReader sr = new StreamReader(rs))
                            {
                                // Only the part of the reply before the first '/' is checked
                                // below.
                                arrayStr = sr.ReadToEnd().Split('/');
                            }
                            int returnValue = 0;
                            bool bo = false;
                            // The second gateway name reports success with a reply starting "OK:",
                            // which is mapped to 200. For example, "OK:123" gives returnValue 200.
                            if (MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                bo = arrayStr[0].StartsWith("OK:") ? false : true;
                                if (!bo) returnValue = 200;
                            }
                            else
                            {
                                // For the other names the first part must be an integer. For
                                // example, "0/ok" gives 0, while "err" fails TryParse.
                                bo = int.TryParse(arrayStr[0], out returnValue) ? false : true;
                            }
                            if (bo)
                            {
                                // An unreadable reply skips the row without marking it, so its
                                // send flag stays as it was.
                                continue;
                            }
                            // Success codes differ by gateway: 200 for the second name, 1 for the
                            // third and 0 for the first. Any other number also leaves the row
                            // unmarked.
                            if (MessageAgentModel.messageSend.Equals("三三得玖"))
                            {
                                if (returnValue == 200) DataBll.UpdateSendFlag(flow_id);
                            }
                            else if (MessageAgentModel.messageSend.Equals("快易通"))
                            {
                                if (returnValue == 1) DataBll.UpdateSendFlag(flow_id);
                            }
                            else
                            {
                                if (returnValue == 0) DataBll.UpdateSendFlag(flow_id);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure in one row is logged with its mobile number, and the loop
                            // moves on to the next row.
                            ErrorLog.WriteErrorLog("发送【待发送短信】给运营商时报错，手机号【" + mobile + "】：" + ex.Message);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【待发送短信】短信报错：" + ex.Message);
                IsStart = true;
            }
        }
        public override void vip_AccurateMarking(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Rows come from GetMkSendContent for allsalehh. A null or empty result sends
                // nothing.
                DataTable dt=DataBll.GetMkSendContent(MessageAutoModel.allsalehh);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string mobile;
                    string card_id;
                    string flow_id;
                    foreach (DataRow mkItem in dt.Rows)
                    {
                        mobile = mkItem["mobile"].ToString();
                        card_id = mkItem["card_id"].ToString();
                        flow_id = mkItem["flow_id"].ToString();
                        // DataRow indexers return DBNull, not null, for empty cells, and
                        // DBNull.ToString gives an empty string, so the result is "" either way.
                        string vip_name = (mkItem["vip_name"] == null ? "" : mkItem["vip_name"]).ToString();
                        // Rows whose mobile is empty or only whitespace are skipped without any
                        // update.
                        if (mobile.Trim() == "")
                        {
                            continue;
                        }
                        string content_message = (mkItem["mess"] == null ? "" : mkItem["mess"]).ToString();

                        string plan_no = (mkItem["plan_no"] == null ? "" : mkItem["plan_no"]).ToString();

                        // A text message is skipped only when OnlySendWx is set, SendType is "2"
                        // and the card has an OpenID. IsOpenID is queried only in that case,
                        // because of short-circuit evaluation. For example, OnlySendWx false sends
                        // regardless of OpenID.
                        if (!ProductModel.OnlySendWx || !(ProductModel.SendType == "2" && DataBll.IsOpenID(card_id)))
                        {
                            // Only SendType "0" or "2" sends text messages; "1" never does.
                            if (ProductModel.SendType == "0" || ProductModel.SendType == "2")
                            {
                                try
                                {
                                    string msg = string.Empty;
                                    // On success the flow row is updated and a log entry is
                                    // written with userEnd appended to the content. On failure the
                                    // gateway's msg is logged and the row is left unchanged.
                                    if (sendMessage.SendMessageByJxt(content_message, mobile, out msg))
                                    {
                                        DataBll.UpdateStatus1(card_id, flow_id, content_message);
                                        DataBll.InsertLog((content_message + MessageAgentModel.userEnd).ToString(), mobile, "精准营销短信文本自动发送", vip_name, card_id);
                                    }
                                    else
                                    {
                                        ErrorLog.WriteErrorLog("发送精准营销短信通知错误：" + msg);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception for one member is logged, and the loop
                                    // continues with the next row.
                                    ErrorLog.WriteErrorLog("精准营销文本短信错误：" + ex.ToString());
                                }
                            }
                        }
                    } 

                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("发送精准营销-营销文本信息错误：" + ex.ToString());
                IsStart = true;
            }
        }
        /// <summary>
        /// 发送消息到决策者
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void SendMessageToDecisionMaker(object sender, ElapsedEventArgs e)
        {
            // Hands the call entirely to the inherited implementation.
            base.SendMessageToDecisionMaker(sender, e);
        }
        /// <summary>
        /// Runs the coupon-use marketing pass through DataBll.ExecVipLsMarkRun. A failure sets
        /// IsStratLa, a flag separate from IsStart.
        /// </summary>
        public override void SendMessageToLsMark(object sender, ElapsedEventArgs e)
        {
            ErrorLog.WriteOtherLog("ls_mark_run", string.Format("准备处理券使用营销方案业务 " + Environment.NewLine));
            try
            {
                DataBll.ExecVipLsMarkRun();
            }
            catch (Exception ex)
            {
                ErrorLog.WriteErrorLog("处理券使用营销方案业务报错：" + ex.Message);
                IsStratLa = true;
            } 
        }

        /// <summary>
        /// 会员分销提成计算后，推荐人产生提成提醒
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void SendMessageVipFaPlan(object sender, ElapsedEventArgs e)
        {
            try
            {
                #region/***营销方案***/
                #region 获取账户信息
                if (MessageAgentModel == null)
                {
                    return;
                }
                #endregion

                string str_auto = MessageAutoModel.vip_faPlan;
                string[] str_accconfig = str_auto.Split('/');
                // vip_faPlan has the form flag/message. Nothing is sent when SendType is "1", as
                // in the gift exchange handler.
                if (str_accconfig[0].ToString().Equals("1") && this.ProductModel.SendType != "1")
                {

                    string mess = str_accconfig[1].ToString(); //分销提成提醒

                    sendMgService.VipFaPlanSendMessage(1,mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh,ref IsStart);
                }
                #endregion
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("发送【会员分销提成计算后，推荐人产生提成提醒】短信报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 会员积分奖励消息服务
        /// </summary>
        public override void VipBonusPointsSendMessage(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (MessageAgentModel == null)
                {
                    return;
                }

                string str_auto = MessageAutoModel.vip_bonus_points;//会员积分奖励提醒
                // vip_bonus_points has the form flag/message, passed with the save send window,
                // userEnd and allsalehh.
                string[] str_accconfig = str_auto.Split('/');

                #region/***自动发送短信***/
                if (str_accconfig[0].ToString().Equals("1"))
                {

                    string mess = str_accconfig[1].ToString(); //会员积分奖励提醒
                    sendMgService.VipBonusPointsSendMessage(1, mess, MessageAutoModel.saveStartSendTiem, MessageAutoModel.saveEndSendTiem, MessageAgentModel.userEnd, MessageAutoModel.allsalehh,ref IsStart);
                }
                #endregion
            }
            catch (Exception ex)
            {
                //写日志
                ErrorLog.WriteErrorLog("处理券会员积分奖励业务报错：" + ex.ToString());
                IsStart = true;
            }
        }

        /// <summary>
        /// 检查客户的消费金额，根据异常设置
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public override void vip_CheckConsumptionSend20190302(object sender, ElapsedEventArgs e)
        {
        }
    }
}
