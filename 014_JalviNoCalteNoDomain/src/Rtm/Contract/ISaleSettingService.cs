namespace JalviNo.CalteNo.Domain.Rtm.Contract
{
    /// <summary>
    /// 销售参数服务
    /// </summary>
    public interface ISaleSettingService
    {
        /// <summary>
        /// 获取金卡价格预警上限参数金额
        /// </summary>
        /// <returns></returns>
        int JKUpAlert();
        /// <summary>
        /// 获取金卡价格预警下限参数金额（已复核成修改）
        /// </summary>
        /// <returns></returns>
        int JKDownAlert();
        /// <summary>
        /// 获取金卡价格预警采购下限参数金额
        /// </summary>
        /// <returns></returns>
        int JKDownAmt();
        /// <summary>
        /// 获取金卡价格预警采购上限参数金额
        /// </summary>
        /// <returns></returns>
        int JKUpAmt();
        /// <summary>
        /// 获取金卡价格预警单据参数方式
        /// </summary>
        /// <returns></returns>
        int JKAmtFs();
        /// <summary>
        /// 获取导购员销售提成是否包含退货
        /// </summary>
        /// <returns></returns>
        int RptSalemanProfit();

        /// <summary>
        /// 启动安卓促销开关
        /// </summary>
        /// <returns></returns>
        bool EnabledAndroidProm();
        /// <summary>
        /// 启动安卓促销方案开关
        /// </summary>
        /// <returns></returns>
        bool EnabledAndroidPromPlan();
        /// <summary>
        /// 启动安卓促销Y顺折
        /// </summary>
        /// <returns></returns>
        bool EnabledAndroidDiscountInProm();

        /// <summary>
        /// 修改重复
        /// </summary>
        /// <returns></returns>
        bool EnabledAndroidOnlyOneInSameRange();

        /// <summary>
        /// 修改数量另送
        /// 若勾选为不允许修改，不勾选为允许修改，可更改负库
        /// </summary>
        /// <returns></returns>
        bool EnabledAndroidModifyQtyWhenSend();
    }
}
