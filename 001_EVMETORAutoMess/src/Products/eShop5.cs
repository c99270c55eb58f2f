/*
 * Builds a daily sales summary and delivers it by SMS and/or a WeChat queue to decision makers,
 * driven by a slash-separated "daysum" setting read from the database. The method returns early
 * unless that setting is enabled and the current hour and minute equal its configured time, so a
 * caller has to invoke it within that minute. It then walks a recipient table chosen by
 * GlobalVar.SendType, resolves each recipient's store scope, queries sales for it and delivers the
 * text. Finally it sends an all-store summary to the mobile held in the setting. Channels follow
 * the "send_type" system parameter, default "0".
 */
using System;
using System.Collections.Generic;
using System.Data;
using EVMETOR.AutoMess.Comm;
using EVMETOR.AutoMess.BLL;

namespace EVMETOR.AutoMess.Products
{
    public class eShop5
    {
        /// <summary>
        /// 向决策者发送经营详细情况
        /// </summary>
        public void SendDetailMessageToDecisionMaker()
        {
            DataOfSqlServer dos = new DataOfSqlServer();
            DataTable dt = new DataTable();
            // Only the first row's "daysum" column is read; an empty result table makes the
            // Rows[0] access throw.
            dt = dos.GetMessageInfoAuto();

            string daysum = dt.Rows[0]["daysum"].ToString();
            // Positions as used below: [0] on/off flag ("0" disables; "1" also enables the direct
            // SMS at the end), [1] send time, [2] a mobile number for the all-store summary, [3]
            // "1" to run the per-recipient loop. Example "1/18:30//1" runs the loop at 18:30 and
            // skips the direct send.
            string[] sendinfo = daysum.Split('/');
            if (sendinfo[0] == "0")
            {
                return;
            }

            if (string.IsNullOrEmpty(daysum))
            {
                return;
            }

            if (sendinfo.Length==0||string.IsNullOrEmpty(sendinfo[0]))
            {
                return;
            }

            // Only hour and minute are compared, so any date part of the parsed value is ignored;
            // both go through two-digit strings back to integers.
            DateTime detime = Convert.ToDateTime(sendinfo[1].ToString().Trim());
            string hour = detime.ToString("HH");
            string min = detime.ToString("mm");

            DateTime dtnow = DateTime.Now;

            if (Convert.ToInt32(hour) == Convert.ToInt32(dtnow.Hour) && Convert.ToInt32(min) == Convert.ToInt32(dtnow.Minute))
            {
                ErrorLog.WriteOtherLog("JugleInfo", "执行时间：" + dtnow.ToString() + "\r\n");

                DataTable dtrmp = new DataTable();
                // A SendType other than "0", "1" or "2" leaves dtrmp as an empty table, so the
                // recipient loop below does nothing.
                if(GlobalVar.SendType=="0")
                {
                    dtrmp = dos.GetNoteRmp();
                }
                else if (GlobalVar.SendType == "1")
                {
                    dtrmp = dos.GetWxrmp();
                }
                else if (GlobalVar.SendType == "2")
                {
                    dtrmp = dos.GetWxAndSmsrmp();
                }



                if (sendinfo[3] == "1")
                {
                    // One list is reused for every recipient and cleared at the end of each pass;
                    // rows skipped by continue add nothing to it.
                    List<string> storeid = new List<string>();
                    foreach (DataRow dr in dtrmp.Rows)
                    {
                        DataTable dtsale = new DataTable();

                        // Column 0 sets the scope: "总部" (headquarters) asks for all stores via
                        // "ALL", "区域" (area) expands the area key in column 2 into its branch ids,
                        // and anything else uses the single store id in column 3.
                        if (dr[0].ToString().Equals("总部"))
                        {
                            storeid.Add("ALL");
                        }
                        else if (dr[0].ToString().Equals("区域"))
                        {
                            if (string.IsNullOrEmpty(dr[2].ToString()))
                            {
                                continue;
                            }
                            DataTable dtbranch = new DataTable();

                            dtbranch = dos.GetBranchByArea(dr[2].ToString());
                            if (dtbranch != null && dtbranch.Rows.Count > 0)
                            {
                                foreach (DataRow drbranch in dtbranch.Rows)
                                {
                                    storeid.Add(drbranch[0].ToString());
                                }
                            }
                            else
                                continue;


                        }
                        else
                        {
                            if (string.IsNullOrEmpty(dr[3].ToString()))
                            {
                                continue;
                            }
                            storeid.Add(dr[3].ToString());
                        }

                        dtsale = dos.GetSaleData(storeid);
                        string smsstring = "";
                        //营业情况
                        if (dtsale == null || dtsale.Rows.Count < 1)
                        {
                            smsstring = "今天没有营业。";
                        }
                        else
                        {
                            // Each returned row appends its amount, cost and gross profit (columns
                            // 0, 1, 2), with no separator between rows.
                            for (int i = 0; i <= dtsale.Rows.Count - 1; i++)
                            {
                                smsstring = smsstring + "总销售金额为：" + dtsale.Rows[i][0].ToString() + "，总销售成本为：" + dtsale.Rows[i][1].ToString() +
                                    "，总销售毛利为：" + dtsale.Rows[i][2].ToString();
                            }
                        }

                        //判断是否群发过
                        if (SIGfunc.GetSysParm("send_type", "0") != "0")
                        {
                            // WeChat is used when send_type is not "0"; a message is queued only
                            // when IsSendWeiXin reports false for now and the card id in column 4.
                            if (!dos.IsSendWeiXin(dtnow, dr[4].ToString(), 0))
                            {
                                dos.Eshop5InsertJugleWX(dr[4].ToString(), "K", smsstring, dr[3].ToString());
                            }
                        }

                        //SMS发送
                        if (SIGfunc.GetSysParm("send_type", "0") != "1")
                        {
                            try
                            {
                                SendMessage aa = new SendMessage();
                                string error = string.Empty;
                                // send_type "0" sends to column 1 and any other value to column 5,
                                // while the log always records column 1; "1" skips SMS entirely,
                                // so "2" uses both channels.
                                if ((aa.SendMessageByJxt(smsstring, SIGfunc.GetSysParm("send_type", "0") == "0" ? dr[1].ToString() : dr[5].ToString(), out error)))
                                {
                                    dos.InsertLog(smsstring, dr[1].ToString(), "每日营业情况自动发送", "决策者");
                                }
                            }
                            catch (Exception ex)
                            {
                                dos.InsertLog(smsstring + "错误" + ex.ToString(), dr[1].ToString(), "每日营业情况自动发送", "决策者");
                            }

                        }


                        storeid.Clear();
                    }

                }

                // The all-store summary is built whenever sendinfo[2] is non-empty, regardless of
                // sendinfo[3].
                if (!string.IsNullOrEmpty(sendinfo[2].ToString()))
                {
                    DataTable dtsale = new DataTable();

                    List<string> storeid = new List<string>();
                    storeid.Add("ALL");
                    dtsale = dos.GetSaleData(storeid);
                    string smsstring = "";
                    //营业情况
                    if (dtsale == null || dtsale.Rows.Count < 1)
                    {
                        smsstring = "今天没有营业。";
                    }
                    else
                    {
                        for (int i = 0; i <= dtsale.Rows.Count - 1; i++)
                        {
                            smsstring = smsstring + "总销售金额为：" + dtsale.Rows[i][0].ToString() + "，总销售成本为：" + dtsale.Rows[i][1].ToString() +
                                "，总销售毛利为：" + dtsale.Rows[i][2].ToString();
                        }
                    }

                    //判断是否群发过
                    if (SIGfunc.GetSysParm("send_type", "0") != "0")
                    {
                        // The WeChat target here is the card id looked up from the configured
                        // mobile.
                        string cardid = SIGfunc.GetCardIDByMobile(sendinfo[2]);
                        if (!dos.IsSendWeiXin(dtnow, cardid, 0))
                        {
                            dos.Eshop5InsertJugleWX(cardid, "K", smsstring);
                        }
                    }


                    if (SIGfunc.GetSysParm("send_type", "0") != "1")
                    {
                        // SMS to the configured mobile also needs sendinfo[0] to be exactly "1",
                        // not merely something other than "0".
                        if (sendinfo[0].ToString().Equals("1"))
                        {
                            //SMS发送
                            try
                            {
                                SendMessage aa = new SendMessage();
                                string error = string.Empty;
                                if ((aa.SendMessageByJxt(smsstring, sendinfo[2].ToString(), out error)))
                                {
                                    dos.InsertLog(smsstring, sendinfo[2].ToString(), "每日营业情况自动发送", "决策者");
                                }
                            }
                            catch (Exception ex)
                            {
                                dos.InsertLog(smsstring + "错误" + ex.ToString(), sendinfo[2].ToString(), "每日营业情况自动发送", "决策者");
                            }
                        }
                    }
                }

            }

        }
    }
}
