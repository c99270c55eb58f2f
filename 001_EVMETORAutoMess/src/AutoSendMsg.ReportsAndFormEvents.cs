/*
 * Runs the auto-messaging window's timed jobs and its settings and window event handlers. One
 * timer handler reports growth of the message queue to a remote endpoint. Two handlers read a
 * slash-separated schedule and, at its exact hour and minute, build sales summaries that are
 * queued as WeChat messages or sent by SMS, with SMS outcomes logged. Other timer handlers only
 * delegate to service objects. The OK handler validates every enabled rule, calls SaveParam, and
 * re-arms the main timer with the entered minute interval.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Media;
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.Comm;
using System.Timers;

namespace EVMETOR.AutoMess
{
	public partial class AutoSendMsg : Form
	{
        /// <summary>
        /// Reports only the messages added since the last report, using _havenum as the running
        /// baseline. For example, with 120 queued and _havenum at 100, it posts num=20 and sets
        /// _havenum to 120. Nothing happens when the count has not grown or no supplier is
        /// configured.
        /// </summary>
        void SendMessageToCompany(object sender, ElapsedEventArgs e)
        {

            string supplier = bllDataOfSqlServer.GetSystemValue("mess_supplier", "");
            string netUser = bllDataOfSqlServer.GetSystemValue("link_net_user", "");
            long count = bllDataOfSqlServer.GetMessageCount();//获取消息队列数量

            if (count - _havenum > 0 && supplier.Trim() != "")
            {
                // Disabling the sender timer keeps further Elapsed events from firing while the
                // upload is in progress. It is re-enabled once the report attempt finishes.
                System.Timers.Timer myTimer = sender as System.Timers.Timer;
                myTimer.Enabled = false;
                string id = bllDataOfSqlServer.GetSystemValue("Key_ID", "");
                if (id != "")
                {
                    // The stored key ID is decrypted before posting. An empty value is posted
                    // unchanged.
                    id = EncryptAndDecrypt.Decrypt(id);
                }
                NameValueCollection postValues = new NameValueCollection();
                postValues.Add("sissappkey", "sms");
                postValues.Add("no", id);
                postValues.Add("product", GlobalVar.AppName);
                postValues.Add("username", bllDataOfSqlServer.GetCustomName());
                postValues.Add("num", (count - _havenum).ToString());
                postValues.Add("supply", supplier);
                postValues.Add("user_id", netUser);

                try
                {
                    using (WebClient client = new WebClient())
                    {
                         NameValueCollection newchargesValues = new NameValueCollection(postValues);
                         // The target address comes from the SendMsgNumUrl node of the config
                         // file. The literal is the fallback used when that node is absent.
                         client.UploadValues(SIXmlEditor.GetXmlNode(Application.StartupPath + @"\" + GlobalVar.ConfigFile, "MMSSETTINGS", "SendMsgNumUrl", "http://www.vendor.example/online/sendMsgNum.aspx"), "POST", newchargesValues);
                    }
                }
                catch (Exception error)
                {
                }

                // The baseline advances even when the upload threw, because the empty catch above
                // swallows the error. So a failed report is not retried for those messages.
                _havenum = count;
                myTimer.Enabled = true;
            }
        }

		/// <summary>
		/// Reads the daily-summary schedule from the daysum field, split on '/'. Part 0 is an
		/// on/off flag ("0" disables all sending). Part 1 is the send time, part 2 an extra mobile
		/// number, and part 3 "1" turns on sending to decision makers. For example,
		/// "1/21:30/&lt;mobile&gt;/1" sends to both kinds of recipient at 21:30.
		/// </summary>
		void SendMessageToDecisionMakerForEshop4(object sender, ElapsedEventArgs e)
		{
            System.Data.DataTable dt = new System.Data.DataTable();
            dt = bllDataOfSqlServer.GetMessageInfoAuto();

            string daysum = dt.Rows[0]["daysum"].ToString();
			string daysumF = daysum;
			string[] daysums = daysumF.Split('/');

			if (daysums[0] == "0") return;
			if (String.IsNullOrEmpty(daysum)) return;
			if (daysums.Length <= 0 || String.IsNullOrEmpty(daysums[0])) return;

			DateTime time = Convert.ToDateTime(daysums[1].ToString().Trim());
			string hour = time.ToString("HH"), minute = time.ToString("mm");
			DateTime now = DateTime.Now;
			// Only hour and minute are compared, so the job acts on every tick that falls inside
			// the configured minute and does nothing at other times.
			if (Convert.ToInt32(hour) == Convert.ToInt32(now.Hour) && Convert.ToInt32(minute) == Convert.ToInt32(now.Minute))
			{
                ErrorLog.WriteOtherLog("JugleInfo", "执行时间："+now.ToString() + "\r\n");

                DataTable netDT = new DataTable();
                netDT = bllDataOfSqlServer.GetMessageInfo();

				string supplier = netDT.Rows[0]["mess_supplier"].ToString();
				string netUser = netDT.Rows[0]["link_net_user"].ToString();
				string netPassword = netDT.Rows[0]["link_net_pass"].ToString();
				string netMessName = netDT.Rows[0]["link_net_messname"].ToString();
				string netrf_id = netDT.Rows[0]["link_net_id"].ToString();
				DataTable rmpDT = new DataTable();
				// GlobalVar.SendType picks which recipient list is read: "0" gives the SMS list
				// and any other value the WeChat list. The channel actually used further down is
				// decided separately by the send_type system parameter.
				if (GlobalVar.SendType == "0")
				{
                    rmpDT = bllDataOfSqlServer.GetNoteRmp();
				}
				else
				{
                    rmpDT = bllDataOfSqlServer.GetWxrmp();
				}
				string yinyeinfo = "";
				if (daysums[3] == "1")
				{//按系统已有决策者发送今日营业信息
					// Each recipient row carries its role in column 0, SMS mobile in 1, area in 2,
					// shop ID in 3 and WeChat card ID in 4. The role decides which shops the
					// summary covers.
					List<string> shopids = new List<string>();
					foreach (DataRow dr in rmpDT.Rows)
					{
						dt = new DataTable();
						//总部权限
						if (dr[0].ToString().Equals("总部"))
						{
							// Headquarters-level recipients get the "ALL" marker, which
							// GetSaleData is asked to treat as every shop.
							shopids.Add("ALL");
						}
						//区域管理
						else if (dr[0].ToString().Equals("区域"))
						{
							// Area recipients cover every branch in their area. A row without an
							// area, or whose area has no branches, is skipped without sending.
							// Each continue here happens before anything is added, so the shop
							// list is still empty for the next row.
							if (String.IsNullOrEmpty(dr[2].ToString())) continue;
							DataTable areaDT = bllDataOfSqlServer.GetBranchByArea(dr[2].ToString());
							if (areaDT == null || areaDT.Rows.Count <= 0) continue;
							foreach (DataRow areadr in areaDT.Rows)
							{
								shopids.Add(areadr[0].ToString());
							}
						}
						//门店管理
						else
						{
							if (String.IsNullOrEmpty(dr[3].ToString())) continue;
							shopids.Add(dr[3].ToString());
						}

						//替换短信内容
						dt = bllDataOfSqlServer.GetSaleData(shopids);
						yinyeinfo = "";
						if (dt == null || dt.Rows.Count < 1)
						{
							yinyeinfo = "今天没有营业。";
						}
						else
						{
							// Each result row appends amount, cost and gross profit with no
							// separator between rows. When there are no rows, the text says there
							// was no business today.
							for (int i = 0; i <= dt.Rows.Count - 1; i++)
							{
								yinyeinfo = yinyeinfo + "总销售金额为：" + dt.Rows[i][0].ToString() + "，总销售成本为：" + dt.Rows[i][1].ToString() + "，总销售毛利为：" + dt.Rows[i][2].ToString();
							}
						}

						//微信发送
						if (SIGfunc.GetSysParm("send_type", "0") == "1")
						{
                            // A WeChat message is queued only when IsSendWeiXin returns false for
                            // this time and card ID. This keeps repeated ticks in the same minute
                            // from queuing it again.
                            if (!bllDataOfSqlServer.IsSendWeiXin(now, dr[4].ToString(), 0))
                            {
                                bllDataOfSqlServer.InsertJugleWX(dr[4].ToString(), "K", yinyeinfo, dr[3].ToString());
                            }
						}
						else
						{
							try
							{
								SendMessage message = new SendMessage();
								string jxtId = "";
								// The SMS log entry is written only when the send reports success.
								// A thrown exception is logged with its text appended to the
								// message instead.
								if (message.SendMessageByJxt(yinyeinfo, dr[1].ToString(), out jxtId))
								{
                                    bllDataOfSqlServer.InsertLog(yinyeinfo, dr[1].ToString(), "每日营业情况自动发送", "决策者");
								}
							}
							catch (Exception error)
							{
                                bllDataOfSqlServer.InsertLog(yinyeinfo + "错误" + error.ToString(), dr[1].ToString(), "每日营业情况自动发送", "决策者");
							}
                        }
						// Clearing here resets the shop list so the next recipient's summary does
						// not include this one's shops.
						shopids.Clear();
					}
				}

				// A non-empty part 2 sends an all-shop summary to that one mobile number, in
				// addition to any decision-maker messages.
				if (!String.IsNullOrEmpty(daysums[2].ToString()))
				{//按指定手机号发送今日营业信息
					//替换短信内容
					DataTable dtdaysums = new DataTable();
					List<string> shopids = new List<string>();
					shopids.Add("ALL");
					dtdaysums = bllDataOfSqlServer.GetSaleData(shopids);
					string dtdaysumsInfo = "";
					if (dtdaysums == null || dtdaysums.Rows.Count < 1)
					{
						dtdaysumsInfo = "今天没有营业。";
					}
					else
					{
						for (int i = 0; i <= dtdaysums.Rows.Count - 1; i++)
						{
							dtdaysumsInfo = dtdaysumsInfo + "总销售金额为：" + dtdaysums.Rows[i][0].ToString() + "，总销售成本为：" + dtdaysums.Rows[i][1].ToString() + "，总销售毛利为：" + dtdaysums.Rows[i][2].ToString();
						}
					}

					if (SIGfunc.GetSysParm("send_type", "0") == "1")
					{
						// The WeChat path resolves the mobile number to a card ID, because the
						// WeChat queue and its duplicate check are keyed by card.
						string cardid = SIGfunc.GetCardIDByMobile(daysums[2]);
                        if (!bllDataOfSqlServer.IsSendWeiXin(now, cardid, 0))
                        {
                            bllDataOfSqlServer.InsertJugleWX(cardid, "K", dtdaysumsInfo);
                        }
					}
					else
					{
						// The SMS to the extra number needs part 0 to be exactly "1". Other
						// non-"0" flag values reach this point but send nothing.
						if (daysums[0].ToString().Equals("1"))
						{
							try
							{
								SendMessage message = new SendMessage();
								string jxtId = "";
								if (message.SendMessageByJxt(dtdaysumsInfo, daysums[2].ToString(), out jxtId))
								{
                                    bllDataOfSqlServer.InsertLog(dtdaysumsInfo, daysums[2].ToString(), "每日营业情况自动发送", "决策者");
								}
							}
							catch (Exception error)
							{
                                bllDataOfSqlServer.InsertLog(dtdaysumsInfo + "错误" + error.ToString(), daysums[2].ToString(), "每日营业情况自动发送", "决策者");
							}
						}
                    }

				}
			}
		}

        /// <summary>
        /// Decision-maker messaging for this product is handled entirely by
        /// shop5SendMessageService.
        /// </summary>
        void SendMessageToDecisionMakerForEshopFS5(object sender, ElapsedEventArgs e)
        {
            shop5SendMessageService.ToDecisionMakerSendMessage();
        }

        void SendMessageToDecisionMakerForEshopYYT6(object sender, ElapsedEventArgs e)
        {
            shop5SendMessageService.ToDecisionMakerSendMessage();
            // After the decision-maker messages, stored-value expiry reminders are also produced
            // on the same tick.
            brinoriaSendMessageService.VipStoredExpireWarn();//储值到期提醒消息
        }

		/// <summary>
		/// Follows the same schedule and recipient logic as SendMessageToDecisionMakerForEshop4,
		/// with two differences. The timer is stopped for the whole run, and WeChat and SMS can
		/// both be sent. Because the early returns sit inside the try, the finally block restarts
		/// the timer on every path.
		/// </summary>
		void SendMessageToDecisionMakerForEbeauty(object sender, ElapsedEventArgs e)
		{
            System.Timers.Timer myTimer = sender as System.Timers.Timer;
            myTimer.Stop();
            try
            {

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = bllDataOfSqlServer.GetMessageInfoAuto();

            string daysum = dt.Rows[0]["daysum"].ToString();
            string daysumF = daysum;
            string[] daysums = daysumF.Split('/');

            if (daysums[0] == "0") return;
            if (string.IsNullOrEmpty(daysum)) return;
            if (daysums.Length <= 0 || string.IsNullOrEmpty(daysums[0])) return;

			DateTime time = Convert.ToDateTime(daysums[1].ToString().Trim());
			string hour = time.ToString("HH"), minute = time.ToString("mm");
			DateTime now = DateTime.Now;
			if (Convert.ToInt32(hour) == Convert.ToInt32(now.Hour) && Convert.ToInt32(minute) == Convert.ToInt32(now.Minute))
			{
                ErrorLog.WriteOtherLog("JugleInfo", "执行时间：" + now.ToString() + "\r\n");
				DataTable rmpDT = new DataTable();
				// SendType "2" reads a combined WeChat-and-SMS recipient list. Any value other
				// than "0", "1" or "2" leaves the table empty, so no decision maker is messaged.
				if (GlobalVar.SendType == "0")
				{
                    rmpDT = bllDataOfSqlServer.GetNoteRmp();
				}
				else if (GlobalVar.SendType == "1")
				{
                    rmpDT = bllDataOfSqlServer.GetWxrmp();
				}
				else if (GlobalVar.SendType == "2")
				{
                    rmpDT = bllDataOfSqlServer.GetWxAndSmsrmp();
				}
				string yinyeinfo = "";
				if (daysums[3] == "1")
				{
					//按系统已有决策者发送今日营业信息
					List<string> shopids = new List<string>();
					foreach (DataRow dr in rmpDT.Rows)
					{
                        dt = new DataTable();
						//总部权限
						if (dr[0].ToString().Equals("总部"))
						{
							shopids.Add("ALL");
						}
						else if (dr[0].ToString().Equals("区域"))
						{
							//区域管理
							if (String.IsNullOrEmpty(dr[2].ToString())) continue;
                            DataTable areaDT = bllDataOfSqlServer.GetBranchByArea(dr[2].ToString());
							if (areaDT == null || areaDT.Rows.Count <= 0) continue;
							foreach (DataRow areadr in areaDT.Rows)
							{
								shopids.Add(areadr[0].ToString());
							}
						}
						else
						{
							//门店管理
							if (String.IsNullOrEmpty(dr[3].ToString())) continue;
							shopids.Add(dr[3].ToString());
						}

						//替换短信内容
                        dt = bllDataOfSqlServer.GetSaleData(shopids);
						yinyeinfo = "";
						if (dt == null || dt.Rows.Count < 1)
						{
							yinyeinfo = "今天没有营业。";
						}
						else
						{
							for (int i = 0; i <= dt.Rows.Count - 1; i++)
							{
								yinyeinfo = yinyeinfo + "总销售金额为：" + dt.Rows[i][0].ToString() + "，总销售成本为：" + dt.Rows[i][1].ToString() + "，总销售毛利为：" + dt.Rows[i][2].ToString();
							}
						}

						//微信发送-微信跟短信可一起发送，那样已经失去微信的意义啦
                        if (SIGfunc.GetSysParm("send_type", "0") != "0")
                        {
                            if (!bllDataOfSqlServer.IsSendWeiXin(now, dr[4].ToString(), 0))
                            {
                                bllDataOfSqlServer.InsertJugleWX(dr[4].ToString(), "K", yinyeinfo, dr[3].ToString());
                            }
                        }

						//短信发送
                        if (SIGfunc.GetSysParm("send_type", "0") != "1")
                        {
                            try
                            {
                                SendMessage message = new SendMessage();
                                string jxtId = "";
                                if (message.SendMessageByJxt(yinyeinfo, dr[1].ToString(), out jxtId))
                                {
                                    bllDataOfSqlServer.InsertLog(yinyeinfo, dr[1].ToString(), "每日营业情况自动发送", "决策者");
                                }
                            }
                            catch (Exception error)
                            {
                                bllDataOfSqlServer.InsertLog(yinyeinfo + "错误" + error.ToString(), dr[1].ToString(), "每日营业情况自动发送", "决策者");
                            }
                        }
						shopids.Clear();
					}
				}

				if (!String.IsNullOrEmpty(daysums[2].ToString()))
				{
					//按指定手机号发送今日营业信息
					//替换短信内容
					DataTable dtdaysums = new DataTable();
					List<string> shopids = new List<string>();
					shopids.Add("ALL");
					dtdaysums = bllDataOfSqlServer.GetSaleData(shopids);
					string dtdaysumsInfo = "";
					if (dtdaysums == null || dtdaysums.Rows.Count < 1)
					{
						dtdaysumsInfo = "今天没有营业。";
					}
					else
					{
						for (int i = 0; i <= dtdaysums.Rows.Count - 1; i++)
						{
							dtdaysumsInfo = dtdaysumsInfo + "总销售金额为：" + dtdaysums.Rows[i][0].ToString() + "，总销售成本为：" + dtdaysums.Rows[i][1].ToString() + "，总销售毛利为：" + dtdaysums.Rows[i][2].ToString();
						}
					}

					//微信发送
                    if (SIGfunc.GetSysParm("send_type", "0") != "0")
                    {
                        string cardid = SIGfunc.GetCardIDByMobile(daysums[2]);
                        if (!bllDataOfSqlServer.IsSendWeiXin(now, cardid, 0))
                        {
                            bllDataOfSqlServer.InsertJugleWX(cardid, "K", dtdaysumsInfo);
                        }
                    }

					//短信发送
                    if (SIGfunc.GetSysParm("send_type", "0") != "1")
                    {
                        if (daysums[0].ToString().Equals("1"))
                        {
                            try
                            {
                                SendMessage message = new SendMessage();
                                string jxtId = "";
                                if (message.SendMessageByJxt(dtdaysumsInfo, daysums[2].ToString(), out jxtId))
                                {
                                    bllDataOfSqlServer.InsertLog(dtdaysumsInfo, daysums[2].ToString(), "每日营业情况自动发送", "决策者");
                                }
                            }
                            catch (Exception error)
                            {
                                bllDataOfSqlServer.InsertLog(dtdaysumsInfo + "错误" + error.ToString(), daysums[2].ToString(), "每日营业情况自动发送", "决策者");
                            }
                        }
                    }
				}
			}
            }
            finally
            {
                // Restarting in finally keeps the job scheduled even when reading the schedule or
                // sending throws.
                myTimer.Start();
            }
        }

        void SendMessageToDecisionMakerForEbeauty5_5(object sender, ElapsedEventArgs e)
        {
            // Delegates to the same service call as the other shop5-based handlers.
            shop5SendMessageService.ToDecisionMakerSendMessage();
        }

        void SendMessageToDecisionMakerForEshop5(object sender, ElapsedEventArgs e)
        {
            shop5SendMessageService.ToDecisionMakerSendMessage();
        }

        //电子称SAAS化7.0消息发送运作
        void SendMessageTODecisionMakeForEweight5(object sender, ElapsedEventArgs e)
        {
            // A new product object is created on every tick, so no state carries over between runs
            // through this handler.
            new Products.eWeight5().StartSendMessageOfDecisionMaker();
        }

		/// <summary>
		/// Checks each enabled rule in screen order and stops at the first failure, focusing the
		/// offending box. Only when every check, OnVipCare and OnValidatePart pass are the settings
		/// saved and the timer re-armed.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
            //交易情况
            if (cbx1.Checked)
            {
                if (txtEdit1.Text.Trim() == "")
                {
                    MessageBox.Show("选择了会员买单后消费金额大于X元，自动发送短信,短信用语不能为空！", GlobalVar.AppName);
                    txtEdit1.Focus();
                    return;
                }
                if (txt1.Text.Trim() == "")
                {
                    MessageBox.Show("消费金额的参数不能为空！", GlobalVar.AppName);
                    txt1.Focus();
                    return;
                }
            }
            //计次消费大于X次
            if (cbxjici.Checked)
            {
                if (txtjici1.Text.Trim() == "")
                {
                    MessageBox.Show("选择了会员计次消费大于X次，自动发送短信,短信用语不能为空！", GlobalVar.AppName);
                    txtjici1.Focus();
                    return;
                }
                else
                {

                    if (txtjici.Text.Trim() == "")
                    {
                        MessageBox.Show("消费次数的参数不能为空！", GlobalVar.AppName);
                        txtjici.Focus();
                        return;
                    }
                }

            }


			//寄存提醒
            if (cbxjc.Checked && txtjc.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员寄存，自动发送短信,短信用语不能为空！", GlobalVar.AppName);
                txtjc.Focus();
                return;
            }

			//取货提醒
			if (cbxqh.Checked && txtqh.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员取货，自动发送短信,短信用语不能为空！", GlobalVar.AppName);
                txtqh.Focus();
                return;
            }

            //退货提醒
            if (cbxth.Checked && txtth.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员退货，自动发送短信,短信用语不能为空！", GlobalVar.AppName);
                txtth.Focus();
                return;
            }

            //会员升级提醒
            if (cbVipGrade.Checked && txtVipGrade.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员升级，自动发送短信,短信用语不能为空！", GlobalVar.AppName);
                txtVipGrade.Focus();
                return;
            }

            //储值消费后
            if (cbx2.Checked && txtEdit2.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员储值消费后,自动发送短信提醒,短信用语不能为空！", GlobalVar.AppName);
                txtEdit2.Focus();
                return;
            }

			//会员生日
			if (cbx3.Checked)
			{
				if (txtEdit3.Text.Trim() == "")
				{
					MessageBox.Show("选择了会员生日前X天,自动发送短信祝福,短信用语不能为空！", GlobalVar.AppName);
					txtEdit3.Focus();
					return;
				}
				if (txt3.Text.Trim() == "")
				{
					MessageBox.Show("会员生日的参数不能为空！", GlobalVar.AppName);
					txt3.Focus();
					return;
				}
			}

            //礼券还有N天到期
            if (cbx13.Checked)
            {
                if (txtEdit13.Text.Trim() == "")
                {
                    MessageBox.Show("选择了会员礼券还有N天到期，自动发送短信提醒,短信用语不能为空！", GlobalVar.AppName);
                    txtEdit13.Focus();
                    return;
                }
                if (txt13.Text.Trim() == "")
                {
                    MessageBox.Show("会员礼券还有N天到期的参数不能为空！", GlobalVar.AppName);
                    txt13.Focus();
                    return;
                }
            }

            //优惠券发送
            if (cbx10.Checked && tbGiftGrand.Text.Trim() == "")
            {
                MessageBox.Show("选择了优惠券发送，自动发送短信提醒，短信用语不能为空！", GlobalVar.AppName);
                tbGiftGrand.Focus();
                return;
            }

            //营销赠送余额和积分发送短信提醒
            if (cbxMarkingSend.Checked && tbMarkingSend.Text.Trim() == "")
            {
                MessageBox.Show("选择了营销赠送金额、积分发送提醒，短信用语不能为空！", GlobalVar.AppName);
                tbMarkingSend.Focus();
                return;
            }

            //宝宝生日
            if (cbBabyBirthday.Checked)
            {
                if (txtEditBabyBirthday.Text.Trim() == "")
                {
                    MessageBox.Show("选择了宝宝生日前X天,自动发送短信祝福,短信用语不能为空！", GlobalVar.AppName);
                    txtEditBabyBirthday.Focus();
                    return;
                }
                if (txtBabyBirthday.Text.Trim() == "")
                {
                    MessageBox.Show("宝宝生日的参数不能为空！", GlobalVar.AppName);
                    txtBabyBirthday.Focus();
                    return;
                }
            }

            //累积积分
            if (cbx4.Checked)
            {
                if (txtEdit4.Text.Trim() == "")
                {
                    MessageBox.Show("选择了累计积分满X分以上会员，自动发送短信提醒，短信用语不能为空！", GlobalVar.AppName);
                    txtEdit4.Focus();
                    return;
                }
                if (txt4.Text.Trim() == "")
                {
                    MessageBox.Show("会员累计积分的参数不能为空！", GlobalVar.AppName);
                    txt4.Focus();
                    return;
                }
            }
            //剩余积分
            if (cbxRemainderIntegral.Checked)
            {
                if (string.IsNullOrEmpty(txtEditRemainderIntegral.Text.Trim()))
                {
                    MessageBox.Show("选择了剩余积分满X分以上会员，自动发送短信提醒，短信用语不能为空！", GlobalVar.AppName);
                    txtEditRemainderIntegral.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtRemainderIntegral.Text.Trim()))
                {
                    MessageBox.Show("会员剩余积分的参数不能为空！", GlobalVar.AppName);
                    txtRemainderIntegral.Focus();
                    return;
                }
            }

			//会员充值后
			if (cbx5.Checked && txtEdit5.Text.Trim() == "")
			{
				MessageBox.Show("选择了会员充值后，自动发送短信提醒，短信用语不能为空！", GlobalVar.AppName);
				txtEdit5.Focus();
				return;
			}

            //会员计次充值后
            if (cbxjicicz.Checked && txtjicicz.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员计次充值后，自动发送短信提醒，短信用语不能为空！", GlobalVar.AppName);
                txtjicicz.Focus();
                return;
            }
            //会员充值返利
            if (cbx12.Checked && txtfanli.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员充值返利后，自动发送短信提醒，短信用语不能为空！", GlobalVar.AppName);
                txtfanli.Focus();
                return;
            }

			//储值卡余额
			if (cbx6.Checked)
			{
				if (txtEdit6.Text.Trim() == "")
				{
					MessageBox.Show("选择了会员储值卡金额低于X元，自动发送短信提醒，短信用语不能为空！", GlobalVar.AppName);
					txtEdit6.Focus();
					return;
				}
				if (txt6.Text.Trim() == "")
				{
					MessageBox.Show("储值卡余额的参数不能为空！", GlobalVar.AppName);
					txt6.Focus();
					return;
				}

			}

			//营业情况
			if (cbx7.Checked)
			{
                // The decision-maker recipient checks are skipped entirely for the ishopfs and
                // eshopfs app codes (compared case-insensitively).
                if (GlobalVar.AppCode.ToLower() != "ishopfs" && GlobalVar.AppCode.ToLower() != "eshopfs")
				{
					if (!ckbDesFlag.Checked && String.IsNullOrEmpty(txtMoblie.Text.Trim()))
					{
						MessageBox.Show("请勾选向决策者身份的管理员发送营业情况和接受微信或者填写制定接受短信人员手机号码！", GlobalVar.AppName);
						txtMoblie.Focus();
						return;
					}
					// When WeChat sending is on, an unbound mobile only triggers a warning.
					// Choosing Yes continues saving even though that number cannot receive WeChat
					// messages.
					if (SIGfunc.GetSysParm("send_type", "0") != "0")//发送微信时
					{
						if (!SIGfunc.IsBindMobile(txtMoblie.Text.Trim()))//验证是否绑定
						{
							if (MessageBox.Show("当前决策人员手机号【" + txtMoblie.Text.Trim() + "】未绑定对应微商城，将无法接收微信信息，是否继续？", GlobalVar.AppName, MessageBoxButtons.YesNo) == DialogResult.No)
							{
								return;
							}
						}
					}
				}
            }
            //新增勾选详细业务情况验证
            if (IsSendDetailMessageToDecisionMaker.Checked && !ckbDesFlag.Checked)
            {
                MessageBox.Show("请先勾选向决策者身份的管理员发送营业情况选项!");
                return;
            }

            //会员礼品兑换
            if (chbGift.Checked && txtGift.Text.Trim() == "")
            {
                MessageBox.Show("选择了会员礼品兑换，冲减积分短信提醒，短信用语不能为空！", GlobalVar.AppName);
                txtGift.Focus();
                return;
            }

            //新办会员
            if (chbNewCard.Checked && txtNewCard.Text.Trim() == "")
            {
                MessageBox.Show("选择了新办会员短信提醒，短信用语不能为空！", GlobalVar.AppName);
                txtNewCard.Focus();
                return;
            }
            #region 发送消费短信之前做的检查
            // The interval is a count of minutes and must parse as a positive whole number. It is
            // used at the end to set the timer period.
            string dayMin = txtInterval.Text.Trim();
            if (String.IsNullOrEmpty(dayMin))
            {
                MessageBox.Show("请输入时间间隔！", GlobalVar.AppName);
                txtInterval.Focus();
                return;
            }
            int nMin = 0;
            if (!Int32.TryParse(dayMin, out nMin))
            {
                MessageBox.Show("必须输入整数值！", GlobalVar.AppName);
                txtInterval.Focus();
                return;
            }
            if (nMin <= 0)
            {
                MessageBox.Show("必须输入正数值！", GlobalVar.AppName);
                txtInterval.Focus();
                return;
            }

            // The consumption-message time window must end strictly after it begins. Equal times
            // are rejected.
            if (dtpbeginTitem.Value >= dtpendTitem.Value)
            {
                MessageBox.Show("消费短信发送时间段设置错误！", GlobalVar.AppName);
                return;
            }
            if (cbxclearmsg.Checked && txtdaymsg.Text.Trim() == string.Empty)
            {
                MessageBox.Show("请设置清除多少天前的短信记录！", GlobalVar.AppName);
                txtdaymsg.Focus();
                return;
            }
            //会员生日短信发送时间设置
            if (cbxVipBirthday.Checked)
            {
                if (txtvipbirthdaytime.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("请设置会员生日信息发送开始时间！", GlobalVar.AppName);
                    txtvipbirthdaytime.Focus();
                    return;
                }

                // The birthday send start is an hour of the day and must lie between 0 and 23
                // inclusive.
                int birthDayTime;
                if (!int.TryParse(txtvipbirthdaytime.Text.Trim(), out birthDayTime))
                {
                    MessageBox.Show("会员生日信息发送开始时间必须输入整数值！", GlobalVar.AppName);
                    txtvipbirthdaytime.Focus();
                    return;
                }

                if (birthDayTime < 0)
                {
                    MessageBox.Show("会员生日信息发送开始时间必须输入正数值！", GlobalVar.AppName);
                    txtvipbirthdaytime.Focus();
                    return;
                }
                if (birthDayTime > 23)
                {
                    MessageBox.Show("会员生日信息发送开始时间设置错误(最大值23)！", GlobalVar.AppName);
                    txtvipbirthdaytime.Focus();
                    return;
                }
			}

            // Further checks in OnVipCare and OnValidatePart must pass before anything is saved.
            if (!OnVipCare())
            {
                return;
            }

			if (!OnValidatePart()) return;
			#endregion

			#region  保存短信参数

			// Settings are saved before the timer is changed. A failure during saving therefore
			// leaves the old interval in effect.
			this.SaveParam();
			#endregion
			MessageBox.Show("保存成功!", GlobalVar.AppName);

			_myTimer.Enabled = false;
			// Converts minutes to milliseconds. For example, an interval of 5 gives 1000 * 60 * 5
			// = 300000 ms.
			_myTimer.Interval = 1000 * 60 * nMin;
			_myTimer.Enabled = true;
			_myTimer.Start();
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Unless _noTip is set, closing asks for confirmation because automatic sending stops with
		/// the window. Any answer other than Yes cancels the close.
		/// </summary>
		private void AutoSendMsg_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!_noTip)
			{
				DialogResult dr = MessageBox.Show(this, "关闭之后短信将不能自动发送，确定要退出吗?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (DialogResult.Yes != dr)
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Minimizing hides the window and shows the tray icon, so the form keeps running in the
		/// background.
		/// </summary>
		private void AutoSendMsg_Resize(object sender, EventArgs e)
		{
			if (WindowState == FormWindowState.Minimized)
			{
				notifyIcon1.Visible = true;
				Hide();
			}
		}

		/// <summary>
		/// The window is restored only when it owns no open forms. This avoids bringing it forward
		/// while a child dialog is showing.
		/// </summary>
		private void notifyIcon1_doubleClick(object sender, EventArgs e)
		{
			if (OwnedForms.Length == 0)
			{
				Visible = true;
                WinApi.ActivateMainInstance(this.Handle);
			}
		}

		/// <summary>
		/// Showing the ID field splits the row into two 135-wide boxes. Hiding it moves the user
		/// label and box into the ID position and widens them to 338.
		/// </summary>
		private void SetIDVisible(bool bFlag)
		{
			if (bFlag)
			{
				lblID.Visible = true;
				txtID.Visible = true;
				lblUser.Left = 295;
				txtUser.Left = 357;
				txtUser.Width = 135;
				txtID.Width = 135;
			}
			else
			{
				lblID.Visible = false;
				txtID.Visible = false;
				lblUser.Left = lblID.Left;
				txtUser.Left = txtID.Left;
				txtUser.Width = 338;
				txtID.Width = 338;
			}
		}

        /// <summary>
        /// Changing supplier clears the user and password and resets the message signature. The
        /// gateway address is filled in only for the two recognised supplier names; any other name
        /// leaves it blank.
        /// </summary>
        private void cbbSupplier_SelectedIndexChanged(object sender, EventArgs e)
        {
            string supplier = ((ComboBox)sender).Text.Trim();
            txtUser.Text = null;
            txtPass.Text = null;
            txtMessName.Text = "示例软件";

            if (supplier == "吉信通")
            {
                txtAddr.Text = "http://service.winic.org:8009/sys_port/gateway/?";
            }
            else if (supplier == "久宁短信")
            {
                txtAddr.Text = "http://sdk.entinfo.cn:8061/webservice.asmx/mdsmssend?";
            }
            else
            {
                txtAddr.Text = "";
            }
        }

		//短信默认为200个中文字
		private void txtEdit_Leave(object sender, EventArgs e)
		{
			TextBox txt = sender as TextBox;
            bool check = false;
            switch (txt.Name)
            {
                case "txtEdit1":
                    check = cbx1.Checked;
                    break;
                case "txtEdit2":
                    check = cbx2.Checked;
                    break;
                case "txtEdit3":
                    check = cbx3.Checked;
                    break;
                case "txtEditBabyBirthday":
                    check = cbBabyBirthday.Checked;
                    break;
                case "txtEdit4":
                    check = cbx4.Checked;
                    break;
                case "txtEdit5":
                    check = cbx5.Checked;
                    break;
                case "txtEdit6":
                    check = cbx6.Checked;
                    break;
                case "txtGift":
                    check = chbGift.Checked;
                    break;
                case "txtNewCard":
                    check = chbNewCard.Checked;
                    break;
                case "tbGiftGrand":
                    check = cbx10.Checked;
                    break;
                case "tbMarkingSend":
                    check = cbxMarkingSend.Checked;
                    break;
                case "txtEditRemainderIntegral":
                    check = cbxRemainderIntegral.Checked;
                    break;
                case "txtEditVipUseDay":
                    check = cbxVipUseDay.Checked;
                    break;
                case "txtjc":
                    check = cbxjc.Checked;
                    break;
                case "txtqh":
                    check = cbxqh.Checked;
                    break;
                case "txtth":
                    check = cbxth.Checked;
                    break;
                case "txtVipGrade":
                    check = cbVipGrade.Checked;
                    break;
                case "txtVipItemInstructions":
                    check = cbxVipItemInstructions.Checked;
                    break;
                default:
                    check = false;
                    break;
            }
			// The limit applies to bytes under Encoding.Default, not to characters. How many
			// characters fit therefore depends on the system code page; with two bytes per Chinese
			// character, 101 characters give 202 bytes and trigger the warning.
			int count = System.Text.Encoding.Default.GetByteCount(txt.Text);
			if (check && count > 200)
			{
				MessageBox.Show("短信内容不能超过200个中文字！");
				// Focus returns to the box so the text can be shortened, but nothing is truncated
				// automatically.
				txt.Focus();
			}
		}
	}
}
