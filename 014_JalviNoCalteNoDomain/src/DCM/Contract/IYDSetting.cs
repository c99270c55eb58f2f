namespace JalviNo.CalteNo.Domain.DCM.Contract
{

    /// <summary> <para>描述: 门店退货业务涉及到的系统参数获取</para>
    /// </summary>
    public interface IYDSetting
    {
        /// <summary>
        /// 隐藏库存
        /// </summary>
        /// <returns></returns>
        bool CurStockDisplay();

        /// <summary>
        /// Whether target stock is displayed.
        /// </summary>
        bool TargetStockDisplay();

        /// <summary>
        /// Allows sheet prices to be changed.
        /// </summary>
        bool ChangeSheetPrice();

        /// <summary>
        /// Maximum number of days a query may cover.
        /// </summary>
        int QueryDayRange();

        /// <summary> <para>描述: 正向联营退货按区域门店模式</para>
        /// </summary>
        /// <returns></returns>
        bool OnlyShowAreaBranch();

        /// <summary>
        /// Quantity control, header buying, and in-out switches.
        /// </summary>
        bool DYqty();

        bool AllowBranchDeliveryHeaderSBuying();

        bool DcmInOut();
    }
}
