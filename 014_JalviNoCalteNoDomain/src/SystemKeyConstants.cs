using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain
{
	/// <summary>
	/// 系统自定义常量
	/// </summary>
	public class SystemKeyConstants
	{
		/// <summary>
		/// 允许配货属性成为自定义编码
		/// </summary>
		public static readonly string GiftQueryNoLimit = "gift_query_nolimit";


		/// <summary>
		/// 变价策略
		/// </summary>
		public static readonly KeyValuePair<string, string> Vfunc19 = new KeyValuePair<string, string>("vafunc_19", "19");
		/// <summary>
		/// 促销策略
		/// </summary>
		public static readonly KeyValuePair<string, string> Vfunc2 = new KeyValuePair<string, string>("vafunc_2", "2");

		/// <summary>
		/// 厂商扣款
		/// </summary>
		public static readonly KeyValuePair<string, string> Vfunc20 = new KeyValuePair<string, string>("vafunc_20", "20");

		/// <summary>
		/// Each pair holds a setting key and its numeric code as text, as in the pairs above.
		/// </summary>
		public static readonly KeyValuePair<string, string> Vfunc26 = new KeyValuePair<string, string>("vafunc_26", "26");
		public static readonly KeyValuePair<string, string> Vfunc24 = new KeyValuePair<string, string>("vafunc_24", "24");

		/// <summary>
		/// The setting keys below are plain strings, compared exactly as written.
		/// </summary>
		public static readonly string BanChangeBarcode = "ban_chg_barcode";
		/// <summary>
		/// 单据首行可用批次
		/// </summary>
		public static readonly string SheetFirstValibaleBatch = "sheet_first_v_batch";


		/// <summary>
		/// A key without a summary, read by its string value.
		/// </summary>
		public static readonly string FeatureYearSeason = "feature_year_season";

		/// <summary>
		/// 日期类型的键值
		/// </summary>
		public static readonly string DateMaskHidden = "DateMaskHidden";
		/// <summary>
		/// 日期格式的键值
		/// </summary>
		public static readonly string DateMask = "DateMask";
		/// <summary>
		/// 价格格式的键值
		/// </summary>
		public static readonly string PriceMask = "PriceMask";

		/// <summary>
		/// POS收银结算显示语
		/// </summary>
		public static readonly string PosSaleMsg = "pos_sale_msg";

		/// <summary>
		/// 允许变更销售单
		/// </summary>
		public static readonly string ws_order_validity = "ws_order_validity";

		/// <summary>
		/// Keys with no summary of their own are passed on as they stand.
		/// </summary>
		public static readonly string wm_lowsale_tip = "wm_lowsale_tip";

		public static readonly string ws_by_order = "ws_by_order";
		public static readonly string ws_back_by_order = "ws_back_by_order";
		public static readonly string col_presell_qty = "col_presell_qty";
		public static readonly string pay_atonce = "pay_atonce";

		/// <summary>
		/// 赠送优惠券折扣提示
		/// </summary>
		public static readonly string ws_promit_lesscredit = "ws_promit_lesscredit";

		/// <summary>
		/// 单据操作最大允许折扣率
		/// </summary>
		public static readonly string so_rate_more = "so_rate_more";

		/// <summary>
		/// 是否开启POS打印后厨
		/// </summary>
		public static readonly string pos_print_worker = "pos_print_worker";

		/// <summary>
		/// 会员信息受地区控制
		/// </summary>
		public static readonly string vip_manage_by_area = "vip_manage_by_area";

		/// <summary>
		/// 允许会员转档
		/// </summary>
		public static readonly string vip_change_ref = "vip_change_ref";

		/// <summary>
		/// 允许配货的属性编码
		/// </summary>
		public const string item_pro_code1 = "item_pro_code1";

		/// <summary>
		/// Follows the item_pro_code1 pattern; the digit is the only difference.
		/// </summary>
		public const string item_pro_code2 = "item_pro_code2";
		public const string item_pro_code3 = "item_pro_code3";
		public const string item_pro_code4 = "item_pro_code4";
		public const string item_pro_code5 = "item_pro_code5";
		public const string item_pro_code6 = "item_pro_code6";
		public const string item_pro_code7 = "item_pro_code7";
		public const string item_pro_code8 = "item_pro_code8";
		public const string item_pro_code9 = "item_pro_code9";
		/// <summary>
		/// 允许订货方停售单品
		/// </summary>
		public const string join_h_item_dieout = "join_h_item_dieout";

		/// <summary>
		/// These are const, so their values are compiled into any assembly that reads them.
		/// </summary>
		public const string use_Pub_ZKProm = "use_Pub_ZKProm";
		public const string use_Pub_PromIF = "use_Pub_PromIF";


		/// <summary>
		/// POS允许同商品款号编码变价
		/// </summary>
		public const string pos_cx_ma_sepcitem = "pos_cx_ma_sepcitem";

		/// <summary>
		/// POS统一打印发票
		/// </summary>
		public const string pos_one_fgmg = "pos_one_fgmg";

		/// <summary>
		/// POS临时变价允许修改数量
		/// </summary>
		public const string pos_cx_num_modify = "pos_cx_num_modify";

		/// <summary>
		/// 应用程序数据库版本
		/// </summary>
		public static readonly string DataBase_Version = "DataBase_Version";

		/// <summary>
		/// 系统常量类型-设置@
		/// </summary>
		public const string plus_auto_vip_type = "plus_auto_vip_type";

		/// <summary>
		/// Holds the same key as plus_auto_vip_type, so changing one without the other splits the
		/// lookups.
		/// </summary>
		public static readonly string PlusSetVipType = "plus_auto_vip_type";

		/// <summary>
		/// 禁用导出操作
		/// </summary>
		public static readonly string DisabledExport = "disabled_export";
		/// <summary>
		/// 冲减扣率不限制日期范围
		/// </summary>
		public static readonly string VipReverseNolimitTimeRange = "vip_reverse_nolimit";
		/// <summary>
		/// 冲减返点显示0
		/// </summary>
		public static readonly string VipReverseShowSpecZero = "vip_spec_zero";


		/// <summary>
		/// 允许在当前专柜，显示添加全部或包含他柜的促销礼品
		/// </summary>
		public static readonly string OpenIncludeKzGift = "open_include_kz_gift";

		/// <summary>
		/// 生产日期控件联动开启（进销存）
		/// </summary>
		public static readonly string ProductDateNotCascade = "product_date_not_cascade";

		/// <summary>
		/// 按商品用条码排序生成单据（单据管理）
		/// </summary>
		public static readonly string sheet_sort_unsave = "sheet_sort_unsave";

		/// <summary>
		/// 单据新增商品是否显示分组行
		/// </summary>
		public static readonly string isShowGroupRow = "isShowGroupRow";

		/// <summary>
		/// 单据新增商品是否显示库存数量
		/// </summary>
		public static readonly string isShowStockQtyForSales = "isShowStockQtyForSales";

		/// <summary>
		/// 统计报表：导购员类的统计要把赠送和抵扣的金额计入统计（统计报表）
		/// </summary>
		public static readonly string isSaleManDeductSumGrant = "saleman_deduct_sum_grant";

		/// <summary>
		/// 是否显示商品记存搜索
		/// </summary>
		public static readonly string isShowJiCunSearch = "isShowJiCunSearch";

		/// <summary>
		/// 使用储值卡折扣按实际付款计算
		/// </summary>
		public static readonly string new_pay_kezhi = "new_pay_kezhi";

		/// <summary>
		/// 是否显示日期字段
		/// </summary>
		public static readonly string openDateField = "openDateField";

		/// <summary>
		/// 多实体模式PC客户端是否多门店
		/// </summary>
		public static readonly string isPCMoreBranch = "pc_morebranch";

		/// <summary>
		/// 区域控制
		/// </summary>
		public static readonly string isAreaControl = "isAreaControl";

		/// <summary>
		/// The key text is the lowercase form of the member name.
		/// </summary>
		public static readonly string BranchToZB = "branch_to_zb";

		/// <summary>
		/// 按金额计算批发价
		/// </summary>
		public static readonly string WholeSaleAutoCalcPrice = "sso_auto_calc_price";

		/// <summary>
		/// 忽略批次（进销存 单据库存查询批次销售）
		/// </summary>
		public static readonly string ignore_item_batch = "ignore_item_batch";
		/// <summary>
		/// 无批次录生产日期
		/// </summary>
		public static readonly string nobatch_input_date = "nobatch_input_date";
		/// <summary>
		/// 库存查询时显示其他专柜库存
		/// </summary>
		public static readonly string Look_Other_Stock = "Look_Other_Stock";
		/// <summary>
		/// 库存查询时显示加盟总部商品库存
		/// </summary>
		public static readonly string Look_JMZB_Stock = "Look_JMZB_Stock";
	}
}
