/*
 * Sends reminders for counted stored-value top-ups (计次充值) that are about to expire, when the
 * stored_expire_warn system parameter turns them on. VipStoredExpireWarn runs the flow: it checks
 * the parameter, fetches the expiring records, has AdjustVipStoredExpireWarn and ResolveContent
 * attach one filled-in message per channel to each record, passes each record to
 * VipStoredExpireWarnSend, and then logs every message. Each record's MessTransfers list holds the
 * shared state: the first pass builds it, sending changes each SendStatus, and the log pass reads
 * those statuses back. The bllDataOfSqlServer and sendMessage members used here are not declared
 * in this class, so they come from BaseSendMessageService.
 */
using EVMETOR.AutoMess.BLL;
using EVMETOR.AutoMess.BusinessService;
using EVMETOR.AutoMess.Comm;
using EVMETOR.AutoMess.Model;
using EVMETOR.AutoMess.Model.VipStored;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVMETOR.AutoMess.BusinessService.Brinoria
{
    /// <summary>
    /// 德国宝贝
    /// </summary>    
    public class SendMessageServiceImpl : BaseSendMessageService, ISendMessageService
    {

        /// <summary>
        /// Business layer that supplies the list of expiring stored-value records.
        /// </summary>
        VipStoredBLL bllVipStored { get; set; }
        /// <summary>
        /// Used only to substitute the general member placeholders in a template.
        /// </summary>
        DataOfSqlServer dataOfSqlServer { get; set; }
        #region PPO
        /// <summary>
        /// Message table access, used both for the duplicate check and to store each sent or queued
        /// message.
        /// </summary>
        BLL.mess_t_vip_message messageBll { get; set; }

        #endregion

        public SendMessageServiceImpl()
        {
            bllVipStored = new VipStoredBLL();
            dataOfSqlServer = new DataOfSqlServer();
            messageBll = new BLL.mess_t_vip_message();
        }

        #region PPO/计次充值

        /// <summary>
        /// The parameter resolves to an array: [0] is the on switch and must be "1", [1] is a day
        /// count that must parse to more than zero, and [2] is the message template. For example,
        /// "1", "7" and a template pass the checks, and 7 becomes the day count given to
        /// FindStoredExpireWarnDay.
        /// </summary>
        public void VipStoredExpireWarn()
        {
            var param = SIGfunc.GetMessSysParm("stored_expire_warn", string.Empty);

            if (string.IsNullOrEmpty(param))
            {
                return;
            }

            var array = SIGfunc.ResolveSysValue(param);
            if (array == null || array.Length < 1)
            {
                return;
            }

            // 开关关闭或提醒天数无效时
            if (array[0] != "1" || SIGfunc.TryInt(array[1]) <= 0)
            {
                return;
            }
            //数据校验
            if (array.Length < 3 || string.IsNullOrEmpty(array[2]))
            {
                return;
            }

            ///取得所有计次充值到期提醒的相关数据的列表
            List<StoredExpireWarn> list = bllVipStored.FindStoredExpireWarnDay(SIGfunc.TryInt(array[1]));
            if (list == null || list.Count <= 0)
            {
                return;
            }

            ///组合各个要调用的短信字段，拼接生成短息内容集合
            AdjustVipStoredExpireWarn(list, array[2], GlobalVar.SendType);

            // Every record is sent before any logging starts, so the log pass sees each final
            // SendStatus, including NoneSend for messages that were already sent earlier.
            foreach (StoredExpireWarn item in list)
            {
                ///遍历待发送内容，发送并入库
                if (item.MessTransfers != null && item.MessTransfers.Count > 0)
                {
                    VipStoredExpireWarnSend(item);
                }
            }

            ///记录发送结果
            foreach (StoredExpireWarn item in list)
            {
                // Every transfer gets a log entry, including failed, skipped and WeChat-queued
                // ones, each tagged with the sheet number and its status and channel descriptions.
                if (item.MessTransfers != null && item.MessTransfers.Count > 0)
                {
                    foreach (MessTransferContent messItem in item.MessTransfers)
                    {
                        ///写入日志
                        this.bllDataOfSqlServer.InsertLog(messItem.Message, messItem.MessNo, string.Format("计次充值到期提醒:单据号：{0},发送状态：{1},发送方式：{2}", item.StoredSheetNo, messItem.SendStatus.GetEnumDescription(), messItem.ReceiveType.GetEnumDescription()), item.VipFullName);
                    }
                }
            }
        }

        /// <summary>
        /// 会员计次充值到期提醒->发送
        /// </summary>
        /// <param name="item"></param>
        private void VipStoredExpireWarnSend(StoredExpireWarn item)
        {
            // Records with no messages are skipped. This happens when the send type matched no
            // channel.
            if (item.MessTransfers == null || item.MessTransfers.Count <= 0)
            {
                return;
            }
            // Only transfers in the WaitSend state are handled, and each one is checked on its
            // own, so on send type "2" the SMS and the WeChat message for the same sheet are
            // tracked separately.
            foreach (MessTransferContent transferItem in item.MessTransfers)
            {
                //处于可发送队列中的
                if (transferItem.SendStatus == CommonEnum.MessSendStatus.WaitSend)
                {
                    //如果已发送过则置位停止发送状态
                    if (this.messageBll.CountByStoredSended(item.StoredSheetNo, transferItem.ReceiveType) > 0)
                    {
                        // A stored message already exists for this sheet number and channel, so
                        // this one is marked NoneSend and not sent again. This keeps reminders
                        // from repeating on every run.
                        transferItem.SendStatus = CommonEnum.MessSendStatus.NoneSend;
                        continue;
                    }

                    // flow_no holds the sheet number. The CountByStoredSended check above looks up
                    // messages by sheet number and channel, so this record is what stops the same
                    // reminder from being sent again.
                    Model.mess_t_vip_message messModel = new Model.mess_t_vip_message()
                    {
                        oper_type = "O",
                        mess_type = "O",
                        send_flag = Convert.ToInt32(transferItem.ReceiveType).ToString(),
                        branch_no = item.VipBranchNo,
                        card_id = item.VipCardId,
                        send_flag_wx = "0",
                        oper_date = DateTime.Now,
                        flow_no = item.StoredSheetNo,
                        mess = transferItem.Message
                    };

                    //发送短信
                    if (transferItem.ReceiveType == CommonEnum.MessReceiveType.Sms)
                    {
                        string result = string.Empty;
                        // The SMS goes out right away. A record is stored only if it succeeds, so
                        // a failed SMS stays without a record and passes the duplicate check on a
                        // later run.
                        if (sendMessage.SendMessageByJxt(transferItem.Message, transferItem.MessNo, out result))
                        {
                            transferItem.SendStatus = CommonEnum.MessSendStatus.Sended;

                            messModel.send_flag_wx = "1";
                            this.messageBll.Add(messModel);
                        }
                        else
                        {
                            transferItem.SendStatus = CommonEnum.MessSendStatus.SendFail;
                        }
                    }
                    else if (transferItem.ReceiveType == CommonEnum.MessReceiveType.WebChat)
                    {
                        //发送微信后后台自动调服务接口发送
                        messageBll.Add(messModel);
                    }

                  
                }
            }
        }

        /// <summary>
        /// Send type "0" adds an SMS, "1" a WeChat message, and "2" both to each record. Any other
        /// value adds nothing, so nothing is sent or logged.
        /// </summary>
        private void AdjustVipStoredExpireWarn(List<StoredExpireWarn> list, string message, string sendType = "0")
        {
            if (list == null || 0 >= list.Count)
            {
                return;
            }
            foreach (StoredExpireWarn item in list)
            {
                switch (sendType)
                {
                    case "0":
                        AdjustVipStoredExpireWarn(item, message, CommonEnum.MessReceiveType.Sms);
                        break;
                    case "1":
                        AdjustVipStoredExpireWarn(item, message, CommonEnum.MessReceiveType.WebChat);
                        break;
                    case "2":
                        AdjustVipStoredExpireWarn(item, message, CommonEnum.MessReceiveType.Sms);
                        AdjustVipStoredExpireWarn(item, message, CommonEnum.MessReceiveType.WebChat);
                        break;
                }
            }
        }

        /// <summary>
        /// The recipient is the member's mobile number for SMS and the OpenId for WeChat. A null
        /// value becomes an empty string.
        /// </summary>
        private void AdjustVipStoredExpireWarn(StoredExpireWarn item, string message, CommonEnum.MessReceiveType sendType)
        {
            if (item.MessTransfers == null)
            {
                item.MessTransfers = new List<MessTransferContent>();
            }
            MessTransferContent transferItem = new MessTransferContent()
            {
                ReceiveType = sendType,
                OriginMessage = message,
                MessNo = (sendType == CommonEnum.MessReceiveType.Sms ? item.VipMobbile : item.VipOpenId) ?? string.Empty
            };

            ResolveContent(item, transferItem);

            item.MessTransfers.Add(transferItem);
        }

        private void ResolveContent(StoredExpireWarn item, MessTransferContent info)
        {
            // The general member placeholders are filled in first, based on the card id. The
            // stored-value placeholders are replaced after that.
            info.Message = dataOfSqlServer.SetParamtes(info.OriginMessage, string.Empty, string.Empty, item.VipCardId, 0, "");

            if (info.Message.Contains(MessageLabel.StoredName.Field))
            {
                info.Message = info.Message.Replace(MessageLabel.StoredName.Field, item.StoredPlanName);
            }

            if (info.Message.Contains(MessageLabel.StoredExpireTime.Field))
            {
                // A missing expiry date leaves that placeholder empty instead of failing.
                info.Message = info.Message.Replace(MessageLabel.StoredExpireTime.Field, item.ExpireDate.HasValue ? item.ExpireDate.Value.ToString("yyyy/MM/dd HH:mm:ss") : "");
            }

            if (info.Message.Contains(MessageLabel.StoredSheetNo.Field))
            {
                info.Message = info.Message.Replace(MessageLabel.StoredSheetNo.Field, item.StoredSheetNo);
            }
        }

        #endregion PPO/计次充值
    }
}
