using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Common;
using JalviNo.CalteNo.Domain.Common.QueryModel;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.PublicComponent.PageHelper;
using JalviNo.CalteNo.PublicComponent.Security;
using EVMETOR.Common;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    /// <summary>
    /// 提示消息
    /// </summary>
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        #region //收付款单未结金额
        /// <summary>
        /// 收付款单未结金额
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        static decimal? GetUnpaidAmount(t_fm_recpay_flow t) =>
            (t.should_amt ?? 0) - ((t.already_amt ?? 0) + (t.already_amt2 ?? 0));
        #endregion
        #region //内部往来单金额
        /// <summary>
        /// 内部往来单金额
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        static decimal? GetInternalUnpaidAmount(t_fm_internal_flow t) =>
            (t.should_amt ?? 0) - (t.already_amt ?? 0);
        #endregion
        #region //该月份门店指标未设置
        /// <summary>
        /// 该月份门店指标未设置
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        static NullableImp<decimal?> WrapMonthAim(t_da_sell_aim t) =>
            new NullableImp<decimal?>(t.month_aim);
        #endregion
        #region//*****门店指标完成度
        /// <summary>
        /// 门店指标完成度
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        static decimal? GetSellSucceedAmount(t_da_jxc_daysum t) =>
            ((t.so_amt + t.pos_amt) - t.pos_ret_amt) == null
                        ? 0
                        : ((t.so_amt + t.pos_amt) - t.pos_ret_amt);
        #endregion
    }
}
