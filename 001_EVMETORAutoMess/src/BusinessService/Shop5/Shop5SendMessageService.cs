/*
 * Builds and sends a daily sales summary to decision makers, and first sends any texts due after a
 * change to mobile-pay settings. ToDecisionMakerSendMessage is the entry point: after the
 * mobile-pay texts it reads the daysum parameter and goes on only when the current hour and minute
 * match the configured time. It then serves two groups of recipients: the back-office list in
 * SendAdminCore and the single mobile number stored in the parameter in SendWeiXinTongCore. Both
 * collect branch numbers, split them into batches of five, turn each batch's sales rows into text
 * with ConstructionContent, and deliver it through SendAdminMes or SendWeiXinTongMes.
 * GlobalVar.SendType picks the channels everywhere: "0" is SMS, "1" is WeChat, "2" is both.
 */
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.Comm;
using EVMETOR.AutoMess.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace EVMETOR.AutoMess.BusinessService.Shop5
{
    public class Shop5SendMessageService : IShop5SendMessageService
    {
        DataOfSqlServer bllDataOfSqlServer { get; set; }
        /// <summary>
        /// Shared SMS sender used by SendAdminMes. The other send paths create their own instance.
        /// </summary>
        SendMessage sendMessage { get; set; }

        public Shop5SendMessageService()
        {
            this.bllDataOfSqlServer = new DataOfSqlServer();
            this.sendMessage = new SendMessage();
        }

        /// <summary>
        /// 决策者信息
        /// </summary>
        public void ToDecisionMakerSendMessage()
        {
            #region 发送移动支付设置变更的短信
            // Runs on every call, before the time-of-day check, so mobile-pay texts are not
            // limited to the configured summary minute.
            this.SendMobilePayMes();
            #endregion

            DataTable messageInfo = bllDataOfSqlServer.GetMessageInfoAuto();//读取系统参数

            // daysum is a '/'-separated list: [0] the on switch, [1] the send time, [2] the
            // decision maker's mobile number, [3] the headquarters-total flag, [4] the per-branch
            // detail flag.
            string dayStr = messageInfo.Rows[0]["daysum"].ToString(); string[] dayParam;

            if (!string.IsNullOrEmpty(dayStr) && dayStr.Contains("/"))
            {
                dayParam = dayStr.Split('/');
            }
            else { return; }
            // A switch value of "0" or empty stops here. Any other value goes on to the time
            // check.
            if (dayParam.Length == 0 || string.IsNullOrEmpty(dayParam[0]) || dayParam[0] == "0")
            {
                return;
            }

            DateTime timeSet = Convert.ToDateTime(dayParam[1].Trim());

            string date1 = timeSet.ToString("HH");

            string date2 = timeSet.ToString("mm");

            DateTime date3 = DateTime.Now;
            bool resultTime = false;
            // Only hour and minute are compared. With a configured "18:30", the summary goes out
            // only when the method is called during 18:30, so the caller has to run it at least
            // once a minute.
            resultTime = (Convert.ToInt32(date1) == Convert.ToInt32(date3.Hour) && Convert.ToInt32(date2) == Convert.ToInt32(date3.Minute));//时分需要对得上

            if (resultTime == true)//如果满足时间就继续发送
            {
                ErrorLog.WriteOtherLog("JugleInfo", "执行时间：" + date3.ToString() + "\r\n");
                DataTable dt = new DataTable();

                // The send type decides which recipient query provides the back-office
                // decision-maker rows for SendAdminCore.
                switch (GlobalVar.SendType)
                {
                    case "0":
                        dt = bllDataOfSqlServer.GetNoteRmp();
                        break;
                    case "1":
                        dt = bllDataOfSqlServer.GetWxrmp();
                        break;
                    case "2":
                        dt = bllDataOfSqlServer.GetWxAndSmsrmp();
                        break;
                    default:
                        dt = null;
                        break;
                }

                try
                {
                    // Flags missing from a shorter daysum count as off, so a four-part value never
                    // sends per-branch detail.
                    bool isSendDetailSaleData = dayParam.Length > 4 && dayParam[4] == "1";
                    bool IsHeadquarters = dayParam.Length > 3 && dayParam[3] == "1";
                    #region 发送后台的决策人员
                    this.SendAdminCore(dt, date3,isSendDetailSaleData, IsHeadquarters);
                    #endregion  发送后台的决策人员

                    #region 发送微信通上设置的决策人员
                    string DecisionMakerMoblie = dayParam[2].ToString();
                    // IsChecked repeats the switch, which was already known to be non-zero.
                    // SendWeiXinTongMes sends nothing when it is false.
                    bool IsChecked = dayParam[0].ToString().Equals("1");
                    this.SendWeiXinTongCore(DecisionMakerMoblie, IsChecked, isSendDetailSaleData, IsHeadquarters, date3);
                    #endregion 发送微信通上设置的决策人员

                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("执行决策者信息异常：" + ex.Message);
                }
            }
        }

        ///发送移动支付设置变更的短信
        private void SendMobilePayMes()
        {
            // Mobile-pay notices go only by SMS, so a WeChat-only setup skips them.
            if (GlobalVar.SendType != "1")
            {
                DataTable dt = bllDataOfSqlServer.GetMobilePayMess(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"), DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
                string mess = string.Empty;
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Every row gets the message text from the first row. Only the recipient and
                    // ids change from row to row.
                    mess = dt.Rows[0]["mess"].ToString();
                }
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        SendMessage mess1 = new SendMessage();
                        string mobile = dr["mobile"].ToString();
                        string card_id = dr["card_id"].ToString();
                        string resultPostMessage = string.Empty;
                        if (mess1.SendMessageByJxt(mess, mobile, out resultPostMessage))
                        {
                            // The row is marked with its card_id and flow_id only after a
                            // successful send, so a failed text is not marked.
                            bllDataOfSqlServer.Eshop5UpdateMobilePayMessDuanXin(card_id, dr["flow_id"].ToString());
                            bllDataOfSqlServer.InsertLog(mess, mobile, "修改移动支付设置后自动发送", "决策者");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each row has its own try, so one failing recipient does not stop the
                        // rest. Column 1 is used as the recipient in the error log.
                        bllDataOfSqlServer.InsertLog(mess + "错误" + ex.ToString(), dr[1].ToString(), "修改移动支付设置后自动发送", "决策者");
                    }
                }
            }
        }

        /// <summary>
        /// 发送后台的决策人员
        /// </summary>
        /// <param name="dtRMP"></param>
        /// <param name="nowTime"></param>
        /// <param name="isSendDetailSaleData"></param>
        /// <param name="IsHeadquarters"></param>
        private void SendAdminCore(System.Data.DataTable dtRMP, DateTime nowTime, bool isSendDetailSaleData, bool IsHeadquarters)
        {
            // Each row is one back-office decision maker. Column 0 is the receive level, 1 the
            // card id, 3 the phone or branch number, 4 the mobile number, and 5 the album number
            // used when the send type is "2".
            foreach (DataRow dr in dtRMP.Rows)
            {
                List<string> BranchNos = GetSendBranchNos(dr);
                if (BranchNos == null || BranchNos.Count == 0)
                {
                    continue;
                }
                string logbranchNos = string.Empty;
                foreach (string logBranchNo in BranchNos)
                {
                    logbranchNos += logBranchNo + "|";
                }

                
                ErrorLog.WriteErrorLog("发送后台的决策人员--当前时间内需要发送的门店集合：" + logbranchNos);
                // isStop is the number of five-branch batches, rounded up. With 12 branches it is
                // 12/5 = 2, plus 1 for the remainder, so 3. It is passed as the size argument to
                // the send methods and goes up by one when a headquarters total is sent.
                int isStop = BranchNos.Count / 5;

                if (BranchNos.Count % 5 > 0)
                {
                    isStop++;
                }
                string contentSend = string.Empty;
                string DecisionMakerMoblie = dr[4].ToString();
                string DecisionMakerTel = dr[3].ToString();
                string CardId = dr[1].ToString();
                string albumNo = string.Empty;

                if (GlobalVar.SendType == "2") albumNo = dr[5].ToString();

                //总部短信内容发送
                if (IsHeadquarters)
                {
                    DataTable NoteMess = bllDataOfSqlServer.GetSaleData(BranchNos);
                    if (NoteMess != null && NoteMess.Rows.Count > 0)
                    {
                        this.ConstructionContent(NoteMess, false, IsHeadquarters, ref contentSend);
                        // The arguments bind to SendAdminMes's parameters by position, so this
                        // order decides which value it uses as card id, phone number and branch.
                        this.SendAdminMes(nowTime, DecisionMakerMoblie, contentSend.TrimEnd(';'), DecisionMakerTel, CardId, albumNo, isStop);
                        isStop++;
                    }
                    // contentSend is cleared after each message because ConstructionContent
                    // appends to it and does not replace it.
                    contentSend = string.Empty;
                }

                if (isSendDetailSaleData)
                {

                    List<string> bm = new List<string>();
                    string bmLog = string.Empty;
                    // Batching applies only when there are more than four branches. Each time i
                    // reaches 4, the first five branches are sent, removed from the list, and i is
                    // reset to -1 so the loop starts again at index 0. With 12 branches this sends
                    // 5 and 5 and leaves 2 for the block below.
                    for (int i = 0; i < BranchNos.Count; i++)
                    {
                        if (BranchNos.Count > 4)
                        {
                            bm.Add(BranchNos[i]);
                            bmLog += BranchNos[i] + "|";

                            if (BranchNos.Count > 4 && i == 4)
                            {
                                ErrorLog.WriteErrorLog("分批发送门店集合：" + bmLog);

                                DataTable NoteMess = bllDataOfSqlServer.GetBranchSaleData(bm);
                                if (NoteMess != null && NoteMess.Rows.Count > 0)
                                {
                                    this.ConstructionContent(NoteMess, isSendDetailSaleData, false, ref contentSend);
                                    this.SendAdminMes(nowTime, DecisionMakerMoblie, contentSend.TrimEnd(';'), DecisionMakerTel, CardId, albumNo, isStop);
                                }

                                BranchNos.RemoveRange(0, 5);
                                bm.Clear();
                                bmLog = string.Empty;
                                contentSend = string.Empty;
                                i = -1;
                            }
                        }
                    }

                    // Sends the remainder, or the whole list when it had four or fewer branches to
                    // begin with.
                    if (BranchNos.Count > 0)
                    {
                        foreach (string branchNo in BranchNos)
                        {
                            bmLog += branchNo + "|";
                        }

                        ErrorLog.WriteErrorLog("分批发送门店集合：" + bmLog);

                        DataTable NoteMess = bllDataOfSqlServer.GetBranchSaleData(BranchNos);
                        if (NoteMess != null && NoteMess.Rows.Count > 0)
                        {
                            this.ConstructionContent(NoteMess, isSendDetailSaleData, false, ref contentSend);
                            this.SendAdminMes(nowTime, DecisionMakerMoblie, contentSend.TrimEnd(';'), DecisionMakerTel, CardId, albumNo, isStop);
                        }

                        BranchNos.Clear();
                        bmLog = string.Empty;
                        contentSend = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        ///  发送微信通上设置的决策人员
        /// </summary>
        /// <param name="DecisionMakerMoblie"></param>
        /// <param name="IsChecked"></param>
        /// <param name="isSendDetailSaleData"></param>
        /// <param name="IsHeadquarters"></param>
        /// <param name="nowTime"></param>
        private void SendWeiXinTongCore(string DecisionMakerMoblie, bool IsChecked, bool isSendDetailSaleData, bool IsHeadquarters, DateTime nowTime)
        {
            // Nothing is sent when the mobile number in daysum is empty. Otherwise every approved
            // branch is included, whatever the decision maker's level.
            if (!string.IsNullOrEmpty(DecisionMakerMoblie))
            {
                List<string> BranchNos = new List<string>();
                //获取已经审核的门店集合
                DataTable dtBranchs = this.bllDataOfSqlServer.GetEffectiveBranchNos();

                string logbranchNos = string.Empty;
                if (dtBranchs != null && dtBranchs.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtBranchs.Rows)
                    {
                        BranchNos.Add(dr[0].ToString());
                        logbranchNos += dr[0].ToString() + "|";
                    }
                }

                ErrorLog.WriteErrorLog("发送微信通上设置的决策人员--当前时间段内需要发送的门店集合：" + logbranchNos);

                // The same rounded-up batch count as in SendAdminCore. For example, 7 branches
                // give 7/5 = 1, plus 1 for the remainder, so 2.
                int isStop = BranchNos.Count / 5;

                if (BranchNos.Count % 5 > 0)
                {
                    isStop++;
                }

                string contentSend = string.Empty;

                if (IsHeadquarters)
                {
                    //总部短信内容发送
                    DataTable NoteMess = bllDataOfSqlServer.GetSaleData(BranchNos);
                    if (NoteMess != null && NoteMess.Rows.Count > 0)
                    {
                        ConstructionContent(NoteMess, false, IsHeadquarters, ref contentSend);
                        SendWeiXinTongMes(IsChecked, nowTime, DecisionMakerMoblie, contentSend.TrimEnd(';'), isStop);
                        isStop++;
                    }
                    contentSend = string.Empty;
                }

                {
                    //短信内容发送
                    if (isSendDetailSaleData)
                    {
                        List<string> bm = new List<string>();
                        string bmLog = string.Empty;
                        // The same five-at-a-time loop as in SendAdminCore. Resetting i to -1
                        // restarts it on the shortened list until four or fewer branches remain.
                        for (int i = 0; i < BranchNos.Count; i++)
                        {                            
                            if (BranchNos.Count > 4)
                            {
                                bm.Add(BranchNos[i]);
                                bmLog += BranchNos[i] + "|";
                                if (BranchNos.Count > 4 && i == 4)
                                {                                    
                                    ErrorLog.WriteErrorLog("分批发送门店集合：" + bmLog);

                                    DataTable NoteMess = bllDataOfSqlServer.GetBranchSaleData(bm);
                                    if (NoteMess != null && NoteMess.Rows.Count > 0)
                                    {
                                        ConstructionContent(NoteMess, isSendDetailSaleData, false, ref contentSend);
                                        SendWeiXinTongMes(IsChecked, nowTime, DecisionMakerMoblie, contentSend.TrimEnd(';'), isStop);
                                    }

                                    BranchNos.RemoveRange(0, 5);                                    
                                    bm = new List<string>();
                                    bm.Clear();
                                    bmLog = string.Empty;
                                    contentSend = string.Empty;

                                    i = -1;
                                }
                            }
                        }

                        // The last batch of one to five branches, or the whole list if it never
                        // had more than four.
                        if (BranchNos.Count > 0)
                        {
                            foreach (string branchNo in BranchNos)
                            {
                                bmLog += branchNo + "|";
                            }
                            ErrorLog.WriteErrorLog("分批发送门店集合：" + bmLog);

                            DataTable NoteMess = bllDataOfSqlServer.GetBranchSaleData(BranchNos);
                            if (NoteMess != null && NoteMess.Rows.Count > 0)
                            {
                                ConstructionContent(NoteMess, isSendDetailSaleData, false, ref contentSend);
                                SendWeiXinTongMes(IsChecked, nowTime, DecisionMakerMoblie, contentSend.TrimEnd(';'), isStop);
                            }

                            BranchNos.Clear();
                            bm = new List<string>();
                            bm.Clear();
                            contentSend = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 组合要发送的门店
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private List<string> GetSendBranchNos(DataRow row)
        {
            List<string> BranchNos = new List<string>();
            string ReceiveLevel = row[0].ToString();

            // Receive level "总部" takes every approved branch, "区域" takes the branches of the area
            // in column 2, and any other level takes the single branch in column 3. Empty lookups
            // return an empty list, and the caller skips that row.
            switch (ReceiveLevel)
            {
                case "总部":
                    DataTable dtBranchs = bllDataOfSqlServer.GetEffectiveBranchNos();
                    if (dtBranchs != null && dtBranchs.Rows.Count > 0)
                    {
                        foreach (DataRow drBm in dtBranchs.Rows)
                        {
                            BranchNos.Add(drBm[0].ToString());
                        }
                    }
                    break;
                case "区域":
                    if (!string.IsNullOrEmpty(row[2].ToString()))
                    {
                        DataTable branchs = bllDataOfSqlServer.GetBranchByAreaBranchNo(row[2].ToString());
                        if (branchs != null && branchs.Rows.Count > 0)
                        {
                            foreach (DataRow rowBranch in branchs.Rows)
                            {
                                BranchNos.Add(rowBranch[0].ToString());
                            }
                        }
                    }
                    break;
                default:
                    if (!string.IsNullOrEmpty(row[3].ToString()))
                    {
                        BranchNos.Add(row[3].ToString());
                    }
                    break;
            }
            return BranchNos;
        }

        /// <summary>
        /// 通过读到的需要发送的门店和业务节点组合 要发送的信息
        /// </summary>
        /// <param name="dbMessInfo"></param>
        /// <param name="isSendDetailSaleData"></param>
        /// <param name="IsHeadquarters"></param>
        /// <param name="Content"></param>
        private void ConstructionContent(DataTable dbMessInfo,bool isSendDetailSaleData, bool IsHeadquarters, ref string Content)
        {
            try
            {
                
                // An empty or null table replaces Content with a no-business notice. Otherwise
                // text is appended to what the caller passed in.
                if (dbMessInfo == null || dbMessInfo.Rows.Count < 1)
                {                    
                    Content = "今天没有营业。";
                }
                else
                {
                    if (IsHeadquarters)
                    {
                        for (int i = 0; i <= dbMessInfo.Rows.Count - 1; i++)
                        {
                            // Headquarters rows hold total sales, cost and margin in columns 0 to
                            // 2. Each segment ends with ';', and callers trim the last one.
                            Content += "总销售金额为：" + dbMessInfo.Rows[i][0].ToString()
                                    + "，总销售成本为：" + dbMessInfo.Rows[i][1].ToString()
                                    + "，总销售毛利为：" + dbMessInfo.Rows[i][2].ToString() + ";";
                        }
                    }

                    if(isSendDetailSaleData)
                    {
                        for (int i = 0; i <= dbMessInfo.Rows.Count - 1; i++)
                        {
                            // Detail rows put the branch label from column 1 in brackets, followed
                            // by sales, cost and margin from columns 2 to 4.
                            Content += "["+dbMessInfo.Rows[i][1]+"]总销售金额为：" + dbMessInfo.Rows[i][2].ToString() 
                                    + "，总销售成本为：" + dbMessInfo.Rows[i][3].ToString() 
                                    + "，总销售毛利为：" + dbMessInfo.Rows[i][4].ToString() + ";";
                        }
                    }
                        
                }
            }
            catch (Exception ex)
            {
                // If building the text fails, the error is logged and caught, and Content keeps
                // whatever was appended before the failure.
                ErrorLog.WriteErrorLog("构造决策者信息内容失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 发送后台的决策人员
        /// </summary>
        /// <param name="NowTime"></param>
        /// <param name="CardId"></param>
        /// <param name="Content"></param>
        /// <param name="BranchNo"></param>
        /// <param name="Tel"></param>
        /// <param name="Tel2"></param>
        /// <param name="size"></param>
        private void SendAdminMes(DateTime NowTime, string CardId, string Content, string BranchNo, string Tel, string Tel2, int size)
        {
            try
            {
                // Any send type other than "0" adds a WeChat record for CardId, unless
                // IsSendWeiXin reports one already exists for this time, card and size.
                if (GlobalVar.SendType != "0")
                {
                    if (!string.IsNullOrEmpty(CardId))
                    {
                        if (!bllDataOfSqlServer.IsSendWeiXin(NowTime, CardId, size))
                        {
                            bllDataOfSqlServer.EshopInsertMes_JugleWX(CardId, "K", Content, BranchNo, NowTime);
                        }
                    }
                }

                if (GlobalVar.SendType != "1")
                {
                    if (!string.IsNullOrEmpty(CardId))
                    {
                        string resultPostMessage = string.Empty;

                        if (!bllDataOfSqlServer.IsSendDuanXinJueCe(NowTime, CardId, size))
                        {
                            // With send type "0" the SMS goes to Tel, and with "2" it goes to
                            // Tel2. Both the send record and the log are written only after a
                            // successful send.
                            if (this.sendMessage.SendMessageByJxt(Content, GlobalVar.SendType == "0" ? Tel : Tel2, out resultPostMessage))
                            {
                                bllDataOfSqlServer.Eshop5InsertJugleDuanXin(CardId, "K", Content, BranchNo, NowTime);
                                this.bllDataOfSqlServer.InsertLog(Content, Tel, "每日营业情况自动发送", "决策者");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the content and the Tel value and then caught, so a
                // failure for one recipient does not stop the caller's loop.
                this.bllDataOfSqlServer.InsertLog(Content + "错误" + ex.ToString(), Tel, "每日营业情况自动发送", "决策者");
            }
        }

        /// <summary>
        /// 微信通
        /// </summary>
        /// <param name="IsChecked"></param>
        /// <param name="NowTime"></param>
        /// <param name="Mobile"></param>
        /// <param name="Content"></param>
        /// <param name="size"></param>
        private void SendWeiXinTongMes(bool IsChecked, DateTime NowTime, string Mobile, string Content, int size)
        {
            try
            {
                // When the switch is off, neither channel sends anything.
                if (IsChecked)
                {
                    //微信
                    if (GlobalVar.SendType != "0")
                    {
                        // The WeChat path needs a card id, which is looked up from the mobile
                        // number. If no card is found, only the SMS path can still send.
                        string cardid = SIGfunc.GetCardIDByMobile(Mobile);
                        if (!string.IsNullOrEmpty(cardid))
                        {
                            if (!bllDataOfSqlServer.IsSendWeiXin(NowTime, cardid, size))
                            {
                                bllDataOfSqlServer.EshopInsertVip_MessageWX(cardid, "K", Content, NowTime);
                            }
                        }
                    }

                    if (GlobalVar.SendType != "1")
                    {
                        if (!string.IsNullOrEmpty(Mobile))
                        {
                            SendMessage SendMessage = new SendMessage();
                            string resultPostMessage = string.Empty;
                            // Unlike SendAdminMes, this SMS path has no duplicate check and stores
                            // no send record. It only writes a log entry on success.
                            if (SendMessage.SendMessageByJxt(Content, Mobile, out resultPostMessage))
                            {
                                this.bllDataOfSqlServer.InsertLog(Content, Mobile, "每日营业情况自动发送", "决策者");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.bllDataOfSqlServer.InsertLog(Content + "错误" + ex.ToString(), Mobile, "每日营业情况自动发送", "决策者");
            }
        }
    }
}
