/*
 * Loads the delivery settings into the page's controls, writes them back, and can reset some of
 * them to defaults. Show reads each key through _settingConverter and turns codes such as "0",
 * "1", "0"-"3" or a six-part slash string into checked, enabled and text states. Save turns the
 * controls back into those codes with SetSystemValue, adds a GetOperLog call per setting, and then
 * calls SaveSystemValues. SetDefault sets a fixed subset of keys, calls SaveSystemValues and
 * re-runs Show. The CheckedChanged handlers run on postback and enable, disable or force dependent
 * controls, so what Save reads depends on them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class ProCode_DCM_DeliverySetting : BasePage
{
	/// <summary>
	/// A new page instance, and so a new converter, is created for each request, so values set by
	/// SetSystemValue apply only within that request. It can use SysList even though SysList is
	/// declared below, because static fields are initialized before any instance initializer runs.
	/// </summary>
	private SettingConverter _settingConverter = new SettingConverter(SysList);

	/// <summary>
	/// Upper-case forms of setting keys that Show and Save use in lower case; the list is passed to
	/// the SettingConverter constructor.
	/// </summary>
	private static List<string> SysList = new List<string>()
		{
			"TRANS_APPR_HQ",
			"SALETOTRY_APPR_HQ",
			"TRANS_APPR_AREA",
			"TRANS_SHEET_APP",
			"TRANS_OUT_BY_SHEET",
			"ALLOW_EDIT_IM",
			"TRANS_OUT_BY_SEND",
			"TRANS_IN_BY_SHEET",
			"TRANS_IN_BY_SEND",
			"DI_QUOTE_DO_PRICE",
			"DCM_IN_OUT",
			"DCM_FAST_IN",
			"STOCKAGE_BOUND_IN",
			"STOCKAGE_BOUND_OUT",
			"DY_SHEET_ONE",
			"CHANGE_DYSHEET_PRICE",
			"DY_SHEET_VALIDDAY",
			"NO_PRICE_WARMING",
			"MY_STOCK_DISPLAY",
			"OTHER_STOCK_DISPLAY",
			"DI_DIFFERENCE",
			"DO_CHECK",
			"DO_CHECK_ONLY",
			"ONLY_SHOW_AREABRANCH",
			"DYQTY",
			"NALLOW_STOPBUYING",
			"APPLY_BY_HEAD",
			"DY_ONLY_HEAD",
			"DO_ONLY_HEAD",
			"AP_SHEET_ONCE",
			"DYSHEET_BOUND_IN",
			"DCM_BRANCH_MODE",
			"DO_OUT_COSTPRICE",
			"ZERO_COST_PRICE",
			"DO_USE_PI_ONLYONE",
			"DO_USE_PI_UPDATE_STATUS",
			"DO_REMOVE_STOCKOUT",
			"DO_REMOVE_STOCKOUT_ZERO",
			"DO_PRICE_OUT_COUNT"
		};

	/// <summary>
	/// Fills the controls once, sets the visibility of the branch-once row, and registers a client
	/// script call.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{

		// Stored values are loaded only on the first request; on postback the controls keep their
		// view state, so the user's edits reach Save and the CheckedChanged handlers instead of
		// being overwritten.
		if (!IsPostBack)
		{
			Show();

			// Runs after Show, so the row visibility is applied on top of the values Show has just
			// loaded.
			InitControlVisibleByTradeVersions();
		}

		// Outside the IsPostBack test, so this script call is registered on every request,
		// postbacks included.
		BasePage.RegisterJs("SetDivHegith(0, '', 'divQuery',50);", this.Page);

	}

	/// <summary>
	/// 异店差异化开启时处理控件显隐
	/// </summary>
	private void InitControlVisibleByTradeVersions()
	{
		try
		{
			// The row is hidden first, so null, empty or any value other than exactly "B" leaves
			// it hidden; so does an exception from the lookup.
			this.trExchangeBranchOnce.Visible = false;

			string strLimitVesions = _settingConverter.GetSystemValue("TradeVersions");
			if (!string.IsNullOrEmpty(strLimitVesions) && "B".Equals(strLimitVesions))
			{
				this.trExchangeBranchOnce.Visible = true;
			}
		}
		catch (Exception ex)
		{
			// The error is shown with its message and not rethrown, so page loading continues.
			BasePage.Alert("初始差异化版本数据失败！\n" + ex.Message, this.Page);
		}
	}

	
	#region // 保存/还原默认/按钮事件等

	// 保存设置
	protected void btnSave_Click(object sender, EventArgs e)
	{
		Save();
	}

	// 还原默认
	protected void btnDefault_Click(object sender, EventArgs e)
	{
		SetDefault();
	}

	#endregion

	// 记录配置类型
	private void setAttribute(RadioButton control, string value, string key = "data-id")
	{
		// Puts the lower-case setting key on the radio button's rendered tag as an HTML attribute,
		// named data-id unless another key is passed.
		control.Attributes.Add(key, value);
	}

	// 数据展示
	public void Show()
	{
		// All lookups share one try block, so an exception on any line stops loading; controls
		// after that point keep their markup state, and only a generic alert is shown.
		try
		{
			string sysVal = "";

			// 异店申请审批通过后才允许出库（前台、后台）
			setAttribute(this.rdoExchangeBrachY, "trans_appr_hq");
			// Yes/No pairs all follow this pattern: the stored value is compared with a literal,
			// and both buttons are set explicitly so that exactly one of the pair is checked. This
			// lookup passes no second argument, unlike most of the lookups below.
			if (_settingConverter.GetSystemValue("trans_appr_hq").Equals("0"))
			{
				this.rdoExchangeBrachN.Checked = true;
				this.rdoExchangeBrachY.Checked = false;
			}
			else
			{
				this.rdoExchangeBrachN.Checked = false;
				this.rdoExchangeBrachY.Checked = true;
			}

			// 异区申请审批通过后才允许出库（前台、后台）
			setAttribute(this.rdoExchangeAreaY, "trans_appr_area");
			if (_settingConverter.GetSystemValue("trans_appr_area").Equals("0"))
			{
				this.rdoExchangeAreaN.Checked = true;
				this.rdoExchangeAreaY.Checked = false;
			}
			else
			{
				this.rdoExchangeAreaN.Checked = false;
				this.rdoExchangeAreaY.Checked = true;
			}

			//正品转试用品申请必须经过总部审核
			setAttribute(this.rdoSaleToTryByHQY, "saleToTry_appr_hq");
			if (_settingConverter.GetSystemValue("saleToTry_appr_hq", "0").Equals("0"))
			{
				this.rdoSaleToTryByHQN.Checked = true;
				this.rdoSaleToTryByHQY.Checked = false;
			}
			else
			{
				this.rdoSaleToTryByHQN.Checked = false;
				this.rdoSaleToTryByHQY.Checked = true;
			}
		
			// 异店调拨单直调出库单只可开一次（后台）
			setAttribute(this.rdoExchangeOneY, "trans_sheet_app");
			// Pairs that test for "0" treat every other value as on, while pairs that test for "1"
			// treat every other value as off. For example, a stored "2" turns this option on but
			// would turn trans_out_by_sheet below off.
			if (_settingConverter.GetSystemValue("trans_sheet_app", "0").Equals("0"))
			{
				this.rdoExchangeOneN.Checked = true;
				this.rdoExchangeOneY.Checked = false;
			}
			else
			{
				this.rdoExchangeOneN.Checked = false;
				this.rdoExchangeOneY.Checked = true;
			}

			// 直调出库必须按单出库（后台）
			if (_settingConverter.GetSystemValue("trans_out_by_sheet", "0").Equals("1"))
			{
				// Outbound-by-sheet also controls the rdoExchange2 quantity pair, which is enabled
				// only when this is on; rdoTranOutBySheet_CheckedChanged applies the same rule.
				this.rdoTranOutBySheetY.Checked = true;
				this.rdoTranOutBySheetN.Checked = false;

				this.rdoExchange2Y.Enabled = true;
				this.rdoExchange2N.Enabled = true;
			}
			else
			{
				this.rdoTranOutBySheetY.Checked = false;
				this.rdoTranOutBySheetN.Checked = true;

				this.rdoExchange2Y.Enabled = false;
				this.rdoExchange2N.Enabled = false;
			}

			//直调出库必须按原单数量出库
			if (_settingConverter.GetSystemValue("trans_out_by_send", "0").Equals("1"))
			{
				// The rdoExchange2 checked state is loaded even when the pair was just disabled,
				// and Save writes whatever it holds.
				this.rdoExchange2Y.Checked = true;
				this.rdoExchange2N.Checked = false;
			}
			else
			{
				this.rdoExchange2Y.Checked = false;
				this.rdoExchange2N.Checked = true;
			}
			
			// 直调收货必须按单收货（后台）
			if (_settingConverter.GetSystemValue("trans_in_by_sheet", "0").Equals("1"))
			{
				// Inbound-by-sheet enables both dependent pairs, quantity (rdoExchange1) and price
				// (rdoDIPriceEqualDOPrice); rdoTranInBySheet_CheckedChanged uses the same enable
				// rule.
				this.rdoTranInBySheetY.Checked = true;
				this.rdoTranInBySheetN.Checked = false;

				this.rdoExchange1Y.Enabled = true;
				this.rdoExchange1N.Enabled = true;
				this.rdoDIPriceEqualDOPriceY.Enabled = true;
				this.rdoDIPriceEqualDOPriceN.Enabled = true;
			}
			else
			{
				this.rdoTranInBySheetY.Checked = false;
				this.rdoTranInBySheetN.Checked = true;

				this.rdoExchange1Y.Enabled = false;
				this.rdoExchange1N.Enabled = false;
				this.rdoDIPriceEqualDOPriceY.Enabled = false;
				this.rdoDIPriceEqualDOPriceN.Enabled = false;

			}

			// 直调收货必须按直调出库数量收货（后台）
			if (_settingConverter.GetSystemValue("trans_in_by_send", "0").Equals("1"))
			{
				this.rdoExchange1Y.Checked = true;
				this.rdoExchange1N.Checked = false;
			}
			else
			{
				this.rdoExchange1Y.Checked = false;
				this.rdoExchange1N.Checked = true;
			}

			// 直调收货必须按直调出库价格收货
			if (_settingConverter.GetSystemValue("di_quote_do_price", "0").Equals("1"))
			{
				this.rdoDIPriceEqualDOPriceY.Checked = true;
				this.rdoDIPriceEqualDOPriceN.Checked = false;
			}
			else
			{
				this.rdoDIPriceEqualDOPriceY.Checked = false;
				this.rdoDIPriceEqualDOPriceN.Checked = true;
			}

			// 总部可直接为门店完成出入库调货
			setAttribute(this.rdoDcmInOutY, "dcm_in_out");
			if (_settingConverter.GetSystemValue("dcm_in_out", "0").Equals("0"))
			{
				this.rdoDcmInOutN.Checked = true;
				this.rdoDcmInOutY.Checked = false;
			}
			else
			{
				this.rdoDcmInOutN.Checked = false;
				this.rdoDcmInOutY.Checked = true;
			}

			// 总部直接快速调货
			this.rdoDcmFastInN.Checked = false;
			// Y is checked in advance and switched to N only for a stored "0". Values 1 to 3 keep
			// Y and set the two source checkboxes. Any other value keeps Y and leaves the
			// checkboxes untouched.
			this.rdoDcmFastInY.Checked = true;
			if (_settingConverter.GetSystemValue("dcm_fast_in", "0").Equals("0"))
			{
				this.rdoDcmFastInN.Checked = true;
				this.rdoDcmFastInY.Checked = false;
				this.chkFastInZB.Checked = false;
				this.chkFastInMD.Checked = false;
			}
			else if (_settingConverter.GetSystemValue("dcm_fast_in", "0").Equals("1"))
			{	//调入来自总部
				// Save uses the same code: 1 means from head office (chkFastInZB), 2 from stores
				// (chkFastInMD), 3 from both. For example, a stored "3" ticks both boxes, and Save
				// turns two ticked boxes back into "3".
				this.chkFastInZB.Checked = true;
				this.chkFastInMD.Checked = false;
			}
			else if (_settingConverter.GetSystemValue("dcm_fast_in", "0").Equals("2"))
			{	//调入来自门店
				this.chkFastInZB.Checked = false;
				this.chkFastInMD.Checked = true;
			}
			else if (_settingConverter.GetSystemValue("dcm_fast_in", "0").Equals("3"))
			{	//调入来自总部和门店
				this.chkFastInZB.Checked = true;
				this.chkFastInMD.Checked = true;
			}

			// 门店可以编辑总部为门店做的出入库单据
			setAttribute(this.rdoAllowEditIMY, "allow_edit_im");
			if (_settingConverter.GetSystemValue("allow_edit_im", "0").Equals("0"))
			{
				this.rdoAllowEditIMN.Checked = true;
				this.rdoAllowEditIMY.Checked = false;
			}
			else
			{
				this.rdoAllowEditIMN.Checked = false;
				this.rdoAllowEditIMY.Checked = true;
			}
			// 直调入库上限控制：0不控制 1启用下限value2启用上限Value
			sysVal = _settingConverter.GetSystemValue("stockage_bound_in", "0");

			// Three-way code: 0 means no bound, 1 the lower bound (Y1), 2 the upper bound (Y2),
			// and both 1 and 2 also check the main Y. Any other value checks N and disables Y1 and
			// Y2. The 1 and 2 branches do not set Enabled, so Y1 and Y2 keep their markup state
			// there.
			if (sysVal.Equals("1"))
			{
				this.rdoStockageBoundIN_Y.Checked = true;
				this.rdoStockageBoundIN_Y1.Checked = true;

			}
			else if (sysVal.Equals("2"))
			{
				this.rdoStockageBoundIN_Y.Checked = true;
				this.rdoStockageBoundIN_Y2.Checked = true;
			}
			else
			{
				this.rdoStockageBoundIN_N.Checked = true;
				this.rdoStockageBoundIN_Y1.Enabled = false;
				this.rdoStockageBoundIN_Y2.Enabled = false;
			}

			//直调出库下限控制：启用标记
			sysVal = _settingConverter.GetSystemValue("stockage_bound_out", "0");

			// The same three-way code as stockage_bound_in, applied to the outbound bound
			// controls.
			if (sysVal.Equals("1"))
			{
				this.rdoStockageBoundOut_Y.Checked = true;
				this.rdoStockageBoundOut_Y1.Checked = true;

			}
			else if (sysVal.Equals("2"))
			{
				this.rdoStockageBoundOut_Y.Checked = true;
				this.rdoStockageBoundOut_Y2.Checked = true;
			}
			else
			{
				this.rdoStockageBoundOut_N.Checked = true;
				this.rdoStockageBoundOut_Y1.Enabled = false;
				this.rdoStockageBoundOut_Y2.Enabled = false;
			}


			// 要货单只可以引用一次（手机端）
			setAttribute(this.rdoDySheetOneY, "dy_sheet_one");
			if (_settingConverter.GetSystemValue("dy_sheet_one", "0").Equals("1"))
			{
				this.rdoDySheetOneY.Checked = true;
				this.rdoDySheetOneN.Checked = false;
			}
			else
			{
				this.rdoDySheetOneY.Checked = false;
				this.rdoDySheetOneN.Checked = true;
			}

			//要货单明细价格可以修改（手机端）
			setAttribute(this.rdoChangeDySheetPriceY, "change_dysheet_price");
			if (_settingConverter.GetSystemValue("change_dysheet_price", "0").Equals("1"))
			{
				this.rdoChangeDySheetPriceY.Checked = true;
				this.rdoChangeDySheetPriceN.Checked = false;
			}
			else
			{
				this.rdoChangeDySheetPriceY.Checked = false;
				this.rdoChangeDySheetPriceN.Checked = true;
			}
			// 要货单有效天数
			string strDYSheetDate = _settingConverter.GetSystemValue("dy_sheet_validday", "");
			// An empty stored value shows 30 days; any other text is shown as it is, with no
			// numeric check.
			if (strDYSheetDate.Equals(""))
			{
				this.txtDYSheetDate.Text = "30";
			}
			else
			{
				this.txtDYSheetDate.Text = strDYSheetDate;
			}

			// 直调出库单价格为0时消息提示（后台）
			setAttribute(this.rdoNoPriceWarmingY, "no_price_warming");
			// Tested against "1", so any other stored value checks N.
			if (_settingConverter.GetSystemValue("no_price_warming", "1").Equals("1"))
			{
				this.rdoNoPriceWarmingY.Checked = true;
				this.rdoNoPriceWarmingN.Checked = false;
			}
			else
			{
				this.rdoNoPriceWarmingN.Checked = true;
				this.rdoNoPriceWarmingY.Checked = false;
			}

			setAttribute(this.rdoMyStockDisplayY, "my_stock_display");
			// 分店要货单、直调出库、门店要货单显示库存信息（前台）
			bool enableMyStockDisplay = !_settingConverter.GetSystemValue("my_stock_display", "0").Equals("0");
			this.rdoMyStockDisplayN.Checked = !enableMyStockDisplay;
			this.rdoMyStockDisplayY.Checked = enableMyStockDisplay;

			//下级门店要货单显示库存信息（前台）
			setAttribute(this.rdoOtherStockDisplayY, "other_stock_display");
			bool enableOtherStockDisplay =  !_settingConverter.GetSystemValue("other_stock_display", "0").Equals("0");
			this.rdoOtherStockDisplayN.Checked = !enableOtherStockDisplay;
			this.rdoOtherStockDisplayY.Checked = enableOtherStockDisplay;

			setAttribute(this.rdoDIDifferenceY, "di_difference");
			// 直调收货产生调拨差异单（前台）
			if (_settingConverter.GetSystemValue("di_difference", "0").Equals("1"))
			{
				this.rdoDIDifferenceY.Checked = true;
				this.rdoDIDifferenceN.Checked = false;
			}
			else
			{
				this.rdoDIDifferenceN.Checked = true;
				this.rdoDIDifferenceY.Checked = false;
			}
			
			setAttribute(this.rdoDoCheckY, "do_check");
			// 出库单产生验货单
			if (_settingConverter.GetSystemValue("do_check", "0").Equals("1"))
			{
				this.rdoDoCheckY.Checked = true;
				this.rdoDoCheckN.Checked = false;
				this.cbxDOOnly.Enabled = true;

				// do_check_only is read only when do_check is 1. When do_check is off, cbxDOOnly
				// is neither enabled nor cleared here, but Save still writes its checked state.
				if (_settingConverter.GetSystemValue("do_check_only", "0").Equals("1"))
				{

					this.cbxDOOnly.Checked = true;
				}
			}
			else
			{
				this.rdoDoCheckN.Checked = true;
				this.rdoDoCheckY.Checked = false;
			}

			
			//DCM01*/DO*/DY*/AP*/  差异化选项+内部调拨+门店要货+店间申请=DCM01*/DO*/DY*/AP*
			string strOnly_show_areabranch = _settingConverter.GetSystemValue("only_show_areabranch", "0");

			// The value has six slash-separated flags in the order Save builds them: enable,
			// cbxDY, cbxDO, cbxAP, cbxExcept, cbxZBExcept. The enable flag is judged by this
			// prefix test rather than by sArray[0]; a blank value or one starting with 0/0/0/0
			// shows N.
			if (strOnly_show_areabranch.StartsWith("0/0/0/0") || string.IsNullOrWhiteSpace(strOnly_show_areabranch))
			{
				// Both option rows are disabled in either branch; only
				// DeliveryOnlyAreaBranch_CheckedChanged enables them again.
				this.trDeliveryOnlyAreaBranchMore.Disabled = true;
				this.trDeliveryOnlyAreaBranchExcept.Disabled = true;
				this.rdoDeliveryOnlyAreaBranchN.Checked = true;
				this.rdoDeliveryOnlyAreaBranchY.Checked = false;

			}
			else
			{
				//默认先锁定，在页面上再放开
				this.trDeliveryOnlyAreaBranchMore.Disabled = true;
				this.trDeliveryOnlyAreaBranchExcept.Disabled = true;

				this.rdoDeliveryOnlyAreaBranchY.Checked = true;
				this.rdoDeliveryOnlyAreaBranchN.Checked = false;
				//拆分参数
				string[] sArray = strOnly_show_areabranch.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
				this.cbxDY.Enabled = true;
				this.cbxDO.Enabled = true;
				this.cbxAP.Enabled = true;
				this.cbxExcept.Enabled = true;
				this.cbxZBExcept.Enabled = true;

				if (sArray.Length >= 2)
				{
					//只允许为内部调拨
					this.cbxDY.Checked = !string.IsNullOrWhiteSpace(sArray[1]) && sArray[1].Equals("1");
				}

				if (sArray.Length >= 3)
				{
					//只允许为门店要货
					this.cbxDO.Checked = !string.IsNullOrWhiteSpace(sArray[2]) && sArray[2].Equals("1");
				}

				if (sArray.Length >= 4)
				{
					//只允许为店间申请
					this.cbxAP.Checked = !string.IsNullOrWhiteSpace(sArray[3]) && sArray[3].Equals("1");
				}

				if (sArray.Length >= 5)
				{
					//除上级机构调拨外，必须在同一区域
					this.cbxExcept.Checked = !string.IsNullOrWhiteSpace(sArray[4]) && sArray[4].Equals("1");
				}

				if (sArray.Length >= 6)
				{
					//直营只允许与直营往来，加盟只允许与加盟往来
					this.cbxZBExcept.Checked = !string.IsNullOrWhiteSpace(sArray[5]) && sArray[5].Equals("1");
				}
			}

			//分店要货单显示可订货数量（前台）
			setAttribute(this.rdoDYqtyY, "DYqty");
			if (_settingConverter.GetSystemValue("DYqty", "0").Equals("1"))
			{
				this.rdoDYqtyY.Checked = true;
				this.rdoDYqtyN.Checked = false;
			}
			else
			{
				this.rdoDYqtyN.Checked = true;
				this.rdoDYqtyY.Checked = false;
			}
			
			//总部停购的商品，门店不允许要货（前台）
			setAttribute(this.rdoNotAllowStopBuyingItemY, "nallow_stopbuying");
			if (_settingConverter.GetSystemValue("nallow_stopbuying", "0").Equals("1"))
			{

				this.rdoNotAllowStopBuyingItemY.Checked = true;
				this.rdoNotAllowStopBuyingItemN.Checked = false;
			}
			else
			{

				this.rdoNotAllowStopBuyingItemY.Checked = false;
				this.rdoNotAllowStopBuyingItemN.Checked = true;
			}
			
			//允许总部为门店做店间申请单
			setAttribute(this.rdoApplyByHeadY, "apply_by_head");
			if (_settingConverter.GetSystemValue("apply_by_head", "0").Equals("1"))
			{
				this.rdoApplyByHeadY.Checked = true;
				this.rdoApplyByHeadN.Checked = false;
			}
			else
			{
				this.rdoApplyByHeadY.Checked = false;
				this.rdoApplyByHeadN.Checked = true;
			}

			//要货单，发货分店只能选择总部仓库
			setAttribute(this.rdoDYOnlyHeadY, "dy_only_head");
			if (_settingConverter.GetSystemValue("dy_only_head", "0").Equals("1"))
			{
				this.rdoDYOnlyHeadY.Checked = true;
				this.rdoDYOnlyHeadN.Checked = false;
			}
			else
			{
				this.rdoDYOnlyHeadY.Checked = false;
				this.rdoDYOnlyHeadN.Checked = true;
			}

			//直调出库单，收货分店只能选择总部仓库
			setAttribute(this.rdoDOOnlyHeadY, "do_only_head");
			if (_settingConverter.GetSystemValue("do_only_head", "0").Equals("1"))
			{
				this.rdoDOOnlyHeadY.Checked = true;
				this.rdoDOOnlyHeadN.Checked = false;
			}
			else
			{
				this.rdoDOOnlyHeadY.Checked = false;
				this.rdoDOOnlyHeadN.Checked = true;
			}
			
			this.rdoExchangeBranchOnceY.Attributes.Add("data-id", "ap_sheet_once");
			// Set directly instead of through setAttribute; N is the negation of Y, so one button
			// of the pair is checked.
			this.rdoExchangeBranchOnceY.Checked = _settingConverter.GetSystemValue("ap_sheet_once", "0").Equals("1");
			this.rdoExchangeBranchOnceN.Checked = !rdoExchangeBranchOnceY.Checked;

			// 要货单上限控制：不控制，启用下限，启用上限
			sysVal = _settingConverter.GetSystemValue("dysheet_bound_in", "0");
			// The same 0/1/2 code as the stock bounds: 1 is the lower bound (Y1), 2 the upper
			// bound (Y2), and anything else checks N and disables both sub-options.
			if (sysVal.Equals("1"))
			{
				this.rddySheetBoundIn_Y.Checked = true;
				this.rddySheetBoundIn_Y1.Checked = true;

			}
			else if (sysVal.Equals("2"))
			{
				this.rddySheetBoundIn_Y.Checked = true;
				this.rddySheetBoundIn_Y2.Checked = true;
			}
			else
			{
				this.rddySheetBoundIn_N.Checked = true;
				this.rddySheetBoundIn_Y1.Enabled = false;
				this.rddySheetBoundIn_Y2.Enabled = false;
			}

			//DCM_BRANCH_MODE 门店向上级机构申请的要货单、直调出库单是否允许选择仓库
			string strDcmBranchMode = _settingConverter.GetSystemValue("dcm_branch_mode", "0");
			// Any value other than "0" or "1", not only "2", selects the warehouse option, which
			// Save writes back as "2".
			if (strDcmBranchMode == "0")
			{
				this.rdoDcmBranchModeN.Checked = true;
				this.rdoDcmBranchModeY.Checked = false;
				this.rdoDcmBranchModeWareHouse.Checked = false;
			}
			else if (strDcmBranchMode == "1")
			{
				this.rdoDcmBranchModeN.Checked = false;
				this.rdoDcmBranchModeY.Checked = true;
				this.rdoDcmBranchModeWareHouse.Checked = false;
			}
			else
			{
				this.rdoDcmBranchModeN.Checked = false;
				this.rdoDcmBranchModeY.Checked = false;
				this.rdoDcmBranchModeWareHouse.Checked = true;
			}

			setAttribute(this.rdoPriceOutCostPirceY, "do_out_costprice");
			// When the cost-price warning is off, the multiplier box shows 1 and is locked. When
			// it is on, do_price_out_count is shown, or 1 if that value is empty.
			if (_settingConverter.GetSystemValue("do_out_costprice", "0").Equals("0"))
			{
				this.rdoPriceOutCostPirceN.Checked = true;
				this.rdoPriceOutCostPirceY.Checked = false;
				this.txtPriceOutCount.Text = "1";
				this.txtPriceOutCount.Enabled = false;
			}
			else
			{
				string strPriceOutCount = _settingConverter.GetSystemValue("do_price_out_count", "");
				if (string.IsNullOrEmpty(strPriceOutCount))
				{
					this.txtPriceOutCount.Text = "1";
				}
				else
				{
					this.txtPriceOutCount.Text = strPriceOutCount;
				}
				
				this.txtPriceOutCount.Enabled = true;
				this.rdoPriceOutCostPirceN.Checked = false;
				this.rdoPriceOutCostPirceY.Checked = true;
			}

			setAttribute(this.rdoZeroCostPriceY, "zero_cost_price");
			if (_settingConverter.GetSystemValue("zero_cost_price", "0").Equals("0"))
			{
				this.rdoZeroCostPriceN.Checked = true;
				this.rdoZeroCostPriceY.Checked = false;
			}
			else
			{
				this.rdoZeroCostPriceN.Checked = false;
				this.rdoZeroCostPriceY.Checked = true;
			}
			
			// This pair and the next two get no setAttribute call, so their Y buttons carry no
			// data-id.
			if (_settingConverter.GetSystemValue("do_use_pi_onlyone", "0").Equals("1"))
			{
				this.rdoDOUsePIOnlyOne_Y.Checked = true;
				this.rdoDOUsePIOnlyOne_N.Checked = false;
			}
			else
			{
				this.rdoDOUsePIOnlyOne_Y.Checked = false;
				this.rdoDOUsePIOnlyOne_N.Checked = true;
			}

			if (_settingConverter.GetSystemValue("do_use_pi_update_status", "0").Equals("1"))
			{
				this.rdoDOUsePIUpdateStatus_Y.Checked = true;
				this.rdoDOUsePIUpdateStatus_N.Checked = false;
			}
			else
			{
				this.rdoDOUsePIUpdateStatus_Y.Checked = false;
				this.rdoDOUsePIUpdateStatus_N.Checked = true;
			}

			//直调出库单、调拨入库单、采购入库单库存不足时自动更改数量为最大库存量
			if (_settingConverter.GetSystemValue("do_remove_stockout", "0").Equals("1"))
			{
				// When the option is on, the zero-stock checkbox is unlocked and loaded from
				// do_remove_stockout_zero. When it is off, the checkbox is cleared and locked, and
				// Save then writes 0 for both keys.
				this.rdoDOUseStockQty_Y.Checked = true;
				this.rdoDOUseStockQty_N.Checked = false;
				this.trDOUseStockQty.Disabled = false;
				this.chkZeroNoChange.Enabled = true;

				if (_settingConverter.GetSystemValue("do_remove_stockout_zero", "0").Equals("1"))
				{
					this.chkZeroNoChange.Checked = true;
				}
				else
				{
					this.chkZeroNoChange.Checked = false;
				}
			}
			else
			{
				this.rdoDOUseStockQty_Y.Checked = false;
				this.rdoDOUseStockQty_N.Checked = true;
				this.trDOUseStockQty.Disabled = true;
				this.chkZeroNoChange.Checked = false;
				this.chkZeroNoChange.Enabled = false;
			}
		}
		catch
		{
			// Reports through its own ScriptManager startup script under key SHOWd rather than
			// BasePage.Alert, and the exception is dropped.
			ScriptManager.RegisterStartupScript(Page, GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
		}
	}

	// 保存
	public void Save()
	{
		// Each setting gets a SetSystemValue call and then a GetOperLog call with the same
		// operation name, change type U, table name, a description, a display value and the key.
		// SaveSystemValues is called only near the end, so an exception anywhere before it skips
		// that call and jumps to the generic failure alert.
		try
		{
			string strOper = "配送设置";
			string description = "";
			string strSysType = "U";
			string sysVal = "";
			string Tablename = "t_sys_system";


			#region SaveSetting

			// 异店申请审批通过后才允许出库（前台、后台）
			if (this.rdoExchangeBrachN.Checked)
			{
				// This if/else-if form sets a value only when one of the buttons is checked; if
				// neither is checked, no value is set for the key.
				_settingConverter.SetSystemValue("trans_appr_hq", "0");
			}
			else if (this.rdoExchangeBrachY.Checked)
			{
				_settingConverter.SetSystemValue("trans_appr_hq", "1");
			}

			// The log text is derived from the N button only, so it reads 启用 whenever N is
			// unchecked.
			description = "分店间直调必须经过总部审批：" + (this.rdoExchangeBrachN.Checked ? "不启用" : "启用");
			sysVal = this.rdoExchangeBrachN.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "trans_appr_hq");

			//正品转试用品申请必须经过总部审核
			if (this.rdoSaleToTryByHQN.Checked)
			{
				_settingConverter.SetSystemValue("saleToTry_appr_hq", "0");
			}
			else if (this.rdoSaleToTryByHQY.Checked)
			{
				_settingConverter.SetSystemValue("saleToTry_appr_hq", "1");
			}


			description = "正品转试用品申请必须经过总部审核：" + (this.rdoSaleToTryByHQN.Checked ? "不启用" : "启用");
			sysVal = this.rdoSaleToTryByHQN.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "saleToTry_appr_hq");


			if (this.rdoExchangeAreaN.Checked)
			{
				_settingConverter.SetSystemValue("trans_appr_area", "0");
			}
			else if (this.rdoExchangeAreaY.Checked)
			{
				_settingConverter.SetSystemValue("trans_appr_area", "1");
			}

			description = "分店间直调必须经过区域经理审批：" + (this.rdoExchangeAreaN.Checked ? "不启用" : "启用");
			sysVal = this.rdoExchangeAreaN.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "trans_appr_area");

			// 异店直调出库单只可开一次（后台）
			if (this.rdoExchangeOneN.Checked)
			{
				_settingConverter.SetSystemValue("trans_sheet_app", "0");
			}
			else if (this.rdoExchangeOneY.Checked)
			{
				_settingConverter.SetSystemValue("trans_sheet_app", "1");
			}

			description = "直调出库单只可引用一次：" + (this.rdoExchangeOneN.Checked ? "不启用" : "启用"); ;
			sysVal = this.rdoExchangeOneN.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "trans_sheet_app");


			// 直调出库必须按出库单出库
			if (this.rdoTranOutBySheetY.Checked)
			{
				// This pair and several below use if/else on Y instead, so an unchecked Y writes
				// "0".
				_settingConverter.SetSystemValue("trans_out_by_sheet", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("trans_out_by_sheet", "0");

			}

			description = "直调出库必须按单出库：" + (this.rdoTranOutBySheetY.Checked ? "启用" : "不启用"); ;
			sysVal = this.rdoTranOutBySheetY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "trans_out_by_sheet");

			// 直调出库必须按原单数量出库（后台）

			if (this.rdoExchange2Y.Checked)
			{
				_settingConverter.SetSystemValue("trans_out_by_send", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("trans_out_by_send", "0");
			}

			description = "直调出库必须按原单数量出库：" + (this.rdoExchange2Y.Checked ? "启用" : "不启用"); ;
			sysVal = this.rdoExchange2Y.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "trans_out_by_send");

			// 直调收货必须按单收货（后台）
			if (this.rdoTranInBySheetY.Checked)
			{
				_settingConverter.SetSystemValue("trans_in_by_sheet", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("trans_in_by_sheet", "0");
			}

			description = "直调收货必须按单收货：" + (this.rdoTranInBySheetY.Checked ? "启用" : "不启用");
			sysVal = this.rdoTranInBySheetY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "trans_in_by_sheet");

			// 直调收货必须按直调出库数量收货（后台）
			if (this.rdoExchange1N.Checked)
			{
				_settingConverter.SetSystemValue("trans_in_by_send", "0");
			}
			else if (this.rdoExchange1Y.Checked)
			{
				_settingConverter.SetSystemValue("trans_in_by_send", "1");
			}

			description = "直调收货必须按直调出库数量收货：" + (this.rdoExchange1N.Checked ? "不启用" : "启用");
			sysVal = this.rdoExchange1N.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "trans_in_by_send");

			// 直调收货必须按直调出库价格收货

			if (this.rdoDIPriceEqualDOPriceN.Checked)
			{
				_settingConverter.SetSystemValue("di_quote_do_price", "0");
			}
			else if (this.rdoDIPriceEqualDOPriceY.Checked)
			{
				_settingConverter.SetSystemValue("di_quote_do_price", "1");
			}

			description = "直调收货必须按直调出库价格收货：" + (this.rdoDIPriceEqualDOPriceN.Checked ? "不启用" : "启用");
			sysVal = this.rdoDIPriceEqualDOPriceN.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "di_quote_do_price");

			// 总部可直接为门店完成出入库调货
			if (this.rdoDcmInOutN.Checked)
			{
				_settingConverter.SetSystemValue("dcm_in_out", "0");
			}
			else if (this.rdoDcmInOutY.Checked)
			{
				_settingConverter.SetSystemValue("dcm_in_out", "1");
			}

			description = "总部可直接为门店完成出入库调货：" + (this.rdoDcmInOutN.Checked ? "不启用" : "启用");
			sysVal = this.rdoDcmInOutN.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "dcm_in_out");

			//总部直接快速调货
			if (this.rdoDcmFastInN.Checked)
			{
				_settingConverter.SetSystemValue("dcm_fast_in", "0");
			}
			else if (this.rdoDcmFastInY.Checked)
			{
				// Maps the two source checkboxes back to the 0-3 code that Show reads: both give
				// 3, ZB alone 1, MD alone 2, neither 0. So choosing Y with no source ticked saves
				// 0, and the next Show displays N.
				if (this.chkFastInZB.Checked && this.chkFastInMD.Checked)
					_settingConverter.SetSystemValue("dcm_fast_in", "3");
				else if (this.chkFastInZB.Checked)
					_settingConverter.SetSystemValue("dcm_fast_in", "1");
				else if (this.chkFastInMD.Checked)
					_settingConverter.SetSystemValue("dcm_fast_in", "2");
				else _settingConverter.SetSystemValue("dcm_fast_in", "0");
			}


			description = "总部直接快速调货：" + (this.rdoDcmFastInN.Checked ? "不启用" : "启用");
			sysVal = this.rdoDcmFastInN.Checked ? "不启用" : "启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "dcm_fast_in");
			

			// 直调入库上限控制：不控制，启用下限，启用上限
			if (this.rdoStockageBoundIN_Y.Checked)
			{
				// Y with Y1 gives 1; Y with anything else, whether Y2 or neither, gives 2; N gives
				// 0.
				if (this.rdoStockageBoundIN_Y1.Checked)
					_settingConverter.SetSystemValue("stockage_bound_in", "1");
				else
					_settingConverter.SetSystemValue("stockage_bound_in", "2");
			}
			else
				_settingConverter.SetSystemValue("stockage_bound_in", "0");

			description = "直调入库上限控制：" + (this.rdoStockageBoundIN_Y.Checked ? "启用" : "不启用");
			sysVal = this.rdoStockageBoundIN_Y.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "stockage_bound_in");

			// 直调出库下限控制
			if (this.rdoStockageBoundOut_Y.Checked)
			{
				if (this.rdoStockageBoundOut_Y1.Checked)
					_settingConverter.SetSystemValue("stockage_bound_out", "1");
				else
					_settingConverter.SetSystemValue("stockage_bound_out", "2");
			}
			else
				_settingConverter.SetSystemValue("stockage_bound_out", "0");

			description = "直调出库下限控制：" + (this.rdoStockageBoundOut_Y.Checked ? "启用" : "不启用");
			sysVal = this.rdoStockageBoundOut_Y.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "stockage_bound_out");


			// 门店可以编辑总部为门店做的出入库单据

			if (this.rdoAllowEditIMN.Checked)
			{
				_settingConverter.SetSystemValue("allow_edit_im", "0");
			}
			else if (this.rdoAllowEditIMY.Checked)
			{
				_settingConverter.SetSystemValue("allow_edit_im", "1");
			}

			description = "门店可以编辑总部为门店做的出入库单据：" + (this.rdoAllowEditIMY.Checked ? "启用" : "不启用");
			sysVal = this.rdoAllowEditIMY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "allow_edit_im");

			// 门店要货单只可以引用一次（手机端）
			if (this.rdoDySheetOneY.Checked)
			{
				_settingConverter.SetSystemValue("dy_sheet_one", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("dy_sheet_one", "0");
			}

			description = "门店要货单只可以引用一次：" + (this.rdoDySheetOneY.Checked ? "启用" : "不启用"); ;
			sysVal = this.rdoDySheetOneY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "dy_sheet_one");

			//要货申请单明细价格不能修改（手机端）
			if (this.rdoChangeDySheetPriceY.Checked)
			{
				_settingConverter.SetSystemValue("change_dysheet_price", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("change_dysheet_price", "0");
			}

			description = "要货申请单明细价格不能修改：" + (this.rdoChangeDySheetPriceY.Checked ? "启用" : "不启用"); ;
			sysVal = this.rdoChangeDySheetPriceY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "change_dysheet_price");

			//要货单有效天数
			string dySheetValidDay = this.txtDYSheetDate.Text.Trim();
			// Blank text keeps 30 only for the log description, and no value is set in that case.
			// Non-blank text goes through SIString.TryInt with 30 as its second argument, and the
			// integer result's text is set.
			if (string.IsNullOrWhiteSpace(dySheetValidDay))
			{
				dySheetValidDay = "30";
			}
			else
			{
				int days = EVMETOR.Common.SIString.TryInt(dySheetValidDay, 30);
				dySheetValidDay = days.ToString();

				_settingConverter.SetSystemValue("dy_sheet_validday", dySheetValidDay);
			}

			description = string.Format("要货单有效天数(天)：{0}", dySheetValidDay);
			sysVal = this.rdoChangeDySheetPriceY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "dy_sheet_validday");

			// 直调出库单当价格为0时消息提示（后台）
			if (this.rdoNoPriceWarmingY.Checked)
			{
				_settingConverter.SetSystemValue("no_price_warming", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("no_price_warming", "0");
			}

			description = "直调出库单价格为0时消息提示：" + (this.rdoNoPriceWarmingY.Checked ? "启用" : "不启用"); ;
			sysVal = this.rdoNoPriceWarmingY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "no_price_warming");

			// 分店要货单、直调出库、门店要货单显示库存信息（前台）
			if (this.rdoMyStockDisplayY.Checked)
			{
				_settingConverter.SetSystemValue("my_stock_display", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("my_stock_display", "0");
			}

			description = "分店要货单、直调出库单显示库存信息：" + (this.rdoMyStockDisplayY.Checked ? "启用" : "不启用"); ;
			sysVal = this.rdoMyStockDisplayY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "my_stock_display");

			// 下级门店要货单、直调出库明细显示库存的数量
			if (this.rdoOtherStockDisplayY.Checked)
			{
				_settingConverter.SetSystemValue("other_stock_display", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("other_stock_display", "0");
			}

			description = "分店要货单、直调出库单显示库存信息：" + (this.rdoOtherStockDisplayY.Checked ? "启用" : "不启用");
			sysVal = this.rdoOtherStockDisplayY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "other_stock_display");

			// 直调收货产生调拨差异单（前台）
			if (this.rdoDIDifferenceY.Checked)
			{
				_settingConverter.SetSystemValue("di_difference", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("di_difference", "0");
			}
							
			// 出库单产生验货单 (前台)
			if (this.rdoDoCheckY.Checked)
			{
				_settingConverter.SetSystemValue("do_check", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("do_check", "0");
			}
			// Written from the checkbox regardless of do_check; rdoDoCheckY_CheckedChanged clears
			// the box when do_check is turned off.
			_settingConverter.SetSystemValue("do_check_only", this.cbxDOOnly.Checked ? "1" : "0");

			// The di_difference log entry is written here, after the do_check keys; do_check and
			// do_check_only get no log entry of their own.
			description = "直调收货产生调拨差异单：" + (this.rdoDIDifferenceY.Checked ? "启用" : "不启用");
			sysVal = this.rdoDIDifferenceY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "di_difference");
			
			//DCM01*/DO*/DY*/AP*/  差异化选项+内部调拨+门店要货+店间申请=DCM01*/DO*/DY*/AP*
			string strNewOnly_show_areabranch = string.Format("{0}/{1}/{2}/{3}/{4}/{5}",
				this.rdoDeliveryOnlyAreaBranchY.Checked ? "1" : "0",
				this.cbxDY.Checked ? "1" : "0",
				this.cbxDO.Checked ? "1" : "0",
				this.cbxAP.Checked ? "1" : "0",
				this.cbxExcept.Checked ? "1" : "0",
				this.cbxZBExcept.Checked ? "1" : "0");
			// The flag order must match the index reads in Show. For example, Y with cbxDY and
			// cbxAP ticked gives 1/1/0/1/0/0, while N with every box cleared gives 0/0/0/0/0/0,
			// which Show's prefix test reads as off.
			_settingConverter.SetSystemValue("only_show_areabranch", strNewOnly_show_areabranch);

			// The composed flag string is appended to both the description and the display value.
			description = "调拨时只显示当前区域门店：" + (this.rdoDeliveryOnlyAreaBranchY.Checked ? "启用" + strNewOnly_show_areabranch : "不启用" + strNewOnly_show_areabranch);
			sysVal = this.rdoDeliveryOnlyAreaBranchY.Checked ? "启用" + strNewOnly_show_areabranch : "不启用" + strNewOnly_show_areabranch;
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "only_show_areabranch");


			// 分店要货单显示可订货数量（前台）
			if (this.rdoDYqtyY.Checked)
			{
				_settingConverter.SetSystemValue("DYqty", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("DYqty", "0");
			}

			description = "分店要货单显示可订货数量：" + (this.rdoDYqtyY.Checked ? "启用" : "不启用");
			sysVal = this.rdoDYqtyY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "DYqty");
		
			
			//总部停购的商品，门店不允许要货（前台）
			if (this.rdoNotAllowStopBuyingItemY.Checked)
			{
				_settingConverter.SetSystemValue("nallow_stopbuying", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("nallow_stopbuying", "0");
			}

			description = "总部停购的商品，门店不允许要货：" + (this.rdoNotAllowStopBuyingItemY.Checked ? "启用" : "不启用");
			sysVal = this.rdoNotAllowStopBuyingItemY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "nallow_stopbuying");

			//允许总部为门店做店间申请单
			if (this.rdoApplyByHeadY.Checked)
			{
				_settingConverter.SetSystemValue("apply_by_head", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("apply_by_head", "0");
			}

			description = "允许总部为门店做店间申请单：" + (this.rdoApplyByHeadY.Checked ? "启用" : "不启用");
			sysVal = this.rdoApplyByHeadY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "apply_by_head");

			//要货单发货分店只能选择总部仓库
			if (this.rdoDYOnlyHeadY.Checked)
			{
				_settingConverter.SetSystemValue("dy_only_head", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("dy_only_head", "0");
			}

			description = "要货单发货分店只能选择总部仓库：" + (this.rdoDYOnlyHeadY.Checked ? "启用" : "不启用");
			sysVal = this.rdoDYOnlyHeadY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "dy_only_head");


			//直调出库单收货分店只能选择总部仓库
			if (this.rdoDOOnlyHeadY.Checked)
			{
				_settingConverter.SetSystemValue("do_only_head", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("do_only_head", "0");
			}
			
			description = "直调出库单收货分店只能选择总部仓库：" + (this.rdoDOOnlyHeadY.Checked ? "启用" : "不启用");
			sysVal = this.rdoDOOnlyHeadY.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "do_only_head");

			// 店间申请单引用一次
			_settingConverter.SetSystemValue("ap_sheet_once", this.rdoExchangeBranchOnceY.Checked ? "1" : "0");
			
			// The wording comes from the page: the row cell's text plus the trimmed label of
			// whichever button is chosen.
			description = string.Format("{0}{1}", tdExchangeBranchOnce.InnerText, this.rdoExchangeBranchOnceY.Checked ? this.rdoExchangeBranchOnceY.Text.Trim() : this.rdoExchangeBranchOnceN.Text.Trim());
			sysVal = this.rdoExchangeBranchOnceY.Checked ? this.rdoExchangeBranchOnceY.Text.Trim() : this.rdoExchangeBranchOnceN.Text.Trim();
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "ap_sheet_once");

			// 要货单上限控制：不控制，启用下限，启用上限
			if (this.rddySheetBoundIn_Y.Checked)
			{
				if (this.rddySheetBoundIn_Y1.Checked)
					_settingConverter.SetSystemValue("dysheet_bound_in", "1");
				else
					_settingConverter.SetSystemValue("dysheet_bound_in", "2");
			}
			else
				_settingConverter.SetSystemValue("dysheet_bound_in", "0");

			description = "要货单上限控制：" + (this.rddySheetBoundIn_Y.Checked ? "启用" : "不启用");
			sysVal = this.rddySheetBoundIn_Y.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "dysheet_bound_in");




			//DCM_BRANCH_MODE 门店向上级机构申请的要货单、直调出库单是否允许选择仓库
			if (this.rdoDcmBranchModeN.Checked)
			{
				// If none of the three buttons is checked, no value is set; the log then says
				// 必须指定仓库, because that is the last fallback of the conditional.
				_settingConverter.SetSystemValue("dcm_branch_mode", "0");
			}
			else if (this.rdoDcmBranchModeY.Checked)
			{
				_settingConverter.SetSystemValue("dcm_branch_mode", "1");
			}
			else if (this.rdoDcmBranchModeWareHouse.Checked)
			{
				_settingConverter.SetSystemValue("dcm_branch_mode", "2");
			}

			description = "门店向上级机构申请的要货单是否允许选择仓库：" + (this.rdoDcmBranchModeN.Checked ? "不允许"
				: this.rdoDcmBranchModeY.Checked ? "允许" : "必须指定仓库");
			sysVal = this.rdoDcmBranchModeN.Checked ? "不允许" : this.rdoDcmBranchModeY.Checked ? "允许" : "必须指定仓库";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "dcm_branch_mode");

			//直调出库单单价低于成本价倍数提示
			string strPriceOutCount = this.txtPriceOutCount.Text;
			if (this.rdoPriceOutCostPirceY.Checked)
			{
				_settingConverter.SetSystemValue("do_out_costprice", "1");
				_settingConverter.SetSystemValue("do_price_out_count", string.IsNullOrEmpty(strPriceOutCount) ? "1" : strPriceOutCount);
			}
			else
			{
				_settingConverter.SetSystemValue("do_out_costprice", "0");
			}

			// The multiplier, or 1 when the box is empty, fills the {0} slot of the concatenated
			// format string.
			description = string.Format("直调出库单单价低于成本价{0}倍时提示：" + (this.rdoPriceOutCostPirceY.Checked ? "启用" : "禁用"), string.IsNullOrEmpty(strPriceOutCount) ? "1" : strPriceOutCount);
			sysVal = this.rdoPriceOutCostPirceY.Checked ? "启用" : "禁用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "do_out_costprice");

			if (this.rdoZeroCostPriceY.Checked)
			{
				_settingConverter.SetSystemValue("zero_cost_price", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("zero_cost_price", "0");
			}

			description = "配送成本价为0时，不再取进价作为成本价：" + (this.rdoZeroCostPriceY.Checked ? "启用" : "禁用");
			sysVal = this.rdoZeroCostPriceY.Checked ? "启用" : "禁用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "zero_cost_price");

			if (this.rdoDOUsePIOnlyOne_Y.Checked)
			{
				_settingConverter.SetSystemValue("do_use_pi_onlyone", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("do_use_pi_onlyone", "0");
			}

			description = "直掉出库单引用采购收货单只可以引用一次：" + (this.rdoDOUsePIOnlyOne_Y.Checked ? "启用" : "不启用");
			sysVal = this.rdoDOUsePIOnlyOne_Y.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "do_use_pi_onlyone");

			if (this.rdoDOUsePIUpdateStatus_Y.Checked)
			{
				_settingConverter.SetSystemValue("do_use_pi_update_status", "1");
			}
			else
			{
				_settingConverter.SetSystemValue("do_use_pi_update_status", "0");
			}

			description = "直掉出库单引用采购收货单同步更新状态：" + (this.rdoDOUsePIUpdateStatus_Y.Checked ? "启用" : "不启用");
			sysVal = this.rdoDOUsePIUpdateStatus_Y.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "do_use_pi_update_status");

			//直调出库单、调拨入库单、采购入库单库存不足时自动更改数量为最大库存量
			if (this.rdoDOUseStockQty_Y.Checked)
			{
				// Turning the option off also sets 0 for the zero-stock exemption, which matches
				// Show, since Show reads the exemption only when the option is on.
				_settingConverter.SetSystemValue("do_remove_stockout", "1");
				if (this.chkZeroNoChange.Checked)
				{
					_settingConverter.SetSystemValue("do_remove_stockout_zero", "1");
				}
				else
				{
					_settingConverter.SetSystemValue("do_remove_stockout_zero", "0");
				}
			}
			else
			{
				_settingConverter.SetSystemValue("do_remove_stockout", "0");
				_settingConverter.SetSystemValue("do_remove_stockout_zero", "0");
			}

			description = "直调出库单库存不足时自动更改数量为最大库存量：" + (this.rdoDOUseStockQty_Y.Checked ? "启用" : "不启用");
			sysVal = this.rdoDOUseStockQty_Y.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "do_remove_stockout");

			// Logged separately under do_remove_stockout_zero, based on the checkbox state.
			description = "库存为0或为负时，不自动变更数量：" + (this.chkZeroNoChange.Checked ? "启用" : "不启用");
			sysVal = this.chkZeroNoChange.Checked ? "启用" : "不启用";
			_settingConverter.GetOperLog(strOper, description, strSysType, sysVal, Tablename, "do_remove_stockout_zero");
			#endregion

			// On failure the converter's message is shown and the method returns before the
			// success alert.
			JalviNo.CalteNo.Common.ResultResponse<bool> result = _settingConverter.SaveSystemValues();
			if (!result.IsSuccess)
			{
				BasePage.Alert(result.Message, this.Page);
				return;
			}

			string strInfo = "保存成功!";
			BasePage.Alert(strInfo, this.Page);
		}
		catch
		{
			// The exception's details are dropped and only a generic message is shown.
			BasePage.Alert("保存失败！", this.Page);
		}
	}

	/// <summary>
	/// 还原默认
	/// </summary>
	public void SetDefault()
	{
		// Sets defaults for 14 fixed keys; keys not set here, such as do_check, dy_sheet_validday
		// or dysheet_bound_in, keep their stored values. Unlike Save, it makes no GetOperLog
		// calls.
		try
		{
			#region 
			//异店申请审批通过后才允许出库
			_settingConverter.SetSystemValue("trans_appr_hq", "1");
			//异区申请审批通过后才允许出库
			_settingConverter.SetSystemValue("trans_appr_area", "1");
			//异店出库单只可开一次
			_settingConverter.SetSystemValue("trans_sheet_app", "0");
			//异店入库必须按出库单数量入库
			_settingConverter.SetSystemValue("trans_in_by_send", "1");
			//启用标记：0-禁用，1-允许总部为门店做出入库
			_settingConverter.SetSystemValue("dcm_in_out", "0");
			//启用标记：0-禁用，1-允许总部为门店做快速出入库
			_settingConverter.SetSystemValue("dcm_fast_in", "0");
			//分店申请单单价
			_settingConverter.SetSystemValue("branch_scheme_price", "1");
			//直调出库单价格为0时消息提示：0不启用，1启用
			_settingConverter.SetSystemValue("no_price_warming", "1");
			//调拨差异单：0不启用，1启用
			_settingConverter.SetSystemValue("di_difference", "0");
			//内部调拨申请单、分店要货单、总部和门店直调时只显示当前门店所在区域的分店
			_settingConverter.SetSystemValue("only_show_areabranch", "0/0/0/0/0/0");
			//直调出库单库存不足时自动更改数量为最大库存量
			_settingConverter.SetSystemValue("do_remove_stockout", "0");
			//库存为0或为负时，不自动变更数量
			_settingConverter.SetSystemValue("do_remove_stockout_zero", "0");
			//直调出库单单价低于成本价时提示
			_settingConverter.SetSystemValue("do_out_costprice", "0");
			//直调收货必须按直调出库价格收货
			_settingConverter.SetSystemValue("di_quote_do_price", "0");

			// SaveSystemValues stores the defaults set just above and Show re-reads them, so the
			// controls reflect them.
			_settingConverter.SaveSystemValues();
			// Show catches its own exceptions, so a failure while redisplaying raises Show's alert
			// and does not reach this method's catch.
			Show();
			
			// Registers the SheetSettingLog client call under key sheetLog before the success
			// alert.
			BasePage.RegisterJs2("sheetLog", "SheetSettingLog()", this.Page);
			BasePage.Alert("还原默认成功！", this.Page);
			#endregion
		}
		catch(Exception ex)
		{
			// Includes the exception message, unlike Save's generic failure alert.
			BasePage.Alert("还原默认失败！\n" + ex.Message, this.Page);
		}
	}

	#region // 选择联动

	/// <summary>
	/// When single-use is set to Y while inbound-by-sheet is Y, the inbound-quantity pair is forced
	/// to Y; when that condition fails, nothing is changed.
	/// </summary>
	protected void rdoExchangeOneY_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoExchangeOneY.Checked && rdoTranInBySheetY.Checked)
		{
			this.rdoExchange1Y.Checked = true;
			this.rdoExchange1N.Checked = false;
		}
	}

	/// <summary>
	/// Mirrors the Y handler: it forces inbound quantity to N only when both the single-use and
	/// inbound-by-sheet choices are N.
	/// </summary>
	protected void rdoExchangeOneN_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoExchangeOneN.Checked && this.rdoTranInBySheetN.Checked)
		{
			this.rdoExchange1N.Checked = true;
			this.rdoExchange1Y.Checked = false;
		}
	}

	/// <summary>
	/// Applies the same enable rule as Show but also overwrites the choices. Switching to Y enables
	/// both dependent pairs and selects Y for each; switching to N disables them and selects N, so
	/// earlier choices are lost.
	/// </summary>
	protected void rdoTranInBySheet_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoTranInBySheetY.Checked)
		{

			this.rdoExchange1Y.Enabled = true;
			this.rdoExchange1N.Enabled = true;
			this.rdoExchange1Y.Checked = true;
			this.rdoExchange1N.Checked = false;
			this.rdoDIPriceEqualDOPriceY.Enabled = true;
			this.rdoDIPriceEqualDOPriceN.Enabled = true;
			this.rdoDIPriceEqualDOPriceY.Checked = true;
			this.rdoDIPriceEqualDOPriceN.Checked = false;
		}
		else
		{
			this.rdoExchange1Y.Enabled = false;
			this.rdoExchange1N.Enabled = false;
			this.rdoExchange1Y.Checked = false;
			this.rdoExchange1N.Checked = true;
			this.rdoDIPriceEqualDOPriceY.Enabled = false;
			this.rdoDIPriceEqualDOPriceN.Enabled = false;
			this.rdoDIPriceEqualDOPriceY.Checked = false;
			this.rdoDIPriceEqualDOPriceN.Checked = true;

		}

	}

	#endregion // 选择联动

	/// <summary>
	/// Only changes Enabled on Y1 and Y2; their checked state stays, and Save ignores it when N is
	/// chosen.
	/// </summary>
	protected void rdoStockageBoundIn_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoStockageBoundIN_Y.Checked)
		{

			this.rdoStockageBoundIN_Y1.Enabled = true;
			this.rdoStockageBoundIN_Y2.Enabled = true;
		}
		else
		{
			this.rdoStockageBoundIN_Y1.Enabled = false;
			this.rdoStockageBoundIN_Y2.Enabled = false;

		}

	}

	/// <summary>
	/// The outbound counterpart of rdoStockageBoundIn_CheckedChanged, with the same enable-only
	/// behaviour.
	/// </summary>
	protected void rdoStockageBoundOut_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoStockageBoundOut_Y.Checked)
		{
			this.rdoStockageBoundOut_Y1.Enabled = true;
			this.rdoStockageBoundOut_Y2.Enabled = true;
		}
		else
		{
			this.rdoStockageBoundOut_Y1.Enabled = false;
			this.rdoStockageBoundOut_Y2.Enabled = false;

		}

	}
	/// <summary>
	/// Turning fast transfer off also clears both source boxes, so a later Y starts with none
	/// ticked, which Save stores as 0 unless one is ticked.
	/// </summary>
	protected void rdoDcmFastIn_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoDcmFastInY.Checked)
		{
			this.chkFastInZB.Enabled = true;
			this.chkFastInMD.Enabled = true;
		}
		else
		{
			this.chkFastInZB.Enabled = false;
			this.chkFastInMD.Enabled = false;
			this.chkFastInZB.Checked = false;
			this.chkFastInMD.Checked = false;
		}
	}

	/// <summary>
	/// Only changes Enabled on the two sub-options; Save ignores Y1 and Y2 when N is chosen.
	/// </summary>
	protected void rddySheetBoundIn_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rddySheetBoundIn_Y.Checked)
		{
			this.rddySheetBoundIn_Y1.Enabled = true;
			this.rddySheetBoundIn_Y2.Enabled = true;
		}
		else
		{
			this.rddySheetBoundIn_Y1.Enabled = false;
			this.rddySheetBoundIn_Y2.Enabled = false;
		}
	}

	/// <summary>
	/// 启动与否触发
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void DeliveryOnlyAreaBranch_CheckedChanged(Object sender, EventArgs e)
	{
		// The only place where the two option rows are enabled again. Turning the restriction off
		// clears all five checkboxes, so Save then writes 0/0/0/0/0/0.
		if (this.rdoDeliveryOnlyAreaBranchY.Checked)
		{
			this.trDeliveryOnlyAreaBranchMore.Disabled = false;
			this.trDeliveryOnlyAreaBranchExcept.Disabled = false;
			this.cbxDY.Enabled = true;
			this.cbxDO.Enabled = true;
			this.cbxAP.Enabled = true;
			this.cbxExcept.Enabled = true;
			this.cbxZBExcept.Enabled = true;
		}
		else
		{
			this.trDeliveryOnlyAreaBranchMore.Disabled = true;
			this.trDeliveryOnlyAreaBranchExcept.Disabled = true;
			this.cbxDY.Enabled = false;
			this.cbxDO.Enabled = false;
			this.cbxAP.Enabled = false;
			this.cbxDY.Checked = false;
			this.cbxDO.Checked = false;
			this.cbxAP.Checked = false;
			this.cbxExcept.Enabled = false;
			this.cbxExcept.Checked = false;
			this.cbxZBExcept.Enabled = false;
			this.cbxZBExcept.Checked = false;

		}

	}

	/// <summary>
	/// Turning the option off clears the exemption checkbox, which matches Save writing 0 for
	/// do_remove_stockout_zero when the option is off.
	/// </summary>
	protected void DOUseStockQty_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoDOUseStockQty_Y.Checked)
		{
			this.trDOUseStockQty.Disabled = false;
			this.chkZeroNoChange.Enabled = true;
		}
		else
		{
			this.trDOUseStockQty.Disabled = true;
			this.chkZeroNoChange.Checked = false;
			this.chkZeroNoChange.Enabled = false;
		}

	}


	/// <summary>
	/// Clearing cbxDOOnly when do_check goes off matters, because Save writes do_check_only from
	/// this box regardless of do_check.
	/// </summary>
	protected void rdoDoCheckY_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoDoCheckY.Checked)
		{
			this.cbxDOOnly.Enabled = true;
		}
		else
		{
			this.cbxDOOnly.Enabled = false;
			this.cbxDOOnly.Checked = false;
		}

	}

	/// <summary>
	/// Same pattern as rdoTranInBySheet_CheckedChanged, for the outbound quantity pair: Y enables
	/// the pair and selects Y, N disables it and selects N.
	/// </summary>
	protected void rdoTranOutBySheet_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoTranOutBySheetY.Checked)
		{
			this.rdoExchange2Y.Enabled = true;
			this.rdoExchange2N.Enabled = true;
			this.rdoExchange2Y.Checked = true;
			this.rdoExchange2N.Checked = false;
		}
		else
		{
			this.rdoExchange2Y.Enabled = false;
			this.rdoExchange2N.Enabled = false;
			this.rdoExchange2Y.Checked = false;
			this.rdoExchange2N.Checked = true;
		}

	}

	#region // 有参数的选择联动

	/// <summary>
	/// Both branches reset the multiplier to 1, so switching the warning either way drops any value
	/// typed before. Off also locks the box, and Save then leaves do_price_out_count unchanged.
	/// </summary>
	protected void rdoPriceOutCostPirce_CheckedChanged(Object sender, EventArgs e)
	{
		if (this.rdoPriceOutCostPirceY.Checked)
		{
			this.txtPriceOutCount.Enabled = true;
			this.txtPriceOutCount.Text = "1";
		}
		else
		{
			this.txtPriceOutCount.Enabled = false;
			this.txtPriceOutCount.Text = "1";
		}
	}

	#endregion
}
