/*
 * Declares the contract for the message-pushing business service. Its grouped regions cover member
 * events such as stored value, consumption, birthdays, coupons, plus memberships, appointments and
 * expiry reminders, followed by parameterless jobs and two clean-up methods. Most trigger methods
 * share one parameter pattern: an int isOpenFlag, the message text, a time window given either as
 * two DateTime values or as two strings, the userEnd target, often allsalehh, and a trailing ref
 * bool isStart. Because isStart is passed by reference, an implementation can change the caller's
 * own variable, so a caller that reuses one flag across several calls sees each write. The
 * interface imposes no order in which the methods must be called.
 */
using Model;
using System;
using WxMessageSend.Model;

namespace BLL
{
    /// <summary>
    /// Every implementing class must provide all members listed here, so adding or changing a
    /// signature needs a matching change in each implementation.
    /// </summary>
    public interface IBaseSendMessageService
    {
        #region 会员储值
        //会员储值低于设定额自动发送信息
        void VipStoredCardAmtLowerSendMessage(int isOpenFlag, int lowerAmt, string sendContent, string userEnd, ref bool isStart);
        #endregion

        #region 会员消费
        /// <summary>
        /// 消费额高于设定额--发送信息
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="price"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="vipSaleSingle"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        void VipConsumeAmtAboveSendMessage(int isOpenFlag, int price, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, bool vipSaleSingle, string userEnd, int allsalehh, ref bool isStart);
        /// <summary>
        /// 消费次数高于设定次数--发送信息
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="consumeNum"></param>
        /// <param name="sendContent"></param>
        /// <param name="saveStartSendTiem"></param>
        /// <param name="saveEndSendTiem"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        void VipTimeConsumeNumAboveSendMessage(int isOpenFlag, int consumeNum, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion

        #region 会员充值消费回馈
        #region 会员寄存提醒
        /// <summary>
        /// 会员寄存提醒
        /// </summary>
        /// <param name="isOpenFlag">短信提醒开关</param>
        /// <param name="sendContent">发送内容</param>
        /// <param name="saveStartSendTiem">时间</param>
        /// <param name="saveEndSendTiem">时间</param>
        /// <param name="userEnd">接收号码</param>
        /// <param name="allsalehh">营业员</param>
        void VipDepositSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 会员取货提醒
        /// <summary>
        /// 会员取货提醒
        /// </summary>
        /// <param name="isOpenFlag">短信提醒开关</param>
        /// <param name="sendContent">发送内容</param>
        /// <param name="saveStartSendTiem">时间</param>
        /// <param name="saveEndSendTiem">时间</param>
        /// <param name="userEnd">接收号码</param>
        /// <param name="allsalehh">营业员</param>
        void VipPickupSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 会员退货提醒
        /// <summary>
        /// 会员退货提醒
        /// </summary>
        /// <param name="isOpenFlag">短信提醒开关</param>
        /// <param name="sendContent">发送内容</param>
        /// <param name="saveStartSendTiem">时间</param>
        /// <param name="saveEndSendTiem">时间</param>
        /// <param name="userEnd">接收号码</param>
        /// <param name="allsalehh">营业员</param>
        void VipReturnGoodsSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 发送内容变更为QQ和饿微信
        /// <summary>
        /// Unlike the DateTime-based triggers, the window here is two strings, time_Start and
        /// time_end, whose format the type system does not check; day is an int and
        /// vipbirthday_save is another string.
        /// </summary>
        void VipBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart);
        /// <summary>
        /// Has exactly the same parameter list as VipBirthdayFrontDaySendMessage, so both accept
        /// the same arguments; the run of adjacent string parameters is told apart only by
        /// position.
        /// </summary>
        void BabyBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart);
        /// <summary>
        /// Takes an int accNum and no time window at all.
        /// </summary>
        void VipAccFullSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, ref bool isStart);
        /// <summary>
        /// Here the window strings time_start and time_end come after userEnd, whereas the birthday
        /// methods put theirs before sendContent, so arguments must follow each signature's own
        /// order.
        /// </summary>
        void VipResidualAccEqualsSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, string time_start, string time_end, ref bool isStart);
        #endregion
        #region 储值消费短信提醒
        /// <summary>
        /// 会员储值消费提醒
        /// </summary>
        void StoredCardConsumeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, string isxiaofei, double socre, ref bool isStart);
        #endregion
        #region 储值充值短信提醒
        /// <summary>
        /// 会员储值充值发通知
        /// </summary>
        void StoredCardRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 会员充值消费通知
        /// <summary>
        /// 会员充值消费发通知
        /// </summary>
        void VipConsumeRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 新开卡通知推送
        /// <summary>
        /// 会员新开卡发通知
        /// </summary>
        void VipNewHairpinSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        #endregion
        #region 券使用或抵消短信提醒
        /// <summary>
        /// 会员获取优惠券通知
        /// </summary>
        void GiftCouponSendMessage(int isOpenFlag, string sendContent, string userEnd, int allsalehh, string onlymsg, ref bool isStart);
        /// <summary>
        /// 微商城优惠券消费发送微信提醒
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        /// <param name="onlymsg"></param>
        void GiftOnlineCounpSendMessage(int isOpenFlag, string sendContent, string userEnd, int allsalehh, string onlymsg, ref bool isStart);
        /// <summary>
        /// 赠送抵用券消费发送微信提醒
        /// </summary>
        /// <param name="isOpenFlag"></param>
        /// <param name="sendContent"></param>
        /// <param name="userEnd"></param>
        /// <param name="allsalehh"></param>
        void GiftBlankingSendMessage(int isOpenFlag, string sendContent, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 会员积分消费通知
        /// <summary>
        /// 会员自动升级发通知
        /// </summary>
        void VipAutoUpGradeMessage(string sendContent, DateTime startTime, DateTime endTime, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 获取或者消耗积分推送通知
        /// <summary>
        /// Same parameter list as StoredCardRechargeSendMessage: flag, content, DateTime window,
        /// userEnd, allsalehh and ref isStart.
        /// </summary>
        void VipBonusPointsSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 增加 plus会员通知
        void PlusVipBuySendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        /// <summary>
        /// Follows the birthday pattern, an int day plus a string window, but without a
        /// vipbirthday_save parameter.
        /// </summary>
        void PlusVipFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string sendContent, string userEnd, ref bool isStart);
        #endregion
        #region 增加 计次套餐充值消费微信推送通知
        /// <summary>
        /// Same DateTime-window shape as the other recharge and consumption triggers.
        /// </summary>
        void VipJiciPackageRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region 付款方案充值消费微信推送通知
        void VipFaPlanSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        #endregion
        #region plus重新计算会员消费微信推送
        /// <summary>
        /// Drops allsalehh from the usual DateTime-window shape.
        /// </summary>
        void PlusRebateSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        #endregion
        #region 会员预约调用微信推送通知


        /// <summary>
        /// Carries no sendContent; a string type parameter sits between the window and userEnd
        /// instead.
        /// </summary>
        void VipAppointmentSendMessage(int isOpenFlag, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string type, string userEnd, ref bool isStart);
        #endregion
        void vip_RevaluationRebateSend(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, int allsalehh, ref bool isStart);
        /// <summary>
        /// Mixes the two styles: string window parameters caretimestart and caretimeend together
        /// with allsalehh and ref isStart.
        /// </summary>
        void vip_UpgradeSend(int isOpenFlag, string sendContent, string caretimestart, string caretimeend, string userEnd, int allsalehh, ref bool isStart);
        #endregion

        #region sendMessageToCustomerAllSell全员推送
        /// <summary>
        /// Has no isOpenFlag, userEnd or ref isStart, and takes its window as strings ahead of
        /// allsalehh and the content, which comes last.
        /// </summary>
        void vip_sendMessageToCustomerPartVipItemInstructions(string saveStartSendTiem, string saveEndSendTiem, int allsalehh, string content);
        #endregion

        #region 会员储值营销赠送 
        /// <summary>
        /// No flag and no ref isStart; sendContent comes before allsalehh and userEnd is last,
        /// unlike the previous method where content is last.
        /// </summary>
        void vip_MarkingGivemoney(string saveStartSendTiem, string saveEndSendTiem, string sendContent, int allsalehh, string userEnd);
        #endregion

        #region 抵用券到期提醒
        /// <summary>
        /// Takes an int dayNum where its neighbours take allsalehh.
        /// </summary>
        void vip_VoucherDaySend(string caretimestart, string caretimeend, string sendContent, int dayNum, string userEnd);
        #endregion

        #region 会员指定商品购买微信提醒
        /// <summary>
        /// Shares its exact signature with vip_PlusBirthdaySend, vip_OverdaySend and
        /// vip_SavOverdaySend.
        /// </summary>
        void vip_PurchaseItemDaySend(string caretimestart, string caretimeend, string sendContent, int allsalehh, string userEnd);
        #endregion
        #region 充值到期，发送PLUS生日信息
        void vip_PlusBirthdaySend(string caretimestart, string caretimeend, string sendContent, int allsalehh, string userEnd);
        #endregion

        /// <summary>
        /// This and the next three methods take no arguments, so any data they act on has to come
        /// from the implementation itself.
        /// </summary>
        void write_consume_push_msg();

        void write_push_msg();

        void vip_plus_run();

        void branch_auto_delivery();

        /// <summary>
        /// The defaults 7 and 2000 are declared on the interface; C# fills optional values in at
        /// the call site from the type the call is made through, so calls through an implementing
        /// class use that class's own defaults, and changed defaults reach callers only when they
        /// are recompiled.
        /// </summary>
        void ClearMessVipMsg(int day = 7, int top = 2000);

        /// <summary>
        /// Same defaults as ClearMessVipMsg, under the same call-site rules.
        /// </summary>
        void ClearMessFlowMsg(int day = 7, int top = 2000);


        #region 储值到期，发送短信提醒
        /// <summary>
        /// Identical signature to vip_SavOverdaySend below; the two differ only by name, so a call
        /// to the wrong one would still compile.
        /// </summary>
        void vip_OverdaySend(string caretimestart, string caretimeend, string sendContent, int allsalehh, string userEnd);
        #endregion

        #region 储值过期，发送短信提醒
        void vip_SavOverdaySend(string caretimestart, string caretimeend, string sendContent, int allsalehh, string userEnd);
        #endregion


    }

}
