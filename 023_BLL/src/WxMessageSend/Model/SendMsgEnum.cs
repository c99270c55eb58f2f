/*
 * SendType is nested in static class SendEnum, so it is written SendEnum.SendType, with values 0
 * to 3. EnumSmsType's single member is implicitly 0; cal_type carries Description labels.
 */
using System.ComponentModel;

namespace WxMessageSend.Model
{
    public static class SendEnum
    {
        public enum SendType
        {
            IsMessing = 0,
            IsWeixin = 1,
            IsMessingorWeiXin = 2,
            IsOnlyWeiXIn = 3
        }
    }

    public enum EnumSmsType
    {
        stored_expire_warn
    }


    public enum cal_type
    {
        [Description("按天数")]
        Day = 0,
        [Description("按月数")]
        Month = 1,
        [Description("按生日")]
        Birthday = 2,
        [Description("按天数（区间）")]
        Range = 3
    }
}
