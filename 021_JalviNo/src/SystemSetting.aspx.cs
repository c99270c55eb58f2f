/*
 * An ASP.NET Web Forms page that loads system-wide settings into radio buttons, text boxes and
 * drop-down lists, and writes them back. On the first request, Page_Load attaches client-side
 * checks, fills the format drop-downs through ShowFormat, and then calls Show, which reads each
 * key through the shared _settingConverter. The save button validates the two day spans and the
 * year-season rule, calls Save to stage every value with SetSystemValue and describe each change
 * to GetOperLog, and then makes one SaveSystemValues call whose ResultResponse decides the alert.
 * The restore-default button stages a fixed subset of keys, saves them the same way, reruns Show,
 * and copies the resulting format choices into BasePage.GVar.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL.Helper;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using System.Collections.Generic;
using JalviNo.CalteNo.Domain;
using EVMETOR.Common;
using JalviNo.CalteNo.Common.Util;
using SIString = EVMETOR.Common.SIString;

public partial class ProCode_Adm_SystemSetting : BasePage
{
    #region ------ Fields ------

    // 用于权限显示和控制
    EVMETOR.ISHOP4.BLL.SYSMenuBll _sysMenuBll = new EVMETOR.ISHOP4.BLL.SYSMenuBll();

    /// <summary>
    /// Used only by Save, to check existing brand codes before the brand_one_level_6bit flag is
    /// allowed to change.
    /// </summary>
    BDItemBrandBll _brandBLL = new BDItemBrandBll();
    
    //系统设置service
    ISysSettingService _sysSettingService = new SysSettingService(); 
    #endregion
    /// <summary>
    /// The key list handed to SettingConverter when it is constructed. Show and Save often refer to
    /// the same keys in a different letter case, for example connect_sissweb for CONNECT_SISSWEB or
    /// Query_Day for QUERY_DAY, so a key's spelling here and its spelling at the call sites need
    /// not match character for character.
    /// </summary>
    private static List<string> SysList = new List<string> {
        "BRAND_ONE_LEVEL_6BIT",
        "CONNECT_SISSWEB",
        "ISITEMEXACTMATCH",
        "ISFORCELOGIN",
        "JM_SALE_MAN_MANAGE",
        "NOBATCH_INPUT_DATE",
        "JM_BRANCH_ZYD_HC",
        "NLIMIT_LUGGEGE_BYJM",
        "ADM_NO_MSGREMIND",
        "ADM_NO_SHEETREMIND",
        "PRICE_DATA_GRANT",
        "ITEM_BATCH",
        "SHEET_FIRST_V_BATCH",
        "OPENSIZECLOR",
        "FEATURE_YEAR_SEASON",
        "PROMPT_MONTHSETTLE",
        "QUERY_DAY",
        "REPORT_QUERY_DAY",
        "GX_DP_CP",
        "CC_CD_RP",
        "POP_PAGESIZE_SET",
        "ITEMSELECT_ITEMNO",
        "ITEMSELECT_ITEMSUBNO",
        "ITEMSELECT_ITEMNAME",
        "ITEMSELECT_ITEMSIZE",
        "ALIPAY_VERSION",
        "ZFB_PARTNER",
        "ZFB_MD5KEY",
        "ALIPAY_APPID",
        "ALIPAY_USEAUTHORIZA",
        "ALIPAY_KEY",
        "ALIPAY_PUBLIC_KEY",
        "ALIPAY_DIS_MODE",
        "WZF_APPID",
        "WZF_MCH_ID",
        "WZF_SUB_MCH_ID",
        "WZF_PATERNERKEY",
        "WZF_WXPAY_SERVERIP",
        "MONTHSETTLE_DAY",
        "WEEKSETTLE_DAY",
        "DATEMASK",
        "MONEYMASK",
        "NUMBERMASK",
        "PRICEMASK",
        "RATEMASK",
        "ISMOBILEBILL",
        "ISMOBLEISSPEC",
        "SERVICE_FEE_FUNC",
        "asyncReport_open",
        "async_create_branchprice",
        "isPosForceLogin",
        "dx_account_mode",
        "business_type",
        "re_upload_flag",
    };

    /// <summary>
    /// Created with the page instance, so values staged by SetSystemValue exist only for the
    /// current request. They last until SaveSystemValues is called on this same instance in
    /// btnSave_Click or SetDefault.
    /// </summary>
    SettingConverter _settingConverter = new SettingConverter(SysList);

    /// <summary>
    /// 页面初始化
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Controls are filled only on the first request. On a postback, Page_Load runs before the
        // button handlers, so calling Show here would overwrite what the user just entered before
        // Save could read it.
        if (!IsPostBack)
        {
            // The order matters. ShowFormat must add the list items before Show sets SelectedValue
            // on the format drop-downs, because SelectedValue can only pick an item that already
            // exists in the list.
            SaveCheck();
            ShowFormat();
            Show();
        }

        // This sits outside the IsPostBack check, so the sizing script is registered again after
        // every postback as well as on the first load.
        RegisterJs("SetDivHegith(0, '', 'divQuery',50);$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", this.Page);
    }

    /// <summary>
    /// 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // TryInt falls back to -1 when the text is not a whole number. Empty, non-numeric and
            // negative input are therefore all rejected, while "0" passes. For example, "abc"
            // gives -1 and shows the alert, and "15" gives 15 and continues.
            if (SIString.TryInt(txtSheetDate.Text.Trim(), -1) < 0)
            {
                Alert("单据查询默认日期跨度(天)不正确", this.Page);
                return;
            }

            if (SIString.TryInt(txtReportDate.Text.Trim(), -1) < 0)
            {
                Alert("报表查询默认日期跨度(天)不正确", this.Page);
                return;
            }

            //如果是8或9编码规则，未获得权限，请勿修改年份季节设置
            if ((rdoFeatureYearSeasonY.Checked) && PubClass.ExistsItemProCode8Or9())
            {
                // NONE is the fallback when the converter has no year-season value. With an 8 or 9
                // item-code rule present and nothing stored, turning the feature on is refused
                // here, before anything is staged.
                var featureYearSeason = _settingConverter.GetSystemValue(SystemKeyConstants.FeatureYearSeason, "NONE");
                if("NONE".Equals(featureYearSeason))
                {
                    Alert("当前版本不支持启用年份季节功能，请联系当地服务商。", this.Page);
                    return;
                }
            }

            // Save only stages values and makes the GetOperLog calls. Some of its calls take
            // effect straight away, such as HandleBussinessType, the PubClass setters,
            // initServiceFeeItem and the BasePage.GVar assignments, and they run before
            // SaveSystemValues whatever its outcome.
            Save();

            // This is the single point where all staged values are handed over. A failed result
            // shows its message and skips the success alert.
            ResultResponse<bool> rr = _settingConverter.SaveSystemValues();
            if(!rr.IsSuccess)
            {
                Alert(rr.Message, this.Page);
                return;
            }

            string message = "保存成功!";
            Alert(message, this.Page);
        }
        catch (Exception ex)
        {
            // Catches exceptions from the checks, from Save and from SaveSystemValues alike, and
            // shows the exception message after the failure text.
            Alert("保存失败！" + "\n" + ex.Message, this.Page);
        }
    }
    /// <summary>
    /// 还原默认
    /// </summary>
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        // SetDefault does its own staging, saving, reloading and alerting, so nothing else is
        // needed in this handler.
        SetDefault();

    }

    //校验
    public void SaveCheck()
    {
        // The onblur handlers call a client-side checkObject function with the argument 2. These
        // are extra checks in the browser; btnSave_Click still validates both values on the
        // server.
        txtSheetDate.Attributes.Add("onblur", "checkObject(this,2)"); //校验
        txtReportDate.Attributes.Add("onblur", "checkObject(this,2)"); //校验

    }

    /// <summary>
    /// 显示系统设置
    /// </summary>
    private void Show()
    {
        #region Show
        // Any exception here stops all controls after the failing one from being filled, and only
        // a generic alert is shown.
        try
        {
            //显示业态类型
            string bustype = _settingConverter.GetSystemValue("business_type").Trim();
            // The stored value is trimmed before it is matched against the drop-down's item
            // values.
            ddlbussnise_type.SelectedValue = bustype;

            //显示是否启用会员平台在线机制
            if (_settingConverter.GetSystemValue("connect_sissweb").Equals("0"))
            {
                // No fallback is passed for this key. Any stored value other than "0" selects Yes,
                // so only an explicit "0" shows No. The adm_no_msgRemind and adm_no_sheetRemind
                // blocks below follow the same rule.
                rdoEvmetorOnlineN.Checked = true;
                rdoEvmetorOnlineY.Checked = false;
            }
            else
            {
                rdoEvmetorOnlineY.Checked = true;
                rdoEvmetorOnlineN.Checked = false;
            }


            //超级管理员不显示未通知的门店信息
            if (_settingConverter.GetSystemValue("adm_no_msgRemind").Equals("0"))
            {
                rdoAdmNoMsgN.Checked = true;
                rdoAdmNoMsgY.Checked = false;
            }
            else
            {
                rdoAdmNoMsgN.Checked = false;
                rdoAdmNoMsgY.Checked = true;
            }

            //超级管理员不显示未审核单据提醒
            if (_settingConverter.GetSystemValue("adm_no_sheetRemind").Equals("0"))
            {
                rdoAdmNoSheetN.Checked = true;
                rdoAdmNoSheetY.Checked = false;
            }
            else
            {
                rdoAdmNoSheetN.Checked = false;
                rdoAdmNoSheetY.Checked = true;
            }

            //价格权限/数据权限
            if (_settingConverter.GetSystemValue("price_data_grant", "0").Equals("0"))
            {
                // For price_data_grant, item_batch, nobatch_input_date and brand_one_level_6bit,
                // the fallback is "0". A missing value therefore shows No, and any value other
                // than "0" shows Yes.
                rdoGrantN.Checked = true;
                rdoGrantY.Checked = false;
            }
            else
            {
                rdoGrantN.Checked = false;
                rdoGrantY.Checked = true;
            }

            //商品批次管理
            if (_settingConverter.GetSystemValue("item_batch", "0").Equals("0"))
            {
                rdoBatchN.Checked = true;
                rdoBatchY.Checked = false;
            }
            else
            {
                rdoBatchY.Checked = true;
                rdoBatchN.Checked = false;
            }


            if (_settingConverter.GetSystemValue("nobatch_input_date", "0").Equals("0"))
            {
                rdoNoBatchInputDateN.Checked = true;
                rdoNoBatchInputDateY.Checked = false;
            } else
            {
                rdoNoBatchInputDateY.Checked = true;
                rdoNoBatchInputDateN.Checked = false;
            }
            // This setting is read through _sysSettingService instead of the converter, although
            // Save writes it through the converter under
            // SystemKeyConstants.SheetFirstValibaleBatch. The No button is always set to the
            // opposite of Yes.
            rdoSheetFirstValibaleBatchY.Checked = _sysSettingService.SheetFirstValibaleBatch();
            rdoSheetFirstValibaleBatchN.Checked = !rdoSheetFirstValibaleBatchY.Checked;

            //启用品牌二级编码
            if (_settingConverter.GetSystemValue("brand_one_level_6bit", "0").Equals("0"))
            {
                rdoBrandNoN.Checked = true;
                rdoBrandNoY.Checked = false;
            }
            else
            {
                rdoBrandNoY.Checked = true;
                rdoBrandNoN.Checked = false;
            }

            //月结提示
            if (_settingConverter.GetSystemValue("Prompt_MonthSettle").Equals("0"))
            {
                rdoMonthSettleN.Checked = true;
                rdoMonthSettleY.Checked = false;
            }
            else
            {
                rdoMonthSettleY.Checked = true;
                rdoMonthSettleN.Checked = false;
            }

            // The emptiness check below keeps the text box from being left blank, whatever the
            // converter returns for an empty stored value. The report span just after it works the
            // same way.
            txtSheetDate.Text = _settingConverter.GetSystemValue("Query_Day", "30");
            if (txtSheetDate.Text == "")
            {
                txtSheetDate.Text = "30";
            }

            txtReportDate.Text = _settingConverter.GetSystemValue("Report_Query_day", "30");
            if (txtReportDate.Text == "")
            {
                txtReportDate.Text = "30";
            }

            //供应商结算先对账后结算模式
            if (_settingConverter.GetSystemValue("gx_dp_cp").Equals("1"))
            {
                // This block and cc_cd_rp test for "1" rather than "0". Any other stored value,
                // including an empty one, shows No.
                rdoDPN.Checked = false;
                rdoDPY.Checked = true;
            }
            else
            {
                rdoDPN.Checked = true;
                rdoDPY.Checked = false;
            }

            //客户结算先对账后结算模式
            if (_settingConverter.GetSystemValue("cc_cd_rp").Equals("1"))
            {
                rdoCDN.Checked = false;
                rdoCDY.Checked = true;
            }
            else
            {
                rdoCDN.Checked = true;
                rdoCDY.Checked = false;
            }

            //单据选择商品精确匹配
            if (_settingConverter.GetSystemValue("isItemExactMatch", "0").Equals("1"))
            {
                rdoItemExactMatchY.Checked = true;
                rdoItemExactMatchN.Checked = false;
            }
            else
            {
                rdoItemExactMatchY.Checked = false;
                rdoItemExactMatchN.Checked = true;
            }

            //用户登录后台允许踢出其他相同用户
            if (_settingConverter.GetSystemValue("isForceLogin", "0").Equals("1"))
            {
                rdoForceLoginY.Checked = true;
                rdoForceLoginN.Checked = false;
            }
            else
            {
                rdoForceLoginY.Checked = false;
                rdoForceLoginN.Checked = true;
            }

            //用户登录前台允许踢出其他相同用户
            if (_settingConverter.GetSystemValue("isPosForceLogin", "0").Equals("1"))
            {
                rdoForcePosLoginY.Checked = true;
                rdoForcePosLoginN.Checked = false;
            }
            else
            {
                rdoForcePosLoginY.Checked = false;
                rdoForcePosLoginN.Checked = true;
            }

            //是否启用花色尺码
            if (_settingConverter.GetSystemValue("openSizeClor", "0").Equals("1"))
            {
                rdoOpenSizeColorY.Checked = true;
                rdoOpenSizeColorN.Checked = false;
            }
            else
            {
                rdoOpenSizeColorY.Checked = false;
                rdoOpenSizeColorN.Checked = true;
            }

            //加盟总部营业员独立管理
            if (_settingConverter.GetSystemValue("jm_sale_man_manage", "0").Equals("0"))
            {
                rdoSaleManManageN.Checked = true;
                rdoSaleManManageY.Checked = false;
            }
            else
            {
                rdoSaleManManageY.Checked = true;
                rdoSaleManManageN.Checked = false;
            }

            //加盟总部及下属自营店数据互查
            if (_settingConverter.GetSystemValue("jm_branch_zyd_hc", "0").Equals("0"))
            {
                rdoJMZBHCN.Checked = true;
                rdoJMZBHCY.Checked = false;
            }
            else
            {
                rdoJMZBHCY.Checked = true;
                rdoJMZBHCN.Checked = false;
            }

            //enum-是否显示年份季节
            rdoFeatureYearSeasonY.Checked = _settingConverter.GetSystemValue(SystemKeyConstants.FeatureYearSeason, "0").Equals("1");
            // The No button is derived from Yes, so exactly one of the pair is checked. It is Yes
            // only when the stored value is "1"; "0", a missing value or NONE all show No.
            rdoFeatureYearSeasonN.Checked = !rdoFeatureYearSeasonY.Checked;

            //显示商品选单窗口商品行数
            txtPageSize.Text = _settingConverter.GetSystemValue("pop_pagesize_set", "200");

            // 显示商品选单窗口-商品编码
            string itemNoSetting = _settingConverter.GetSystemValue("itemselect_itemNo", "1");
            // The stored value is either 0 (column hidden), 1 (shown at the default width) or any
            // other number, which is used as the width. For example, "0" unchecks the box and
            // fills in 110, "1" shows 110, and "150" shows 150. A non-numeric value reads as 1.
            int itemNoSettingInt = SIString.TryInt(itemNoSetting, 1);
            string itemNoSettingDefault = "110";
            if (itemNoSettingInt == 0)
            {
                cbxShowItemNo.Checked = false;
                txtWidthItemNo.Text = itemNoSettingDefault;
            }
            else
            {
                cbxShowItemNo.Checked = true;
                txtWidthItemNo.Text = itemNoSettingInt == 1 ? itemNoSettingDefault : itemNoSetting;
            }

            // 显示商品选单窗口-备用码
            string itemSubNoSetting = _settingConverter.GetSystemValue("itemselect_itemSubNo", "1");
            // Uses the same 0, 1 or width encoding as the item-number column, with a default width
            // of 100. For example, "0" unchecks the box and shows 100, "1" shows 100, and "90"
            // shows 90. The name and size columns below repeat this with defaults of 200 and 60.
            int itemSubNoSettingInt = SIString.TryInt(itemSubNoSetting, 1);
            string itemSubNoSettingDefault = "100";
            if (itemSubNoSettingInt == 0)
            {
                cbxShowItemSubNo.Checked = false;
                txtWidthItemSubNo.Text = itemSubNoSettingDefault;
            }
            else
            {
                cbxShowItemSubNo.Checked = true;
                txtWidthItemSubNo.Text = itemSubNoSettingInt == 1 ? itemSubNoSettingDefault : itemSubNoSetting;
            }

            // 显示商品选单窗口-品名
            string itemNameSetting = _settingConverter.GetSystemValue("itemselect_itemName", "1");
            int itemNameSettingInt = SIString.TryInt(itemNameSetting, 1);
            string itemNameSettingDefault = "200";
            if (itemNameSettingInt == 0)
            {
                cbxShowItemName.Checked = false;
                txtWidthItemName.Text = itemNameSettingDefault;
            }
            else
            {
                cbxShowItemName.Checked = true;
                txtWidthItemName.Text = itemNameSettingInt == 1 ? itemNameSettingDefault : itemNameSetting;
            }

            // 显示商品选单窗口-尺码
            string itemSizeSetting = _settingConverter.GetSystemValue("itemselect_itemSize", "1");
            int itemSizeSettingInt = SIString.TryInt(itemSizeSetting, 1);
            string itemSizeSettingDefault = "60";
            if (itemSizeSettingInt == 0)
            {
                cbxShowItemSize.Checked = false;
                txtWidthItemSize.Text = itemSizeSettingDefault;
            }
            else
            {
                cbxShowItemSize.Checked = true;
                txtWidthItemSize.Text = itemSizeSettingInt == 1 ? itemSizeSettingDefault : itemSizeSetting;
            }

            //支付宝合作者身份ID
            txtPartnerID.Text = _settingConverter.GetSystemValue("zfb_partner", "");

            //支付宝密钥
            txtMD5KEY.Text = _settingConverter.GetSystemValue("zfb_md5key", "");

            // The value is read twice. Exactly "1.0" selects rdoZfb1, and any other value, such as
            // "2.0" or an unexpected string, selects rdoZfb2.
            rdoZfb1.Checked = _settingConverter.GetSystemValue("alipay_version", "1.0") == "1.0" ? true : false;
            rdoZfb2.Checked = _settingConverter.GetSystemValue("alipay_version", "1.0") == "1.0" ? false : true;

            //是否使用支付宝授权
            UseAliPayAuthorization.Checked = _settingConverter.GetSystemValue("alipay_UseAuthoriza", "0") == "1" ? true : false;
            // When Alipay authorization is on, both key boxes are disabled but still filled with
            // their stored values a few lines below.
            txtPrivateKey.Enabled = !UseAliPayAuthorization.Checked;
            txtPublicKey.Enabled = !UseAliPayAuthorization.Checked;

            // 优惠模式（1选择商品参与/2选择商品不参与/3未勾选自由搭配不参与，勾选则参与）
            string isUseDisable = _settingConverter.GetSystemValue("alipay_dis_mode", "3").Trim();
            // Only "3" and "2" are matched directly. Any other value, including "1", empty text or
            // something unexpected, selects "1". For example, a stored " 2 " is trimmed to "2" and
            // selects 2.
            if (isUseDisable == "3")
            {
                ddlDisMode.SelectedValue = "3";
            }
            else if (isUseDisable == "2")
            {
                ddlDisMode.SelectedValue = "2";
            }
            else
            {
                ddlDisMode.SelectedValue = "1";
            }

            #region 扫码支付
            // The version-2 Alipay fields and all WeChat fields are loaded whichever Alipay
            // version is selected. Save writes the version-2 Alipay fields only when version 2 is
            // chosen.
            txtAppID.Text = _settingConverter.GetSystemValue("alipay_appid", "");
            txtPrivateKey.Text = _settingConverter.GetSystemValue("alipay_key", "");
            txtPublicKey.Text = _settingConverter.GetSystemValue("alipay_public_key", "");

            txtWGZH.Text = _settingConverter.GetSystemValue("wzf_appid", "");
            txtWSHH.Text = _settingConverter.GetSystemValue("wzf_mch_id", "");
            txtWZSHH.Text = _settingConverter.GetSystemValue("wzf_sub_mch_id", "");
            txtWAPI.Text = _settingConverter.GetSystemValue("wzf_paternerkey", "");
            txtWAddr.Text = _settingConverter.GetSystemValue("wzf_wxpay_serverip", "");
            #endregion 扫码支付

            //系统月结时间设置
            txtDay.Text = _settingConverter.GetSystemValue("MonthSettle_Day", "31").Trim();
            // A blank stored day falls back to 31 here. SetDefault, however, writes 30.
            if (txtDay.Text == "")
            {
                txtDay.Text = "31";
            }

            //周结周期
            string weekType = _settingConverter.GetSystemValue("WeekSettle_Day").Trim();
            // Only "1" keeps option 1. Any other value, including an empty one, selects "2".
            if (weekType != "1")
            {
                ddlWeekType.SelectedValue = "2";
            }
            else
            {
                ddlWeekType.SelectedValue = "1";
            }

            //系统月结时间设置--未获得权限隐藏
            if (!_sysMenuBll.Exists("D503"))
            {
                // The row is hidden when _sysMenuBll.Exists returns false for D503. Show still
                // sets the drop-down and Save still writes its value.
                trWeekType.Visible = false;
            }

            //格式设置


            ddlDateFormt.SelectedValue = _settingConverter.GetSystemValue(SystemKeyConstants.DateMask, "yyyy/MM/dd").Trim();
            // Each stored mask must equal one of the strings that ShowFormat added to the matching
            // drop-down, because SelectedValue selects by exact value after trimming.
            ddlMoneyFormt.SelectedValue = _settingConverter.GetSystemValue("MoneyMask", "#,###,###,##0.00").Trim();
            ddlNumFormt.SelectedValue = _settingConverter.GetSystemValue("NumberMask", "#,###,###,##0").Trim();
            ddlPriceFormt.SelectedValue = _settingConverter.GetSystemValue(SystemKeyConstants.PriceMask, "#,###,###,##0.00").Trim();
            ddlRateFormt.SelectedValue = _settingConverter.GetSystemValue("RateMask", "#,###,###,##0.0000").Trim();


            string isbill = _settingConverter.GetSystemValue("IsMobileBill", "0");
            if (isbill.Equals("1"))
            {
                // Only the matching button is set here; the other keeps whatever state the markup
                // gives it. The IsMobleIsSpec pair below works the same way.
                rdoMobleIsBillY.Checked = true;
            }
            else
            {
                rdoMobleIsBillN.Checked = true;
            }

            string ismapec = _settingConverter.GetSystemValue("IsMobleIsSpec", "0");
            if (ismapec.Equals("1"))
            {
                rdoMobleIsSpecY.Checked = true;
            }
            else
            {
                rdoMobleIsSpecN.Checked = true;
            }

            //服务费管理功能
            if (_settingConverter.GetSystemValue("service_fee_func", "0").Equals("1"))
            {
                rdoServiceFeeY.Checked = true;
                rdoServiceFeeN.Checked = false;
            }
            else
            {
                rdoServiceFeeY.Checked = false;
                rdoServiceFeeN.Checked = true;
            }

            //报表使用异步方式导出
            if (_settingConverter.GetSystemValue("asyncReport_open", "1").Equals("1"))
            {
                // The mapping is inverted: stored "1" checks rdoRptExportSyncN and "0" checks
                // rdoRptExportSyncY. Save writes "0" when rdoRptExportSyncY is checked, so the
                // pair round-trips. The fallback "1" shows No.
                rdoRptExportSyncY.Checked = false;
                rdoRptExportSyncN.Checked = true;
            }
            else
            {
                rdoRptExportSyncY.Checked = true;
                rdoRptExportSyncN.Checked = false;
            }

            //门店使用异步方式创建调价单
            if (_settingConverter.GetSystemValue("async_create_branchprice", "0").Equals("1"))
            {
                rdoCreateBranchAyncY.Checked = true;
                rdoCreateBranchAyncN.Checked = false;
            }
            else
            {
                rdoCreateBranchAyncY.Checked = false;
                rdoCreateBranchAyncN.Checked = true;
            }

            #region 寄售模式

            //结算模式
            if (_settingConverter.GetSystemValue("dx_account_mode", "1").Equals("1"))
            {
                // Only "1", "2" and "3" are matched, each by its own read. Any other stored value
                // leaves all three buttons in their markup state.
                rdoDXMode1.Checked = true;
                rdoDXMode2.Checked = false;
                rdoDXMode3.Checked = false;
            }
            else if(_settingConverter.GetSystemValue("dx_account_mode", "1").Equals("2"))
            {
                rdoDXMode1.Checked = false;
                rdoDXMode2.Checked = true;
                rdoDXMode3.Checked = false;
            }
            else if (_settingConverter.GetSystemValue("dx_account_mode", "1").Equals("3"))
            {
                rdoDXMode1.Checked = false;
                rdoDXMode2.Checked = false;
                rdoDXMode3.Checked = true;
            }

            #endregion

            //是否开启前台数据上传
            var dateStr = _settingConverter.GetSystemValue("re_upload_flag", "2023-01-01");
            DateTime dt = new DateTime(2000, 1, 1);
            // The flag is stored as a date, not as 0 or 1. A date later than the current time
            // shows Yes, and a past date or unparseable text shows No. Save writes a far-future
            // date for Yes and a past date for No, so each choice reads back as it was saved.
            if (DateTime.TryParse(dateStr, out dt))
            {
                if (dt > DateTime.Now)
                {
                    rdoDateUploadY.Checked = true;
                    rdoDateUploadN.Checked = false;
                }
                else
                {
                    rdoDateUploadY.Checked = false;
                    rdoDateUploadN.Checked = true;
                }
            }
            else
            {
                rdoDateUploadY.Checked = false;
                rdoDateUploadN.Checked = true;
            }
            
        }
        catch
        {
            // Registered under the key SHOWd with this page's type, so the page registers this
            // alert script only once per response.
            System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);

        }
        #endregion
    }

    //显示格式
    private void ShowFormat()
    {
        string[] datestrarr = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm" };

        // The current time is captured once, so every date item shows the same moment as its
        // sample text, while each item's value remains the pattern string that Show and Save use.
        DateTime dt = DateTime.Now;
        foreach (var item in datestrarr)
        {
            if (item.Trim() == "yyyy/MM/dd")
            {
                ddlDateFormt.Items.Add(new ListItem(dt.ToString(item).Replace("-", "/"), item));
            }
            else
            {
                ddlDateFormt.Items.Add(new ListItem(dt.ToString(item), item));
            }
        }

        // Each item uses the same string as its text and its value. A mask written by Save or
        // SetDefault is always one of these strings, which lets Show select it again.
        string[] numstrarr = {"##########0","##,##0.00","#,###,###,##0.00","#,###,###,##0.000","#,###,###,##0.0000",
                                    "#########0.00","#########0.000","#########0.0000","#,###,###,###.00","#,###,###,###.000",
                                    "#,###,###,###.0000","##########.00","##########.000","#,###,###,##0"
                                   };
        foreach (var item in numstrarr)
        {
            ddlNumFormt.Items.Add(new ListItem(item, item));
        }

        string[] moneystrarr = {"##,##0.00","#,###,###,##0.00","#,###,###,##0.000","#,###,###,##0.0000","#########0.00","#########0.000",
                                                    "#########0.0000","#,###,###,###.00","#,###,###,###.000","#,###,###,###.0000" 
                                                    , "#,###,###,##0","#########0"
                                   };
        foreach (var item in moneystrarr)
        {
            ddlMoneyFormt.Items.Add(new ListItem(item, item));
        }

        string[] pricestrarr = {"##,##0.00","#,###,###,##0.00","#,###,###,##0.000",
                                   "#,###,###,##0.0000","#########0.00","#########0.000","#########0.0000",
                                   "#,###,###,###.00","#,###,###,###.000","#,###,###,###.0000"
                                   , "#,###,###,##0","#########0"
                                   };
        foreach (var item in pricestrarr)
        {
            ddlPriceFormt.Items.Add(new ListItem(item, item));
        }

        string[] ratestrarr = {"##,##0.00","#,###,###,##0.00","#,###,###,##0.000",
                                  "#,###,###,##0.0000","#########0.00","#########0.000","#########0.0000",
                                  "#,###,###,###.00","#,###,###,###.000","#,###,###,###.0000",
                                  "##########.00","##########.000"
                                   };
        foreach (var item in ratestrarr)
        {
            ddlRateFormt.Items.Add(new ListItem(item, item));
        }
    }

    /// <summary>
    /// For each setting, Save stages a value with SetSystemValue and passes the menu name, a
    /// description, "U", a result and the table name to GetOperLog. Storage happens only when
    /// btnSave_Click later calls SaveSystemValues. The operationDetails and operationResult
    /// variables are reused for every setting.
    /// </summary>
    public void Save()
    {
        string preset_menu = "系统设置";
        string operationDetails = "";
        string operationType = "U";
        string operationResult = "";
        string sourceTable = "t_sys_system";

        #region
        // When isDeal is false, only the brand flag is left unstaged and unlogged. The rest of
        // Save continues, and the other settings are still saved.
        bool isDeal = true;

        string is6bitbrand = "0";
        if (rdoBrandNoY.Checked)
        {
            is6bitbrand = "1";
        }

        //判断多级品牌是否存在
        if (is6bitbrand == "1")
        {
            //品牌编码采用一级六位
            //判断是否存在多级品牌
            if (_brandBLL.IsHaveSubBrandForTopBrand())
            {
                // Turning the one-level six-digit coding on is blocked while any top-level brand
                // has sub-brands.
                Alert("现有品牌存在多级情况，无法启用品牌一级六位功能！[品牌编码采用一级六位]设置将不进行调整！", this.Page);
                isDeal = false;
            }
        }
        else
        {
            //如果不是品牌一级六位编码
            //判断现有品牌，是否存在品牌编码6位，是否存在一级品牌编码不仅仅只有2位
            if (_brandBLL.IsHave6bitBrandNo())
            {
                // Turning it off is checked twice, and both checks can fail. In that case two
                // alerts are issued and isDeal ends up false.
                Alert("现有品牌编码存在6位情况，无法恢复多级品牌！[品牌编码采用一级六位]设置将不进行调整！", this.Page);
                isDeal = false;
            }
            // This alert fires when the level-1 codes are not all two digits.
            if (!_brandBLL.IsOnlyHave2bitBrandNo()) //2bitBrand
            {
                Alert("一级品牌编码只能2位编码，才可以恢复多级品牌；现有一级品牌编码不仅仅有2位情况，无法恢复多级品牌！[品牌编码采用一级六位]设置将不进行调整！", this.Page);
                isDeal = false;
            }
        }

        // The brand flag is staged and logged only when every check that ran passed.
        if (isDeal)
        {
            _settingConverter.SetSystemValue("brand_one_level_6bit", is6bitbrand);
            operationDetails = "品牌一级六位";
            operationResult = rdoBrandNoY.Checked == true ? "启用" : "不启用";
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "brand_one_level_6bit");
        }
        #endregion

        #region
        // 业态类型
        string businessType = ddlbussnise_type.SelectedValue.Trim();
        // HandleBussinessType is called with the new value right after staging, before
        // SaveSystemValues runs.
        _settingConverter.SetSystemValue("business_type", businessType);
        operationDetails = "产品业态：" + ddlbussnise_type.Text;
        operationResult = ddlbussnise_type.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "business_type");

        //提醒汇总类型
        var remindBLL = new EVMETOR.ISHOP4.BLL.Vip.RmVipMkPlanBll();
        //处理默认(模板、方案)
        remindBLL.HandleBussinessType(businessType);
        #endregion

        #region
        //是否启用会员平台在线机制
        if (rdoEvmetorOnlineN.Checked)
        {
            // If neither button is checked, nothing is staged for this key, but GetOperLog is
            // still called with the No result. The adm_no_msgRemind, adm_no_sheetRemind,
            // price_data_grant, item_batch and nobatch_input_date blocks below share this shape.
            _settingConverter.SetSystemValue("connect_sissweb", "0");
        }
        else if (rdoEvmetorOnlineY.Checked)
        {
            _settingConverter.SetSystemValue("connect_sissweb", "1");
        }
        operationDetails = "打开云汇在线";
        operationResult = rdoEvmetorOnlineY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "connect_sissweb");
        #endregion

        #region
        //单据商品选择精确匹配
        operationDetails = "单据商品选择精确匹配";
        // These four settings use a ternary, so a value is always staged: "1" when Yes is checked
        // and "0" otherwise.
        var itermExactMatchValue = rdoItemExactMatchY.Checked ? "1" : "0";
        _settingConverter.SetSystemValue("isItemExactMatch", itermExactMatchValue);
        operationResult = rdoItemExactMatchY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "isItemExactMatch");

        //用户登录后台允许踢出其他相同用户
        operationDetails = "用户登录后台允许踢出其他相同用户";
        var isForceLogin = rdoForceLoginY.Checked ? "1" : "0";
        _settingConverter.SetSystemValue("isForceLogin", isForceLogin);
        operationResult = rdoForceLoginY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "isForceLogin");

        //用户登录前台允许踢出其他相同用户
        operationDetails = "用户登录前台允许踢出其他相同用户";
        var isPosForceLogin = rdoForcePosLoginY.Checked ? "1" : "0";
        _settingConverter.SetSystemValue("isPosForceLogin", isPosForceLogin);
        operationResult = rdoForcePosLoginY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "isPosForceLogin");

        //加盟总部营业员独立管理
        operationDetails = "加盟总部营业员独立管理";
        var isSaleManManage = rdoSaleManManageY.Checked ? "1" : "0";
        _settingConverter.SetSystemValue("jm_sale_man_manage", isSaleManManage);
        operationResult = rdoSaleManManageY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "jm_sale_man_manage");

        //加盟总部及下属自营店数据互查
        operationDetails = "加盟总部及下属自营店数据互查";
        var isJMZBHC = rdoJMZBHCY.Checked ? "1" : "0";
        _settingConverter.SetSystemValue("jm_branch_zyd_hc", isJMZBHC);
        operationResult = rdoJMZBHCY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "jm_branch_zyd_hc");

        //超级管理员不显示消息提醒
        if (rdoAdmNoMsgN.Checked)
        {
            _settingConverter.SetSystemValue("adm_no_msgRemind", "0");
        }
        else if (rdoAdmNoMsgY.Checked)
        {
            _settingConverter.SetSystemValue("adm_no_msgRemind", "1");
        }
        operationDetails = "超级管理员不显示消息提醒";
        operationResult = rdoAdmNoMsgY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "adm_no_msgRemind");
        
        //超级管理员不显示未审核单据提醒
        if (rdoAdmNoSheetN.Checked)
        {
            _settingConverter.SetSystemValue("adm_no_sheetRemind", "0");
        }
        else if (rdoAdmNoSheetY.Checked)
        {
            _settingConverter.SetSystemValue("adm_no_sheetRemind", "1");
        }
        operationDetails = "超级管理员不显示未审核单据提醒";
        operationResult = rdoAdmNoSheetY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "adm_no_sheetRemind");

        #region 权限
        //价格权限/数据权限
        if (rdoGrantN.Checked)
        {
            _settingConverter.SetSystemValue("price_data_grant", "0");
        }
        else if (rdoGrantY.Checked)
        {
            _settingConverter.SetSystemValue("price_data_grant", "1");
        }

        operationDetails = "价格权限/数据权限";
        operationResult = rdoGrantY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "price_data_grant");
        #endregion


        //商品批次管理
        if (rdoBatchN.Checked)
        {
            _settingConverter.SetSystemValue("item_batch", "0");
        }
        else if (rdoBatchY.Checked)
        {
            _settingConverter.SetSystemValue("item_batch", "1");
        }
        operationDetails = "商品批次管理";
        operationResult = rdoBatchY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "item_batch");

        //非批次商品允许录入日期
        if (rdoNoBatchInputDateN.Checked)
        {
            _settingConverter.SetSystemValue("nobatch_input_date", "0");
        }
        else if (rdoNoBatchInputDateY.Checked)
        {
            _settingConverter.SetSystemValue("nobatch_input_date", "1");
        }
        operationDetails = "非批次商品允许录入日期";
        operationResult = rdoNoBatchInputDateY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "");
        

        // Written through the converter under the SystemKeyConstants key, although Show reads this
        // setting through _sysSettingService.
        _settingConverter.SetSystemValue(SystemKeyConstants.SheetFirstValibaleBatch, rdoSheetFirstValibaleBatchY.Checked ? "1" : "0");
        operationDetails = "单据批次默认为最初的有效批次号";
        operationResult = rdoSheetFirstValibaleBatchY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, SystemKeyConstants.SheetFirstValibaleBatch);

        //是否启用花色尺码
        if (rdoOpenSizeColorN.Checked)
        {
            _settingConverter.SetSystemValue("openSizeClor", "0");
            // The value is passed both to the converter, where it is staged, and to
            // PubClass.SetSCSystemValue, which is called at once, before SaveSystemValues.
            PubClass.SetSCSystemValue("openSizeClor", "0");
        }
        else if (rdoOpenSizeColorY.Checked)
        {
            _settingConverter.SetSystemValue("openSizeClor", "1");
            PubClass.SetSCSystemValue("openSizeClor", "1");
        }
        operationDetails = "是否启用花色尺码";
        operationResult = rdoOpenSizeColorY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "openSizeClor");


        //是否显示年份季节
        //如果是8或9编码规则，获得权限，则修改年份季节设置
        if (rdoFeatureYearSeasonY.Checked || ((!rdoFeatureYearSeasonY.Checked) && !PubClass.ExistsItemProCode8Or9()) || (PubClass.ExistsItemProCode8Or9() && (!"NONE".Equals(_settingConverter.GetSystemValue(SystemKeyConstants.FeatureYearSeason, "NONE")))))
        {
            // This runs when Yes is checked, or when no 8 or 9 item-code rule exists, or when such
            // a rule exists and a year-season value is already stored. For example, with an 8 or 9
            // rule, nothing stored and No chosen, nothing is written. With Yes chosen under those
            // conditions, btnSave_Click has already stopped before Save.
            string IsFeatureYearSeason = rdoFeatureYearSeasonY.Checked ? "1" : "0";
            _settingConverter.SetSystemValue(SystemKeyConstants.FeatureYearSeason, IsFeatureYearSeason);
            PubClass.SetYearSeasonSystemValue(SystemKeyConstants.FeatureYearSeason, IsFeatureYearSeason);

            operationDetails = "是否启用年份季节";
            operationResult = rdoFeatureYearSeasonY.Checked == true ? "启用" : "不启用";
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, SystemKeyConstants.FeatureYearSeason);
        }


        //租户——月结提示setting = "Prompt_MonthSettle"      
        if (rdoMonthSettleN.Checked)
        {
            // The month-settle prompt is staged without a GetOperLog call. If neither button is
            // checked, nothing is staged for it.
            _settingConverter.SetSystemValue("Prompt_MonthSettle", "0");
        }
        else if (rdoMonthSettleY.Checked)
        {
            _settingConverter.SetSystemValue("Prompt_MonthSettle", "1");
        }

        //租户——查询默认日期跨度（天）
        _settingConverter.SetSystemValue("Query_Day", txtSheetDate.Text.Trim());
        operationDetails = "单据查询默认日期跨度(天)：" + txtSheetDate.Text;
        operationResult = txtSheetDate.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "Prompt_MonthSettle");

        // Both day spans are stored as the trimmed text. They are checked only in btnSave_Click,
        // which rejects anything that is not a non-negative integer before Save runs.
        _settingConverter.SetSystemValue("Report_Query_day", txtReportDate.Text.Trim());
        operationDetails = "报表查询默认日期跨度(天)：" + txtReportDate.Text;
        operationResult = txtReportDate.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "Report_Query_day");

        //供应商结算先对账后结算模式Setting = "gx_dp_cp" "供应商结算先对账后结算模式:"
        if (rdoDPN.Checked)
        {
            // Any state other than No being checked writes "1". The cc_cd_rp block below has the
            // same shape.
            _settingConverter.SetSystemValue("gx_dp_cp", "0");
        }
        else
        {
            _settingConverter.SetSystemValue("gx_dp_cp", "1");
        }
        operationDetails = "供应商结算先对账后结算模式：" + (rdoDPY.Checked == true ? "启用" : "不启用");
        operationResult = rdoDPY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "gx_dp_cp");

        //客户结算先对账后结算模式Setting = "cc_cd_rp" 
        if (rdoCDN.Checked)
        {
            _settingConverter.SetSystemValue("cc_cd_rp", "0");
        }
        else
        {
            _settingConverter.SetSystemValue("cc_cd_rp", "1");
        }
        operationDetails = "客户结算先对账后结算模式：" + (rdoCDY.Checked == true ? "启用" : "不启用");
        operationResult = rdoCDY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "cc_cd_rp");

        //商品选单窗口行数设置Setting = "pop_pagesize_set" 
        _settingConverter.SetSystemValue("pop_pagesize_set", txtPageSize.Text.Trim());
        operationDetails = "商品选择窗口行数设置：" + txtPageSize.Text;
        operationResult = txtPageSize.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "pop_pagesize_set");

        #region 商品选单窗口显示哪些列
        // 商品编码，备用码，品名，尺码显示设置
        string showItemNo = string.Empty;
        // The stored value follows the encoding that Show decodes: "0" means hidden, "1" means the
        // default width, and anything else is taken as the width. An unchecked box writes "0", a
        // checked box with empty text writes "1", and otherwise the text is written as typed. For
        // example, a checked box with "150" stores "150". The width is not validated, so "abc" is
        // stored and later reads as 1, which shows the default width.
        if (cbxShowItemNo.Checked)
        {
            // 显示时，如果未输入，则使用默认宽度1（1为默认宽度）
            showItemNo = string.IsNullOrEmpty(txtWidthItemNo.Text.Trim()) ? "1" : txtWidthItemNo.Text.Trim();
        }
        else
        {
            // Typing "0" into a checked box also stores "0", which Show reads back as hidden.
            // Typing "1" reads back as the default width.
            showItemNo = "0";
        }
        _settingConverter.SetSystemValue("itemselect_itemNo", showItemNo);
        string showItemSubNo = string.Empty;
        if (cbxShowItemSubNo.Checked)
        {
            // 显示时，如果未输入，则使用默认宽度1（1为默认宽度）
            showItemSubNo = string.IsNullOrEmpty(txtWidthItemSubNo.Text.Trim()) ? "1" : txtWidthItemSubNo.Text.Trim();
        }
        else
        {
            showItemSubNo = "0";
        }
        _settingConverter.SetSystemValue("itemselect_itemSubNo", showItemSubNo);
        string showItemName = string.Empty;
        if (cbxShowItemName.Checked)
        {
            // 显示时，如果未输入，则使用默认宽度1（1为默认宽度）
            showItemName = string.IsNullOrEmpty(txtWidthItemName.Text.Trim()) ? "1" : txtWidthItemName.Text.Trim();
        }
        else
        {
            showItemName = "0";
        }
        _settingConverter.SetSystemValue("itemselect_itemName", showItemName);
        string showItemSize = string.Empty;
        if (cbxShowItemSize.Checked)
        {
            // 显示时，如果未输入，则使用默认宽度1（1为默认宽度）
            showItemSize = string.IsNullOrEmpty(txtWidthItemSize.Text.Trim()) ? "1" : txtWidthItemSize.Text.Trim();
        }
        else
        {
            showItemSize = "0";
        }
        _settingConverter.SetSystemValue("itemselect_itemSize", showItemSize);
        #endregion
        #endregion


        #region 支付宝
        //支付宝
        _settingConverter.SetSystemValue("alipay_version", rdoZfb1.Checked ? "1.0" : "2.0");
        // The version is logged as the text "1.0" or "2.0". Only the field group for the chosen
        // version is staged below, and the other group's stored values are left unchanged.
        operationDetails = "支付宝版本：" + (rdoZfb1.Checked == true ? "1.0" : "2.0");
        operationResult = rdoZfb1.Checked == true ? "1.0" : "2.0";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "alipay_version");

        // Version 1.0 stages only the partner ID and the MD5 key. The key's log text replaces the
        // value with asterisks.
        if (rdoZfb1.Checked)
        {
            _settingConverter.SetSystemValue("zfb_partner", txtPartnerID.Text.Trim());
            operationDetails = "支付宝合作者身份ID：" + txtPartnerID.Text;
            operationResult = txtPartnerID.Text;
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "zfb_partner");

            _settingConverter.SetSystemValue("zfb_md5key", txtMD5KEY.Text.Trim());
            // Only the description and result strings are masked; the key itself is still staged
            // from the text box.
            operationDetails = "商户支付宝账号交易安全校验码：******";
            operationResult = "******";
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "zfb_md5key");
        }
        else
        {
            // Version 2 stages the app ID, the authorization flag, both keys and the discount
            // mode. The private-key log entry is masked, while the public key is logged as
            // entered.
            _settingConverter.SetSystemValue("alipay_appid", txtAppID.Text.Trim());
            operationDetails = "开发者ID：" + txtAppID.Text;
            operationResult = txtAppID.Text;
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "alipay_appid");

            var useAliPayAuthorization = UseAliPayAuthorization.Checked ? "1" : "0";
            _settingConverter.SetSystemValue("alipay_UseAuthoriza", useAliPayAuthorization);
            // The value is stored as "1" or "0", but the log text uses bool.ToString, giving True
            // or False.
            operationDetails = "是否使用支付宝授权：" + UseAliPayAuthorization.Checked;
            operationResult = UseAliPayAuthorization.Checked.ToString();
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "alipay_UseAuthoriza");

            _settingConverter.SetSystemValue("alipay_key", txtPrivateKey.Text.Trim());
            operationDetails = "商户私钥：******";
            operationResult = "******";
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "alipay_key");

            _settingConverter.SetSystemValue("alipay_public_key", txtPublicKey.Text.Trim());
            operationDetails = "支付宝公钥：" + txtPublicKey.Text;
            operationResult = txtPublicKey.Text;
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "alipay_public_key");

            _settingConverter.SetSystemValue("alipay_dis_mode", ddlDisMode.SelectedValue);
            operationDetails = "优惠模式：" + ddlDisMode.SelectedValue;
            operationResult = ddlDisMode.SelectedValue;
            _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "alipay_dis_mode");
        }
        
        #endregion

        #region 微信
        //微信
        _settingConverter.SetSystemValue("wzf_appid", txtWGZH.Text.Trim());
        // The WeChat fields are staged on every save, whatever the Alipay version. Only the API
        // key's log text is masked.
        operationDetails = "微信公众号：" + txtWGZH.Text;
        operationResult = txtWGZH.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "wzf_appid");

        _settingConverter.SetSystemValue("wzf_mch_id", txtWSHH.Text.Trim());
        operationDetails = "商户号：" + txtWSHH.Text;
        operationResult = txtWSHH.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "wzf_mch_id");

        _settingConverter.SetSystemValue("wzf_sub_mch_id", txtWZSHH.Text.Trim());
        operationDetails = "子商户号：" + txtWZSHH.Text;
        operationResult = txtWZSHH.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "wzf_sub_mch_id");

        _settingConverter.SetSystemValue("wzf_paternerkey", txtWAPI.Text.Trim());
        operationDetails = "支付API密钥：******";
        operationResult = "******";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "wzf_paternerkey");

        _settingConverter.SetSystemValue("wzf_wxpay_serverip", txtWAddr.Text.Trim());
        operationDetails = "服务器地址：" + txtWAddr.Text;
        operationResult = txtWAddr.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "wzf_wxpay_serverip");
        #endregion
        #region

        // 系统月结时间设置Setting="MonthSettle_Day" 
        _settingConverter.SetSystemValue("MonthSettle_Day", txtDay.Text.Trim());
        // The month-settle day is stored as trimmed text with no range or numeric check in this
        // method.
        operationDetails = "系统月结时间设置(日)：" + txtDay.Text;
        operationResult = txtDay.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "MonthSettle_Day");

        // 周结周期Setting="WeekSettle_Day" 
        string wtype = ddlWeekType.SelectedValue.Trim();
        // The value comes straight from the drop-down, so it is one of that list's item values.
        // Show maps anything other than "1" to "2".
        _settingConverter.SetSystemValue("WeekSettle_Day", wtype);
        operationDetails = "周结周期：" + ddlWeekType.Text;
        operationResult = ddlWeekType.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "WeekSettle_Day");

        //格式设置

        _settingConverter.SetSystemValue(SystemKeyConstants.DateMask, ddlDateFormt.SelectedValue);

        // The date mask above is staged without a GetOperLog call. The other four masks are each
        // logged with the drop-down's Text.
        _settingConverter.SetSystemValue("MoneyMask", ddlMoneyFormt.SelectedValue);
        operationDetails = "金额格式：" + ddlMoneyFormt.Text;
        operationResult = ddlMoneyFormt.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "MoneyMask");

        _settingConverter.SetSystemValue("NumberMask", ddlNumFormt.SelectedValue);
        operationDetails = "数量格式：" + ddlNumFormt.Text;
        operationResult = ddlNumFormt.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "NumberMask");

        _settingConverter.SetSystemValue(SystemKeyConstants.PriceMask, ddlPriceFormt.SelectedValue);
        operationDetails = "价格格式：" + ddlPriceFormt.Text;
        operationResult = ddlPriceFormt.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, SystemKeyConstants.PriceMask);
        _settingConverter.SetSystemValue("RateMask", ddlRateFormt.SelectedValue);
        operationDetails = "比率格式：" + ddlRateFormt.Text;
        operationResult = ddlRateFormt.Text;
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "RateMask");

        // These assignments run before btnSave_Click calls SaveSystemValues, so BasePage.GVar
        // holds the new choices even when that call reports failure.
        BasePage.GVar.DateFormat = ddlDateFormt.SelectedValue;
        BasePage.GVar.AmountFormat = ddlMoneyFormt.SelectedValue;
        BasePage.GVar.NumberFormat = ddlNumFormt.SelectedValue;
        BasePage.GVar.PriceFormat = ddlPriceFormt.SelectedValue;
        BasePage.GVar.RateFormat = ddlRateFormt.SelectedValue;

        #endregion
        #region
        //移动管家可操作及查看Setting = "IsMobileBill"
        if (rdoMobleIsBillY.Checked)
        {
            // If neither button is checked, nothing is staged, and GetOperLog still records the No
            // result. IsMobleIsSpec below has the same shape.
            _settingConverter.SetSystemValue("IsMobileBill", "1");
        }
        else if (rdoMobleIsBillN.Checked)
        {
            _settingConverter.SetSystemValue("IsMobileBill", "0");
        }

        operationDetails = "移动管家可操作及查看：" + (rdoMobleIsBillY.Checked == true ? "启用" : "不启用");
        operationResult = rdoMobleIsBillY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "IsMobileBill");

        //移动管家单据支持箱数操作Setting = "IsMobleIsSpec"
        if (rdoMobleIsSpecY.Checked)
        {
            _settingConverter.SetSystemValue("IsMobleIsSpec", "1");
        }
        else if (rdoMobleIsSpecN.Checked)
        {
            _settingConverter.SetSystemValue("IsMobleIsSpec", "0");
        }
        operationDetails = "移动管家单据支持箱数操作：" + ((rdoMobleIsSpecY.Checked == true) ? "启用" : "不启用");
        operationResult = rdoMobleIsSpecY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "IsMobleIsSpec");

        //服务费管理功能Setting="service_fee_func"
        if (rdoServiceFeeY.Checked)
        {
            // initServiceFeeItem is called on every save while Yes is checked, not only when the
            // setting changes, and it runs before SaveSystemValues.
            _settingConverter.SetSystemValue("service_fee_func", "1");
            //创建服务费商品
            CommonBLL.initServiceFeeItem();
        }
        else
        {
            _settingConverter.SetSystemValue("service_fee_func", "0");
        }
        operationDetails = "服务费管理功能：" + (rdoServiceFeeY.Checked == true ? "启用" : "不启用");
        operationResult = rdoServiceFeeY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "service_fee_func");

        //报表使用异步方式导出Setting="asyncReport_open"
        if (rdoRptExportSyncY.Checked)
        {
            // The mapping is inverted: the Sync Yes button stores "0" and anything else stores
            // "1". The log text describes sync export, matching the buttons rather than the key's
            // name.
            _settingConverter.SetSystemValue("asyncReport_open", "0");
        }
        else
        {
            _settingConverter.SetSystemValue("asyncReport_open", "1");
        }
        operationDetails = "报表使用同步方式导出：" + (rdoRptExportSyncY.Checked == true ? "启用" : "不启用");
        operationResult = rdoRptExportSyncY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "asyncReport_open");

        //门店使用异步方式的调价单
        if (rdoCreateBranchAyncY.Checked)
        {
            _settingConverter.SetSystemValue("async_create_branchprice", "1");
        }
        else
        {
            _settingConverter.SetSystemValue("async_create_branchprice", "0");
        }
        operationDetails = "门店使用异步方式创建：" + (rdoCreateBranchAyncY.Checked == true ? "启用" : "不启用");
        operationResult = rdoCreateBranchAyncY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "async_create_branchprice");


        #region 寄售模式

        //结算模式
        if (rdoDXMode1.Checked)
        {
            // Mode 1 is checked first, then mode 2, and any other state, including none checked,
            // stores "3".
            _settingConverter.SetSystemValue("dx_account_mode", "1");
        }
        else if(rdoDXMode2.Checked)
        {
            _settingConverter.SetSystemValue("dx_account_mode", "2");
        }
        else
        {
            _settingConverter.SetSystemValue("dx_account_mode", "3");
        }
        // The log text follows the same order as the staging above, so a state with no button
        // checked is described as mode 3.
        operationDetails = "代销结算模式：" + (rdoDXMode1.Checked == true ? "按先进先出批次结算" : rdoDXMode2.Checked == true ? "按销售结算" : "按手选批次和销售结算");
        operationResult = rdoDXMode1.Checked == true ? "按先进先出批次结算" : rdoDXMode2.Checked == true ? "按销售结算" : "按手选批次和销售结算";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "dx_account_mode");

        #endregion


        //是否开启前台重传数据
        if (rdoDateUploadY.Checked)
        {
            // The far-future date makes Show's comparison with the current time read Yes. The past
            // date written in the else branch reads No.
            _settingConverter.SetSystemValue("re_upload_flag", "2099-01-01");
        }
        else
        {          
            _settingConverter.SetSystemValue("re_upload_flag", "2023-01-01");
        }
        operationDetails = "开启前台数据重传：" + (rdoDateUploadY.Checked == true ? "启用" : "不启用");
        operationResult = rdoDateUploadY.Checked == true ? "启用" : "不启用";
        _settingConverter.GetOperLog(preset_menu, operationDetails, operationType, operationResult, sourceTable, "re_upload_flag");
        #endregion
    }

    /// <summary>
    /// 系统参数还原默认值
    /// </summary>
    public void SetDefault()
    {
        // Only the keys listed below are reset. Every other setting keeps its stored value, and
        // the page's controls are not read at all.
        try
        {
            // Each value is staged through SetSystemValue and stored by SaveSystemValues before
            // Show is called.
            _settingConverter.SetSystemValue("connect_sissweb", "1");//启用会员平台在线机制
            _settingConverter.SetSystemValue("price_data_grant", "0");//价格权限/数据权限
            _settingConverter.SetSystemValue("item_batch", "0");//商品批次管理
            _settingConverter.SetSystemValue(SystemKeyConstants.SheetFirstValibaleBatch, "0");
            _settingConverter.SetSystemValue("Prompt_MonthSettle", "0"); //月结提示
            _settingConverter.SetSystemValue("Query_Day", "30");//单据查询默认日期跨度(天)
            _settingConverter.SetSystemValue("Report_Query_day", "30");//报表查询默认日期跨度(天)
            _settingConverter.SetSystemValue("pop_pagesize_set", "200");//商品选单窗口行数设置
            _settingConverter.SetSystemValue("isSysColor", "0");//默认不启用花色尺码
            // This writes 30, while Show falls back to 31 only when it finds an empty stored day.
            _settingConverter.SetSystemValue("MonthSettle_Day", "30");//月结日期
            _settingConverter.SetSystemValue("WeekSettle_Day", "1");//每周1
            //格式设置
            _settingConverter.SetSystemValue(SystemKeyConstants.DateMask, "yyyy-MM-dd");
            _settingConverter.SetSystemValue("MoneyMask", "#########0.00");
            _settingConverter.SetSystemValue("NumberMask", "#########0.00");
            _settingConverter.SetSystemValue(SystemKeyConstants.PriceMask, "#########0.00");
            _settingConverter.SetSystemValue("RateMask", "#########0.0000");

            // A failed result stops here, before Show and before BasePage.GVar is changed.
            ResultResponse<bool> rr = _settingConverter.SaveSystemValues();
            if (!rr.IsSuccess)
            {
                Alert(rr.Message, this.Page);
                return;
            }

            // Show reloads every control from the converter, so the page now reflects the saved
            // defaults together with all the settings that were not reset.
            Show();
            // The format values are copied from the drop-downs that Show has just set, so
            // BasePage.GVar takes the reset masks only as far as Show managed to select them.
            BasePage.GVar.DateFormat = ddlDateFormt.SelectedValue;
            BasePage.GVar.AmountFormat = ddlMoneyFormt.SelectedValue;
            BasePage.GVar.NumberFormat = ddlNumFormt.SelectedValue;
            BasePage.GVar.PriceFormat = ddlPriceFormt.SelectedValue;
            BasePage.GVar.RateFormat = ddlRateFormt.SelectedValue;

            Alert("还原默认成功！", this.Page);

        }
        catch (Exception ex)
        {
            Alert("还原默认失败！" + "\n" + ex.Message, this.Page);
        }
    }

    protected void rdoZfb1_CheckedChanged(object sender, EventArgs e)
    {
        // Registers setZfb1 or setZfb2 as client script, depending only on whether rdoZfb1 is
        // checked when this handler runs.
        if (rdoZfb1.Checked)
        {
            RegisterJs("setZfb1();", this.Page);
        }
        else
        {
            RegisterJs("setZfb2();", this.Page);
        }
    }
}
