/*
 * Loads the stored auto-messaging settings into the form and starts the timers that drive the
 * periodic sending jobs. SetUiByDataBase reads '/'-separated values through SIGfunc and splits
 * them into checkboxes and text boxes, then hides or moves controls depending on
 * GlobalVar.AppCode. MmsThreadStart reads the send interval and the SMS window from
 * GetMessageInfoAuto, sets the window pickers, refreshes the form through SetUiByDataBase, and
 * then wires four timers: member messages, a once-a-minute decision-maker report, a two-hour
 * company job and a fifteen-minute coupon-marketing job. Every wiring step detaches the earlier
 * handlers first, so calling MmsThreadStart again changes the setup instead of stacking handlers.
 * Member sends run through SendSmsToCustomer under lockobj, which keeps runs from overlapping.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;

using EVMETOR.AutoMess.Comm;
using System.Text;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.AutoMess.Model;

namespace EVMETOR.AutoMess
{
    public partial class AutoSendMsg : Form
    {
        #region 界面操作
        /// <summary>
        /// 用数据库的参数设置界面显示
        /// </summary>
        public void SetUiByDataBase()
        {
            // send_type is read up to three times, once per test. "1" and "0" each pick one radio
            // button and "2" picks the combined one. Any other stored value leaves all three radio
            // buttons as they were. onlySendWx is applied only under "2", and only to tick the
            // box; a stored "0" never clears a box that is already ticked.
            if (SIGfunc.GetSysParm("send_type", "0") == "1")
            {
                this.rdoWeixin.Checked = true;
            }
            else if (SIGfunc.GetSysParm("send_type", "0") == "2")
            {
                this.rdoMessWX.Checked = true;
                if (SIGfunc.GetSysParm("onlySendWx", "0") == "1")
                {
                    this.cbOnlySendWx.Checked = true;
                }
            }
            else if (SIGfunc.GetSysParm("send_type", "0") == "0")
            {
                this.rdoMessage.Checked = true;
            }

            // An unset supplier shows as the text "NONE" in the combo box. The send code treats
            // only an empty or all-space supplier as missing, so this text would pass that check
            // if it were saved back.
            this.cbbSupplier.Text = SIGfunc.GetSysParm("mess_supplier", "NONE");

            this.txtAddr.Text = SIGfunc.GetSysParm("link_net_ref", "");
            this.txtUser.Text = SIGfunc.GetSysParm("link_net_user", "");

            this.txtPass.Text = SIGfunc.GetSysParm("link_net_pass", "");
            this.txtMessName.Text = SIGfunc.GetSysParm("link_net_messname", "");
            // The default name is put into the text box only. The stored link_net_messname is not
            // changed here, so SendMessageToCustomer still sees it as empty and appends no name
            // suffix until the settings are saved.
            if (string.IsNullOrEmpty(this.txtMessName.Text))
            {
                this.txtMessName.Text = "星河科技";
            }

            this.txtID.Text = SIGfunc.GetSysParm("link_net_id", "");

            // daysum has the form "flag/time/mobile/desflag/detailflag", and the last two fields
            // are optional. The default "/23:59:59/" splits into "", "23:59:59" and "", so the
            // flag is off, the time is 23:59:59 and the mobile is empty. A stored value needs at
            // least two '/' characters, or reading index 2 below throws. For example,
            // "1/21:30:00/m/1/0" ticks cbx7, shows 21:30:00, ticks ckbDesFlag and clears the
            // detail box.
            string strData = SIGfunc.GetMessSysParm("daysum", "/23:59:59/");
            string[] sArray = null;
            string bz = strData;

            sArray = bz.Split('/');
            try
            {
                // DateTime.Parse of a time-only string gives today's date at that time, and the
                // picker shows only the time part. Trim lets " 21:30:00 " parse. Any unparsable
                // text falls back to 23:59:59 instead of failing the whole load.
                dtpTime.Value = DateTime.Parse(sArray[1].ToString().Trim());
            }
            catch (Exception)
            {

                dtpTime.Value = DateTime.Parse("23:59:59");
            }
            // The mobile is shown untrimmed. SendMessageToDecisionMakerForIshopFs reads the same
            // field 2 as the recipient of the daily report.
            txtMoblie.Text = sArray[2].ToString();
            cbx7.Checked = sArray[0].Equals("1");

            // A stored value with only three fields leaves ckbDesFlag in whatever state it had.
            // The detail box below, by contrast, is set to false whenever field 4 is missing.
            if (sArray.Length > 3)
            {
                ckbDesFlag.Checked = sArray[3].Equals("1");
            }

            IsSendDetailMessageToDecisionMaker.Checked = sArray.Length > 4 && sArray[4] == "1";
            #region 客户关怀

            // consumer_auto, like most rule settings that follow, has the form
            // "flag/value/template". Field 0 turns the rule on only when it is exactly "1", field
            // 1 is the threshold and field 2 the message text. SendMessageToCustomer reads the
            // same fields in the same positions. The default "//" yields three empty fields, so an
            // unset rule loads as off with empty boxes.
            string strConsumer_auto = SIGfunc.GetMessSysParm("consumer_auto", "//");
            string[] sArray2 = null;
            sArray2 = strConsumer_auto.Split('/');
            this.txt1.Text = sArray2[1].ToString();
            this.txtEdit1.Text = sArray2[2].ToString();
            if (sArray2[0].ToString().Equals("1"))
            {
                this.cbx1.Checked = true;
            }
            else
            {
                this.cbx1.Checked = false;
            }
            string strConsumer_jici = SIGfunc.GetMessSysParm("consumer_jici", "//");
            string[] sArray3 = null;
            sArray3 = strConsumer_jici.Split('/');
            this.txtjici.Text = sArray3[1].ToString();
            this.txtjici1.Text = sArray3[2].ToString();
            if (sArray3[0].ToString().Equals("1"))
            {
                this.cbxjici.Checked = true;
            }
            else
            {
                this.cbxjici.Checked = false;
            }

            string strVip = SIGfunc.GetMessSysParm("vip", "//");
            string[] sArray4 = null;
            sArray4 = strVip.Split('/');
            this.txt3.Text = sArray4[1].ToString();
            this.txtEdit3.Text = sArray4[2].ToString();
            if (sArray4[0].ToString().Equals("1"))
            {
                this.cbx3.Checked = true;
            }
            else
            {
                this.cbx3.Checked = false;
            }

            string strGift_overdate = SIGfunc.GetMessSysParm("gift_overdate", "//");
            string[] sArray5 = null;
            sArray5 = strGift_overdate.Split('/');
            this.txt13.Text = sArray5[1].ToString();
            this.txtEdit13.Text = sArray5[2].ToString();
            if (sArray5[0].ToString().Equals("1"))
            {
                this.cbx13.Checked = true;
            }
            else
            {
                this.cbx13.Checked = false;
            }

            // jc_save uses only a flag and field 1, the message text. The default still has three
            // fields, but index 2 is never read. A stored value without any '/' makes index 1
            // throw and stops the rest of the load.
            string strStorage = SIGfunc.GetMessSysParm("jc_save", "//");
            string[] sArray11 = null;
            sArray11 = strStorage.Split('/');
            this.txtjc.Text = sArray11[1].ToString();
            if (sArray11[0].ToString().Equals("1"))
            {
                this.cbxjc.Checked = true;
            }
            else
            {
                this.cbxjc.Checked = false;
            }

            string strqhSaveg = SIGfunc.GetMessSysParm("qh_save", "//");
            string[] sArray12 = null;
            sArray12 = strqhSaveg.Split('/');
            this.txtqh.Text = sArray12[1].ToString();
            if (sArray12[0].ToString().Equals("1"))
            {
                this.cbxqh.Checked = true;
            }
            else
            {
                this.cbxqh.Checked = false;
            }

            string strthSaveg = SIGfunc.GetMessSysParm("th_save", "//");
            string[] sArray13 = null;
            sArray13 = strthSaveg.Split('/');
            this.txtth.Text = sArray13[1].ToString();
            if (sArray13[0].ToString().Equals("1"))
            {
                this.cbxth.Checked = true;
            }
            else
            {
                this.cbxth.Checked = false;
            }
            string strVipGrade = SIGfunc.GetMessSysParm("vip_grade", "//");
            string[] sArray14 = null;
            sArray14 = strVipGrade.Split('/');
            this.txtVipGrade.Text = sArray14[1].ToString();
            if (sArray14[0].ToString().Equals("1"))
            {
                this.cbVipGrade.Checked = true;
            }
            else
            {
                this.cbVipGrade.Checked = false;
            }
            // gift_grant defaults to "/", giving exactly two fields, and a stored value must
            // contain at least one '/'. The same two-field layout is used by marking_send below
            // and by the savecard_pay, card_save, jici_save, fanli_save, vip_new and vip_giv3
            // settings further down.
            string strgift_grant = SIGfunc.GetMessSysParm("gift_grant", "/");
            string[] sgift_grant = null;
            sgift_grant = strgift_grant.Split('/');
            this.tbGiftGrand.Text = sgift_grant[1].ToString();
            if (sgift_grant[0].ToString().Equals("1"))
            {
                this.cbx10.Checked = true;
            }
            else
            {
                this.cbx10.Checked = false;
            }
            string strmarking_send = SIGfunc.GetMessSysParm("marking_send", "/");
            string[] smarking_send = null;
            smarking_send = strmarking_send.Split('/');
            this.tbMarkingSend.Text = smarking_send[1].ToString();
            if (smarking_send[0].ToString().Equals("1"))
            {
                this.cbxMarkingSend.Checked = true;
            }
            else
            {
                this.cbxMarkingSend.Checked = false;
            }
            string strbabyBirthday = SIGfunc.GetMessSysParm("vipbabybirthday", "//");
            string[] sbabyBirthday = null;
            sbabyBirthday = strbabyBirthday.Split('/');
            this.txtBabyBirthday.Text = sbabyBirthday[1].ToString();
            this.txtEditBabyBirthday.Text = sbabyBirthday[2].ToString();
            if (sbabyBirthday[0].ToString().Equals("1"))
            {
                this.cbBabyBirthday.Checked = true;
            }
            else
            {
                this.cbBabyBirthday.Checked = false;
            }

            #endregion


            #region 债务预警

            string strVip_3 = SIGfunc.GetMessSysParm("acc_num", "//");
            string[] sArray6 = null;
            sArray6 = strVip_3.Split('/');
            this.txt4.Text = sArray6[1].ToString();
            this.txtEdit4.Text = sArray6[2].ToString();
            if (sArray6[0].ToString().Equals("1"))
            {
                this.cbx4.Checked = true;
            }
            else
            {
                this.cbx4.Checked = false;
            }


            #endregion

            // savecard_pay has no threshold field, so field 1 is the message text. The payment
            // sections in SendMessageToCustomer take the template from field 1 for the same
            // reason.
            string strSavecardPay = SIGfunc.GetMessSysParm("savecard_pay", "/");
            string[] sSavecardPay = strSavecardPay.Split('/');
            this.txtEdit2.Text = sSavecardPay[1].ToString();
            this.cbx2.Checked = sSavecardPay[0].ToString().Equals("1");

            string strCardSave = SIGfunc.GetMessSysParm("card_save", "/");
            string[] sCardSave = strCardSave.Split('/');
            this.txtEdit5.Text = sCardSave[1].ToString();
            this.cbx5.Checked = sCardSave[0].ToString().Equals("1");

            string strJiciSave = SIGfunc.GetMessSysParm("jici_save", "/");
            string[] sJiciSave = strJiciSave.Split('/');
            this.txtjicicz.Text = sJiciSave[1].ToString();
            this.cbxjicicz.Checked = sJiciSave[0].ToString().Equals("1");

            string strFanliSave = SIGfunc.GetMessSysParm("fanli_save", "/");
            string[] sFanliSave = strFanliSave.Split('/');
            this.txtfanli.Text = sFanliSave[1].ToString();
            this.cbx12.Checked = sFanliSave[0].ToString().Equals("1");

            string strCardLittle = SIGfunc.GetMessSysParm("card_little", "//");
            string[] sCardLittle = strCardLittle.Split('/');
            this.txt6.Text = sCardLittle[1].ToString();
            this.txtEdit6.Text = sCardLittle[2].ToString();
            this.cbx6.Checked = sCardLittle[0].ToString().Equals("1");

            // auto_time is shown as stored, with "5" when it is unset. MmsThreadStart reads
            // auto_time separately from GetMessageInfoAuto and turns non-numeric text or 0 into 5
            // minutes, so the box can show a value other than the one the timer uses.
            this.txtInterval.Text = SIGfunc.GetMessSysParm("auto_time", "5");

            string strVipNew = SIGfunc.GetMessSysParm("vip_new", "/");
            string[] sVipNew = strVipNew.Split('/');
            this.txtNewCard.Text = sVipNew[1].ToString();
            this.chbNewCard.Checked = sVipNew[0].ToString().Equals("1");

            string strVipGift = SIGfunc.GetMessSysParm("vip_giv3", "/");
            string[] sVipGift = strVipGift.Split('/');
            this.txtGift.Text = sVipGift[1].ToString();
            this.chbGift.Checked = sVipGift[0].ToString().Equals("1");

            #region 储值已到期提醒

            // Split never returns null, so the ?. operator has no effect here. Index 1 still
            // requires at least one '/' in the stored value; the default "/" gives "" and "".
            var storedExpireWarnValues = SIGfunc.GetMessSysParm("stored_expire_warn", "/").Split('/');

            txtVipStoredExpireWarn.Text = storedExpireWarnValues?[1] ?? "";

            ckbVipStoredExpireWarn.Checked = !string.IsNullOrEmpty(storedExpireWarnValues[0])
                && storedExpireWarnValues[0].Equals("1");

            // The content field is optional: a value such as "1/3" gives empty content instead of
            // throwing, unlike the three-field settings above.
            txtVipStoredExpireWarnContent.Text = storedExpireWarnValues.Length < 3 ? "" : (storedExpireWarnValues[2] ?? "");

            #endregion

            // remainderIntegral needs two '/' characters. Field 2 is trimmed before display, while
            // the other template fields are shown as stored.
            string strAmount = SIGfunc.GetMessSysParm("remainderIntegral", "//");
            string[] sAmount = null;
            sAmount = strAmount.Split('/');
            this.txtRemainderIntegral.Text = sAmount[1];
            if (sAmount[0].Equals("1")) this.cbxRemainderIntegral.Checked = true;
            else this.cbxRemainderIntegral.Checked = false;
            this.txtEditRemainderIntegral.Text = sAmount[2].Trim();

            // clearmsg_save has the form "flag/days". The eshop5-family branch of
            // SendMessageToCustomer converts field 1 to an integer and passes it to both
            // GetVipMsgAllList and DeleteVipMsgAllList.
            string strClearMsg = SIGfunc.GetMessSysParm("clearmsg_save", "/");
            string[] sclearMsg = null;
            sclearMsg = strClearMsg.Split('/');
            this.txtdaymsg.Text = sclearMsg[1].ToString();
            if (sclearMsg[0].ToString().Equals("1"))
            {
                this.cbxclearmsg.Checked = true;
            }
            else
            {
                this.cbxclearmsg.Checked = false;
            }
            #region 会员生日提醒

            // Only field 1 of vipbirthday_save is shown here. The eshop5-family branch of
            // SendMessageToCustomer passes the whole stored string, flag included, to both
            // birthday services.
            string strVipBirthday = SIGfunc.GetMessSysParm("vipbirthday_save", "/");
            string[] sVipBirthday = null;
            sVipBirthday = strVipBirthday.Split('/');
            this.txtvipbirthdaytime.Text = sVipBirthday[1].ToString();
            if (sVipBirthday[0].ToString().Equals("1"))
            {
                this.cbxVipBirthday.Checked = true;
            }
            else
            {
                this.cbxVipBirthday.Checked = false;
            }
            #endregion
            // The comparison lower-cases AppCode, so "IshopFS" also matches. The hidden controls
            // still received their stored values above, so hiding them does not change any setting
            // that a later save reads from them.
            if (GlobalVar.AppCode.ToLower() == "ishopfs" || GlobalVar.AppCode.ToLower()=="eshopfs")
            {
                this.cbx10.Visible = false;
                this.lblGiftGrant.Visible = false;
                this.tbGiftGrand.Visible = false;
                this.btnGiftGrant.Visible = false;
                cbxMarkingSend.Visible = false;
                lblMarkingSend.Visible = false;
                tbMarkingSend.Visible = false;
                btnMarkingSend.Visible = false;
            }
            // Only two product codes hide the baby-birthday row. The other codes keep it visible
            // with the values loaded above.
            if (GlobalVar.AppCode.ToLower() == "eweight5" || GlobalVar.AppCode.ToLower() == "eshopfs5")//隐藏宝宝生日相关
            {
                // The Visible test guards the move below. After the first call these controls are
                // hidden, so a second call of SetUiByDataBase, which MmsThreadStart makes on every
                // start, does not move the rows up again or shrink the group box a second time.
                if (this.cbBabyBirthday.Visible == true)
                {
                    this.cbBabyBirthday.Visible = false;
                    this.label26.Visible = false;
                    this.txtBabyBirthday.Visible = false;
                    this.label25.Visible = false;
                    this.txtEditBabyBirthday.Visible = false;
                    this.btnBabyBirthday.Visible = false;
                    // The gift-grant row takes the baby-birthday row's place and the marking row
                    // takes the gift-grant row's old place. For example, with the baby row at y1 =
                    // 200 and the gift row at y2 = 230, the gift row moves to 200 and the marking
                    // row to 230. The group box is then 30 pixels shorter.
                    int y1 = this.cbBabyBirthday.Location.Y;
                    int y2 = cbx10.Location.Y;
                    this.cbx10.Location = new Point(this.cbx10.Location.X, y1);
                    this.lblGiftGrant.Location = new Point(this.lblGiftGrant.Location.X, y1);
                    this.tbGiftGrand.Location = new Point(this.tbGiftGrand.Location.X, y1);
                    this.btnGiftGrant.Location = new Point(this.btnGiftGrant.Location.X, y1);

                    // y2 was captured before the gift-grant row moved, so it still holds that
                    // row's original position.
                    this.cbxMarkingSend.Location = new Point(this.cbxMarkingSend.Location.X, y2);
                    this.lblMarkingSend.Location = new Point(this.lblMarkingSend.Location.X, y2);
                    this.tbMarkingSend.Location = new Point(this.tbMarkingSend.Location.X, y2);
                    this.btnMarkingSend.Location = new Point(this.btnMarkingSend.Location.X, y2);
                    //缩放高度
                    this.gbxVipCare.Height = this.gbxVipCare.Height - 30;
                }
            }

            #region 依据不同产品，调整界面效果
            // The stored-expire controls stay visible only when AppCode equals the YYT6 name,
            // ignoring case. Their values were still loaded above.
            if (GlobalVar.AppCode.ToLower() != ProductInfo.ehopYYT6_DB_Name.ToLower())//隐藏储值卡过期提醒
            {
                ckbVipStoredExpireWarn.Visible = false;
                txtVipStoredExpireWarn.Visible = false;
                lblVipStoredExpireWarn1.Visible = false;
                lblVipStoredExpireWarn2.Visible = false;
                txtVipStoredExpireWarnContent.Visible = false;
                btnVipStoredExpireWarn.Visible = false;
            }
            // Constant.ehop_EBEAUTY5_5_DB_Name is compared against the lower-cased code, so it
            // matches only if the constant itself is lower case. The YYT6 name is lower-cased on
            // both sides.
            this.IsSendDetailMessageToDecisionMaker.Visible = GlobalVar.AppCode.ToLower().Equals(ProductInfo.ehopYYT6_DB_Name.ToLower()) || 
                GlobalVar.AppCode.ToLower() == Constant.ehop_EBEAUTY5_5_DB_Name||
                GlobalVar.AppCode.ToLower() == "eshop5" ||
                GlobalVar.AppCode.ToLower() == "eweight5" || GlobalVar.AppCode.ToLower() == "eshopfs5";
            #endregion

            // SetUiByDataBasePart runs last, so anything it sets is applied after all the settings
            // and visibility changes above.
            SetUiByDataBasePart();
        }

        private void SendSmsToCustomer(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The lock serialises ticks that come through this handler. SendMessageToCustomer can
            // re-enable the timer part-way through a run, and a tick raised then waits here until
            // the current run leaves the lock, so two runs never overlap.
            lock (lockobj)
            {
                ErrorLog.WriteOtherLog("main_run", string.Format("启动短信|微信业务处理流程 当前线程ID：{0}...... 时间:{1}" + Environment.NewLine, System.Threading.Thread.CurrentThread.ManagedThreadId.ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
                SendMessageToCustomer(sender, e);
            }
        }
        #endregion

        #region 线程处理
        private void MmsThreadStart(bool isSendMessageToDecisionMaker)
        {
            // UpdatePreviouslyMessageToSent is called on every start, including a restart after a
            // settings save, before any setting is read.
            bllDataOfSqlServer.UpdatePreviouslyMessageToSent();

            DataTable dtInfo = bllDataOfSqlServer.GetMessageInfoAuto();

            int iMinute = 5;
            //查询设置的营销活动时间
            if (dtInfo != null && dtInfo.Rows != null && dtInfo.Rows.Count > 0)
            {
                // Text that is not a number gives 5 minutes, and so does 0. For example, "abc" or
                // "0" give 5, while "3" gives 3 and an Interval of 180000 ms below.
                if (!Int32.TryParse(dtInfo.Rows[0]["auto_time"].ToString(), out iMinute))
                {
                    iMinute = 5;
                }

                if (iMinute == 0)
                    iMinute = 5;
                // saleSMS_sendTitem has the form "start/end". An empty value or a bare "/" means
                // unset and leads to the default window. When the value is set, both halves must
                // be readable by Convert.ToDateTime; for example, "08:00/21:30" sets the pickers
                // to 08:00 and 21:30 of today.
                if (!string.IsNullOrEmpty(dtInfo.Rows[0]["saleSMS_sendTitem"].ToString()) && dtInfo.Rows[0]["saleSMS_sendTitem"].ToString() != "/")
                {
                    dtpbeginTitem.Value = Convert.ToDateTime(dtInfo.Rows[0]["saleSMS_sendTitem"].ToString().Split('/')[0]);
                    dtpendTitem.Value = Convert.ToDateTime(dtInfo.Rows[0]["saleSMS_sendTitem"].ToString().Split('/')[1]);
                }
                else
                {
                    // The default window runs from 24 hours ago to 100 years ahead.
                    // SendMessageToCustomer falls back on these picker values when a half of the
                    // stored window is empty, and keeps only their time of day.
                    dtpbeginTitem.Value = DateTime.Now.AddHours(-24);
                    dtpendTitem.Value = DateTime.Now.AddYears(100);
                }
            }
            else
            {
                dtpbeginTitem.Value = DateTime.Now.AddHours(-24);
                dtpendTitem.Value = System.DateTime.Now.AddYears(100);
            }

            // SetUiByDataBase runs after the pickers are set, so the form shows the stored
            // settings as of this start.
            SetUiByDataBase();
            // The member timer is switched off before its handler and interval change. A tick can
            // therefore not start with the old setup while it is being replaced.
            if (_myTimer.Enabled)
            {
                _myTimer.Enabled = false;
            }

            ErrorLog.WriteOtherLog("main_run", string.Format("启动短信|微信业务处理流程，每【{0}】分钟执行一次 时间：{1}" + Environment.NewLine, iMinute, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

            // A settings save runs this again: the handlers of the last start come off first, so each job runs once a tick.
            _myTimer.Elapsed -= SendSmsToCustomer;
            _myTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendSmsToCustomer);
            // The interval is in milliseconds, 60000 per minute. The timer is then enabled and
            // started; both calls leave it running.
            _myTimer.Interval = 60000 * iMinute;
            _myTimer.Enabled = true;
            _myTimer.Start();

            //根据不同的产品，确定定时执行

            var tempProductFlag = GlobalVar.AppCode.ToLower();
            // "eshopfs" is mapped to "ishopfs", so both codes share one decision-maker handler and
            // one entry in the product list below.
            if (tempProductFlag.Equals("eshopfs")) tempProductFlag = "ishopfs";

            // Every known decision-maker handler is removed first, whether or not it was attached.
            // Removing a handler that is not attached does nothing. After this block at most one
            // of them is attached, and an AppCode that matches none leaves the timer ticking with
            // no handler.
            _myJugleTimer.Elapsed -= SendMessageToDecisionMakerForIshopFs;
            _myJugleTimer.Elapsed -= SendMessageToDecisionMakerForEshop4;
            _myJugleTimer.Elapsed -= SendMessageToDecisionMakerForEbeauty;
            _myJugleTimer.Elapsed -= SendMessageToDecisionMakerForEshop5;
            _myJugleTimer.Elapsed -= SendMessageTODecisionMakeForEweight5;
            _myJugleTimer.Elapsed -= SendMessageToDecisionMakerForEshopFS5;
            _myJugleTimer.Elapsed -= SendMessageToDecisionMakerForEshopYYT6;
            _myJugleTimer.Elapsed -= SendMessageToDecisionMakerForEbeauty5_5;
            // Exactly one branch matches. The YYT6 test lower-cases both sides, while the FS5 and
            // ebeauty5_5 names are compared as stored against the lower-cased flag.
            if (tempProductFlag == "ishopfs")
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToDecisionMakerForIshopFs);
            }
            else if (tempProductFlag == "eshop4")
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToDecisionMakerForEshop4);
            }
            else if (tempProductFlag == "ebeauty5")
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToDecisionMakerForEbeauty);
            }
            else if (tempProductFlag == "eshop5")
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToDecisionMakerForEshop5);
            }
            else if (tempProductFlag == "eweight5")
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageTODecisionMakeForEweight5);
            }
            else if (tempProductFlag == ProductInfo.ehopFS5_DB_Name)
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToDecisionMakerForEshopFS5);
            }
            else if (tempProductFlag.ToLower() == ProductInfo.ehopYYT6_DB_Name.ToLower())
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToDecisionMakerForEshopYYT6);
            }
            else if (tempProductFlag == Constant.ehop_EBEAUTY5_5_DB_Name)
            {
                _myJugleTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToDecisionMakerForEbeauty5_5);
            }

            // The one-minute period matches the hour-and-minute comparison in
            // SendMessageToDecisionMakerForIshopFs, which sends only when the current hour and
            // minute equal the configured time.
            _myJugleTimer.Interval = (1000 * 60 * 1);
            _myJugleTimer.Enabled = true;

            _myJugleTimer.Start();

            // Contains tests whether tempProductFlag occurs anywhere in the joined list, so a full
            // code such as "eshop5" passes, as does any piece of one.
            if (("eshop4/ishopfs/ebeauty5/eshop5/eweight5/" + Constant.ehop_EBEAUTY5_5_DB_Name + "/" + ProductInfo.ehopFS5_DB_Name + "/" + ProductInfo.ehopYYT6_DB_Name.ToLower()).Contains(tempProductFlag))
            {
                _havenum = bllDataOfSqlServer.GetMessageCount();

                // is_first is "1" until the first start that reaches this block. That start sets
                // _havenum to 0 and writes "0", so every later start keeps the count from
                // GetMessageCount.
                if (bllDataOfSqlServer.GetSystemValue("is_first", "1") == "1")
                {
                    _havenum = 0;
                    bllDataOfSqlServer.SetSystemValue("is_first", "0");
                }

                _myCompanyTimer.Elapsed -= SendMessageToCompany;
                _myCompanyTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToCompany);
                // 1000 * 60 * 120 ms is two hours, so SendMessageToCompany runs every 120 minutes.
                _myCompanyTimer.Interval = 1000 * 60 * 120;
                _myCompanyTimer.Enabled = true;

                _myCompanyTimer.Start();
            }
            //营销活动
            if (tempProductFlag == "eshop5" || tempProductFlag == Constant.ehop_EBEAUTY5_5_DB_Name)
            {
                // The coupon-marketing job runs every 15 minutes, and only for the two codes
                // tested above. SendMessageToLsMark repeats the same test on every tick.
                int lsMarkInterval = 15;
                ErrorLog.WriteOtherLog("ls_mark_run", string.Format("准备设置券使用营销方案业务处理流程，每【{0}】分钟执行一次 时间：{1}" + Environment.NewLine, lsMarkInterval, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));

                _lsMarkTimer.Elapsed -= SendMessageToLsMark;
                _lsMarkTimer.Elapsed += new System.Timers.ElapsedEventHandler(SendMessageToLsMark);
                _lsMarkTimer.Interval = 60000 * lsMarkInterval;

                _lsMarkTimer.Enabled = true;

                _lsMarkTimer.Start();
            }

        }

        /// <summary>
        /// 处理券使用营销方案业务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendMessageToLsMark(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The AppCode test repeats the condition under which this handler was attached, so a
            // tick that arrives after the code changed does nothing.
            if (GlobalVar.AppCode.ToLower() == "eshop5" || GlobalVar.AppCode.ToLower() == Constant.ehop_EBEAUTY5_5_DB_Name)
            {
                ErrorLog.WriteOtherLog("ls_mark_run", string.Format("准备处理券使用营销方案业务 " + Environment.NewLine));
                try
                {
                    bllDataOfSqlServer.ExecVipLsMarkRun();
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteErrorLog("处理券使用营销方案业务报错：" + ex.Message);
                    // This handler never stops _lsMarkTimer, so Start here leaves the timer
                    // running as it already was.
                    _lsMarkTimer.Start();
                }
            }
        }

        /// <summary>
        /// 易当家27专用，向决策者发送每日营销情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendMessageToDecisionMakerForIshopFs(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The connection test uses the server and database names currently in the form's text
            // boxes, read from the timer thread on each tick.
            if (!(bllDataOfSqlServer.TestConnection(txtIpAdderss.Text.Trim(), txtDbName.Text.Trim())))
            {
                // BeginInvoke queues the prompt on the form's UI thread and returns at once, so
                // this handler does not wait for the answer. Every tick that fails the test queues
                // another prompt.
                this.BeginInvoke(new Action(() =>
                {
                    DialogResult result1 = MessageBox.Show(this, "微信通系统无法连接到指定的数据库，请从新配置数据库连接信息！", GlobalVar.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (DialogResult.Yes == result1)
                        groupBox1.Show();
                }));
                return;
            }

            DataTable dt = new DataTable();

            dt = bllDataOfSqlServer.GetMessageInfoAuto();
            // No settings row means no report for this tick. The next tick a minute later checks
            // again.
            if (dt == null || dt.Rows.Count == 0)
                return;

            string strData = dt.Rows[0]["daysum"].ToString();
            string[] sArray = null;

            string bz = strData;
            sArray = bz.Split('/');
            // Field 1 of daysum must parse as a time; otherwise Convert.ToDateTime throws and
            // nothing in this handler catches it. Field 2, the recipient mobile, must also exist.
            DateTime iTime = Convert.ToDateTime(sArray[1].ToString().Trim());
            string iHour = iTime.ToString("HH");
            string iMin = iTime.ToString("mm");

            DateTime dt1 = DateTime.Now;

            // Only the hour and minute are compared, so a configured 21:30:45 matches any tick
            // between 21:30:00 and 21:30:59. For example, with the time 21:30 and a tick at
            // 21:30:20, the report is built and sent on that tick.
            if (Convert.ToInt32(iHour) == Convert.ToInt32(dt1.Hour) && Convert.ToInt32(iMin) == Convert.ToInt32(dt1.Minute))
            {
                ErrorLog.WriteOtherLog("JugleInfo", "执行时间：" + dt1.ToString() + "\r\n");
                DataTable dtInfo = new DataTable();
                dtInfo = bllDataOfSqlServer.GetMessageInfo();

                string sSupplier = dtInfo.Rows[0]["mess_supplier"].ToString();
                string sUser = dtInfo.Rows[0]["link_net_user"].ToString();
                string sPass = dtInfo.Rows[0]["link_net_pass"].ToString();
                string sMess = dtInfo.Rows[0]["link_net_messname"].ToString();
                string sMessID = dtInfo.Rows[0]["link_net_id"].ToString();

                DataTable dtDay = new DataTable();

                string sTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                string strtime1 = System.DateTime.Now.ToString("yyyy-MM-dd");

                // Both date arguments are today's date as "yyyy-MM-dd" text, so the report covers
                // the current day only.
                dtDay = bllDataOfSqlServer.GetBranchSaleData(strtime1, sTime, "0000", "0");

                string sContTemp = "";

                if ((dtDay == null) || (dtDay.Rows.Count < 1))
                {
                    sContTemp = "今天没有营业。";
                }
                else
                {
                    for (int i = 0; i <= (dtDay.Rows.Count - 1); i++)
                    {
                        // Columns 0, 1 and 2 of each row are read as amount, cost and margin. With
                        // several rows their texts are joined with no separator between them.
                        sContTemp = sContTemp + "总销售金额为：" + dtDay.Rows[i][0].ToString() + "，总销售成本为：" + dtDay.Rows[i][1].ToString() + "，总销售毛利为：" + dtDay.Rows[i][2].ToString();
                    }
                }

                // With send_type "1" a Wx record is written for the card that GetCardIDByMobile
                // finds for field 2. This path ignores the daysum flag in field 0.
                if (SIGfunc.GetSysParm("send_type", "0") == "1")
                {
                    string cardID = SIGfunc.GetCardIDByMobile(sArray[2]);
                    bllDataOfSqlServer.InsertJugleWX(cardID, "K", sContTemp);
                }
                else
                {
                    // The SMS is sent only when field 0 of daysum is exactly "1". strSend is built
                    // just for the supplier tested next, and each part is URL-encoded in gb2312.
                    if (sArray[0].ToString().Equals("1"))
                    {
                        string strSend = "";
                        if (sSupplier.Equals("吉信通"))
                        {
                            strSend = dtInfo.Rows[0]["link_net_ref"].ToString() + "id=" + System.Web.HttpUtility.UrlEncode(sUser, Encoding.GetEncoding("gb2312")) +
                                   "&pwd=" + System.Web.HttpUtility.UrlEncode(sPass, Encoding.GetEncoding("gb2312")) + "&to=" + System.Web.HttpUtility.UrlEncode(sArray[2].ToString(), Encoding.GetEncoding("gb2312")) + "&content=" + System.Web.HttpUtility.UrlEncode(sContTemp, Encoding.GetEncoding("gb2312")) +
                                   "&time=&filter=" + System.DateTime.Now.ToString();
                        }

                        try
                        {
                            // The request is a GET to the full URL. Its reply text is split on '/'
                            // to decide whether to log the report.
                            WebRequest wReq = WebRequest.Create(strSend);

                            WebResponse wResp = wReq.GetResponse();
                            Stream sStream = wResp.GetResponseStream();
                            StreamReader sReader = new StreamReader(sStream);

                            string sendreturn = sReader.ReadToEnd();
                            string[] send = sendreturn.Split('/');

                            int kkk = 0;
                            bool isoK = false;
                            // isoK is true when the first field is not an integer. The log is
                            // therefore written whenever the first field parses as any integer;
                            // "0/123" and "-1/x" are both logged.
                            isoK = !int.TryParse(send[0], out kkk);

                            if (!isoK)
                            {
                                bllDataOfSqlServer.InsertLog(sContTemp, sArray[2].ToString(), "每日营业情况自动发送", "决策者");
                            }
                            sStream.Close();
                        }
                        catch (Exception ex)
                        {
                            // A failed request is logged with the same recipient and labels, with
                            // the report text followed by the exception text.
                            bllDataOfSqlServer.InsertLog(sContTemp + "错误" + ex.ToString(), sArray[2].ToString(), "每日营业情况自动发送", "决策者");
                        }
                    }
                }
            }
        }
        #endregion

    }
}
