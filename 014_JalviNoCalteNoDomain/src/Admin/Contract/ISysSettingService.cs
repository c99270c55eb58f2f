using System.Collections.Generic;
using JalviNo.CalteNo.Entity;
namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// Read access to system parameters. Most getters return one fixed parameter, and the VarId
    /// methods below read or write any parameter by id.
    /// </summary>
    public interface ISysSettingService
    {
        /// <summary>
        /// 获取日期格式
        /// </summary>
        /// <returns></returns>
        string GetDateFormat();

        /// <summary>
        /// 获取价格格式
        /// </summary>
        /// <returns></returns>
        string GetPriceFormat();

        /// <summary>
        /// 获取金额格式
        /// </summary>
        /// <returns></returns>
        string GetAmountFormat();

        /// <summary>
        /// 获取数量格式
        /// </summary>
        /// <returns></returns>
        string GetQtyFormat();

        /// <summary>
        /// 获取折扣率格式
        /// </summary>
        /// <returns></returns>
        string GetRateFormat();

        /// <summary>
        /// 开启价格数据权限管控
        /// </summary>
        /// <returns></returns>
        bool UsePriceDataAuthorization();

        /// <summary>
        /// 获取系统设置 单据查询最大天数限制（若为0，则不限制);		
        /// </summary>
        /// <returns></returns>
        int SheetQueryDayRange();

        /// <summary>
        /// 获取系统设置 原因必选项
        /// </summary>
        /// <returns></returns>
        bool ReasonMust();

        /// <summary>
        /// 获取系统设置 报表最大查询天数限制（若为0，则不限制）
        /// </summary>
        /// <returns></returns>
        int ReportQueryDayRange();

        /// <summary>
        /// 获取系统设置 结算查询最大天数限制
        /// </summary>
        /// <returns></returns>
        int SettlementQueryDayRange();

        /// <summary>
        /// 获取系统设置 商品编号长度（为0则不管控）
        /// </summary>
        /// <returns></returns>
        int ItemNoSetting();

        /// <summary>
        /// 获取系统设置 商品名称长度（为0则不管控）
        /// </summary>
        /// <returns></returns>
        int ItemNameSetting();

        /// <summary>
        /// 获取系统设置 商品子编号长度（为0则不管控）
        /// </summary>
        /// <returns></returns>
        int ItemSubnoSetting();

        /// <summary>
        /// 获取系统设置 商品规格长度（为0则不管控）
        /// </summary>
        /// <returns></returns>
        int ItemSizeSetting();

        /// <summary>
        /// 获取系统设置 允许多批次
        /// </summary>
        /// <returns></returns>
        bool ItemBatch();

        /// <summary>
        /// 是否执行批价在调价之后
        /// </summary>
        /// <returns></returns>
        bool CPAfterDP();

        /// <summary>
        /// 是否执行调价在批价之前
        /// </summary>
        /// <returns></returns>
        bool RPAfterCD();

        /// <summary>
        /// 系统主题
        /// </summary>
        /// <returns></returns>
        string SysTheme();

        /// <summary>
        /// 是否到货日期默认为有效期首日
        /// </summary>
        /// <returns></returns>
        bool SheetFirstValibaleBatch();

        /// <summary>
        /// 禁止更改条码
        /// </summary>
        /// <returns></returns>
        bool BanChangeBarcode();

        /// <summary>
        /// 开启年份季节
        /// </summary>
        /// <returns></returns>
        bool EnableYearSeason();

        /// <summary>
        /// 保存后提示审核
        /// </summary>
        /// <returns></returns>
        bool PromptApproveAfterSave();

        /// <summary>
        /// 审核成功以后，允许打印
        /// </summary>
        /// <returns></returns>
        bool PrintableAfterApprove();

        /// <summary>
        /// 售价大于成本价 禁止保存单据
        /// </summary>
        /// <returns></returns>
        bool CannotSaveOnLargeQtyPrice();

        /// <summary>
        /// 获取明细打印字体大小
        /// </summary>
        /// <returns></returns>
        double PrintDetailFontSize();

        /// <summary>
        /// 获取商品录入 是否精确匹配
        /// </summary>
        /// <returns></returns>
        bool IsItemExactMatch();

        /// <summary>
        /// 单据录入弹窗选择商品的页面大小
        /// </summary>
        /// <returns></returns>
        int PopPageSizeSet();

        /// <summary>
        /// 是否显示非库存商品
        /// </summary>
        /// <returns></returns>
        bool ShowNonInventoryItem();

        /// <summary>
        /// 单据查看权限控制
        /// </summary>
        /// <returns></returns>
        bool CheckSheetViewRight();

        /// <summary>
        /// 表格样式
        /// </summary>
        /// <returns></returns>
        string DXMode();

        /// <summary>
        /// 单据未打印样式
        /// </summary>
        /// <returns></returns>
        string SheetNotPrintStyle();

        /// <summary>
        /// 单据根据当前行标记
        /// </summary>
        /// <returns></returns>
        string SheetRowSelectedStyle();

        /// <summary>
        /// 单据打印提示文言
        /// </summary>
        /// <returns></returns>
        string SheetPrintTips();

        /// <summary>
        /// 单据打印预览页头
        /// </summary>
        /// <returns></returns>
        string SheetPrintHeader();

        /// <summary>
        /// 单据打印预览页尾
        /// </summary>
        /// <returns></returns>
        string SheetPrintFooter();

        /// <summary>
        /// 获取手机打印字体大小值
        /// </summary>
        /// <returns></returns>
        int MobilePrintPixel();

        /// <summary>
        /// VIP增减分方式
        /// </summary>
        /// <returns></returns>
        string PlusSetVipType();

        /// <summary>
        /// 是否使用标准条码打印样式
        /// </summary>
        /// <returns></returns>
        bool PrintDemoUse();

        /// <summary>
        /// Tells whether the given system variable should be shown.
        /// </summary>
        bool ShowSysVarId(string sysVarId);

        /// <summary>
        /// 解析ItemTypeVersion
        /// </summary>
        /// <returns></returns>
        string TradeVersions();

        /// <summary>
        /// Tells whether supplier or customer records are kept in step with VIP records.
        /// </summary>
        bool SupcustAsyncVip();

        /// <summary>
        /// Switch for quick batch generation.
        /// </summary>
        bool QuickProduceBatch();

        /// <summary>
        /// Switch for the table-style function that DXMode configures.
        /// </summary>
        bool IsDxFunctionOn();

        //获取导出库存开关
        bool DisabledExport();

        //获取忽略批次控制
        bool IgnoreItemBatch();

        //获取忽略批次日期显示
        bool NoBatchInputDate();

        /// <summary>
        /// Name of the date field used for opening-date control.
        /// </summary>
        string openDateField();

        /// <summary>
        /// When true, sheet details are sorted before the sheet is saved.
        /// </summary>
        bool EnabledSheetSortBeforeSave();

        /// <summary>
        /// Display switches for grouped rows, stock quantity on sales, salesman deduction totals
        /// and area control.
        /// </summary>
        bool isShowGroupRow();
        bool isShowStockQtyForSales();
        bool isSaleManDeductSumGrant();
        bool isAreaControl();

        /// <summary>
        /// 根据寄存单号检索销售单
        /// </summary>
        /// <returns></returns>
        bool isShowJiCunSearch();

        /// <summary>
        /// Feature switches, each read from system settings.
        /// </summary>
        bool isOpenKZ();
        bool isPCMoreBranch();
        bool IsProCodeOpen();

        /// <summary>
        /// Length used for precise item matching.
        /// </summary>
        int ItemPreciseLength();

        /// <summary>
        /// Tells whether the given shop id uses the V3 online shop mode.
        /// </summary>
        bool IsWxShopV3(string shopId);

        /// <summary>
        /// 允许查看其它门店库存
        /// </summary>
        /// <returns></returns>
        bool AllowCheckOtherStock();

        /// <summary>
        /// 已经让码部分是否可见
        /// </summary>
        /// <returns></returns>
        bool Look_JMZB_Stock();

        /// <summary>
        /// 礼品查询，门店是否有查看权限
        /// </summary>
        /// <returns></returns>
        bool GiftQueryNoLimit();

        /// <summary>
        /// Returns the database version string.
        /// </summary>
        string DataBaseVersion();
        //获取所有线上外，总部门店ID
        List<string> GetAllWXShopId();
        /// <summary>
        /// Writes the value of an existing variable. UpdateOrAdd also inserts the record when it is
        /// missing.
        /// </summary>
        void UpdateSystemValByVarId(string varId, string newVal);
        void UpdateOrAddSystemValByVarId(t_sys_system item);
        /// <summary>
        /// Writes a variable's value. isCache, which defaults to true, controls whether the cached
        /// copy is used.
        /// </summary>
        bool SetSystemValByVarId(string varId, string value,bool isCache = true);
        /// <summary>
        /// 根据门店设置系统参数
        /// </summary>
        /// <param name="varId"></param>
        /// <param name="value"></param>
        /// <param name="branch_no"></param>
        /// <param name="isCache"></param>
        /// <returns></returns>
        bool SetSystemValByVarIdAndBranch(string varId, string value, string branch_no, bool isCache = true);

        /// <summary>
        /// Reads a variable. Returns defaultVal when the variable is absent. By default the value
        /// is read through the cache.
        /// </summary>
        string GetSystemValByVarId(string varId, string defaultVal = null,bool isCache = true);
        /// <summary>
        /// Reads a variable for a specific branch in the online-shop context.
        /// </summary>
        string GetWxSystemValByVarId(string branchNo, string varId, string defaultVal = null);
        /// <summary>
        /// Returns the whole parameter record rather than just its value.
        /// </summary>
        t_sys_system GetSysteItemByVarId(string varId,bool isCache = true);
        /// <summary>
        /// Evicts cached settings whose keys start with the given prefixes. After a direct database
        /// write, call one of these or readers may still see the old value.
        /// </summary>
        void ClearCache(List<string> lstPrefix);
        void ClearCache(string prefix);
        void ClearAllCache();
    }
}
