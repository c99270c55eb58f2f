/*
 * Declares one send method for each member notification case, such as balances, consumption,
 * deposits, birthdays, card use, coupons, upgrades and Plus membership. Almost every method takes
 * an isOpenFlag, a sendContent template and a userEnd string. Each one also takes isStart by ref,
 * so the implementation can change the caller's variable, and one flag can be threaded through a
 * sequence of calls. The using System import exists for the DateTime parameters.
 */
using System;

namespace EVMETOR.AutoMess.BusinessService
{
    /// <summary>
    /// 会员短信发送服务接口（BaseSendMessageService 的发送方法）
    /// </summary>
    public interface IBaseSendMessageService
    {
        /// <summary>
        /// Threshold cases pass their number (lowerAmt, price, consumeNum, accNum, day) next to the
        /// template. Not every threshold method also carries a time window.
        /// </summary>
        void VipStoredCardAmtLowerSendMessage(int isOpenFlag, int lowerAmt, string sendContent, string userEnd, ref bool isStart);
        /// <summary>
        /// Only this method takes vipSaleSingle, in addition to a DateTime start and end window
        /// like the event methods below it.
        /// </summary>
        void VipConsumeAmtAboveSendMessage(int isOpenFlag, int price, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, bool vipSaleSingle, string userEnd, ref bool isStart);
        void VipTimeConsumeNumAboveSendMessage(int isOpenFlag, int consumeNum, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        void VipDepositSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        void VipPickupSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        void VipReturnGoodsSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        /// <summary>
        /// Birthday methods take their window as time_Start and time_end strings plus
        /// vipbirthday_save, not as DateTime values. The day argument sits separately from that
        /// window.
        /// </summary>
        void VipBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart);
        void BabyBirthdayFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string vipbirthday_save, string sendContent, string userEnd, ref bool isStart);
        void VipAccFullSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, ref bool isStart);
        void VipResidualAccEqualsSendMessage(int isOpenFlag, int accNum, string sendContent, string userEnd, ref bool isStart);
        void StoredCardConsumeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        void StoredCardRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        void VipConsumeRechargeSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        void VipNewHairpinSendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        /// <summary>
        /// The two gift methods take neither a window nor a numeric threshold.
        /// </summary>
        void GiftCouponSendMessage(int isOpenFlag, string sendContent, string userEnd, ref bool isStart);
        void GiftBlankingSendMessage(int isOpenFlag, string sendContent, string userEnd, ref bool isStart);
        /// <summary>
        /// This is the only method with no isOpenFlag parameter, and its DateTime window is named
        /// startTime and endTime.
        /// </summary>
        void VipAutoUpGradeMessage(string sendContent, DateTime startTime, DateTime endTime, string userEnd, ref bool isStart);
        void PlusVipBuySendMessage(int isOpenFlag, string sendContent, DateTime saveStartSendTiem, DateTime saveEndSendTiem, string userEnd, ref bool isStart);
        /// <summary>
        /// Like the birthday methods it takes day and string times, but it has no vipbirthday_save
        /// argument.
        /// </summary>
        void PlusVipFrontDaySendMessage(int isOpenFlag, int day, string time_Start, string time_end, string sendContent, string userEnd, ref bool isStart);
    }
}
