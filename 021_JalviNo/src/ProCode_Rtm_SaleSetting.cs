/*
 * Sale-settings administration page in ASP.NET Web Forms. On the first GET it reads each stored
 * POS setting through SettingConverter.GetSystemValue and shows it in a Y/N radio pair, checkbox,
 * text box or drop-down; on Save it writes every control back with SetSystemValue, records one
 * operation-log entry per key with GetOperLog, and finishes with SaveSystemValues. Several keys
 * are encoded, either as inverted pairs or as strings packed with '/', '|' or ',' separators, so
 * GetData and SaveData must parse and build the same formats. CheckedChanged handlers enable,
 * disable or reset dependent controls on postback, and GetData calls some of them directly with
 * null arguments to apply the same rules at load. The isSetChangeSalePrice field is set in
 * Page_Load on every request and read by both GetData and SaveData.
 */
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Rtm.Contract;
using JalviNo.CalteNo.Domain.Rtm.Implement;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
/// Derives from BasePage, which supplies the RegisterJs, RegisterJs2 and Alert helpers used
/// throughout. A new page instance with fresh fields is created for each request, so
/// isSetChangeSalePrice and the two services below are rebuilt every time and carry nothing over
/// from the previous postback.
/// </summary>
public class ProCode_Rtm_SaleSetting : BasePage
{
    /// <summary>
    /// Set at the start of every Page_Load from the SetChangeSalePrice key, and true only for the
    /// exact string "1". GetData uses it to fill the price-change and goods-request radios and
    /// server fields, SaveData uses it to decide whether to write them, and Page_Load uses it to
    /// reveal the #setChangeSalePrice block.
    /// </summary>
    private bool isSetChangeSalePrice;
    /// <summary>
    /// Only GetData reads through this service, for the five Android promotion flags. SaveData
    /// never calls it and writes those flags through _settingConverter instead, under the keys
    /// use_Pub_ZKProm, use_Pub_PromIF, pos_cx_ma_sepcitem, pos_one_fgmg and pos_cx_num_modify.
    /// </summary>
    ISaleSettingService saleSetting = new SaleSettingService();
    IOperGrantService _operGrantService = new OperGrantService();
    /// <summary>
    /// Every other read and write on the page goes through this one instance, built with the static
    /// SysList key list. SysList is static, so it is initialised before this instance initialiser
    /// reads it. SaveData calls SetSystemValue once per key and then SaveSystemValues a single
    /// time, and the result of that last call decides the message shown.
    /// </summary>
    SettingConverter _settingConverter = new SettingConverter(SysList);

    /// <summary>
    /// Most settings are shown as Y/N RadioButton pairs. For most pairs the Y button is checked
    /// when the stored value is "1" and the N button is set to the opposite. The exceptions, where
    /// Y stands for "0" or the N button stands for "1", are noted where they are read in GetData
    /// and written in SaveData.
    /// </summary>
    protected RadioButton rdoSpePriceSingleY;
    protected RadioButton rdoSpePriceSingleN;
    protected RadioButton rdoSpePriceAllY;
    protected RadioButton rdoSpePriceAllN;
    protected RadioButton rdoSingleSpePriceY;
    protected RadioButton rdoSingleSpePriceN;
    protected RadioButton rdoPriceNewAllY;
    protected RadioButton rdoPriceNewAllN;
    protected RadioButton rdoDisNewAllY;
    protected RadioButton rdoDisNewAllN;
    protected RadioButton rdoAllPrcAlowMinY;
    protected RadioButton rdoAllPrcAlowMinN;
    protected RadioButton rdoAllDiscountMinY;
    protected RadioButton rdoAllDiscountMinN;
    protected RadioButton rdoVipDctItemY;
    protected RadioButton rdoVipDctItemN;
    /// <summary>
    /// Made visible on every request by Page_Load; nothing else in this class changes its
    /// visibility.
    /// </summary>
    protected HtmlTableRow tr2;
    protected RadioButton rdoDiscountByCuXiao_Y;
    protected RadioButton rdoDiscountByCuXiao_N;
    protected RadioButton rdoSingleAmtReduceY;
    protected RadioButton rdoSingleAmtReduceN;
    protected RadioButton rdoAllAmtReduceY;
    protected RadioButton rdoAllAmtReduceN;
    protected RadioButton rdoDisOnSourcePrcY;
    protected RadioButton rdoDisOnSourcePrcN;
    protected RadioButton rdoFullAmtOnSourceY;
    protected RadioButton rdoFullAmtOnSourceN;
    protected RadioButton rdoSpePriceJoinFullY;
    protected RadioButton rdoSpePriceJoinFullN;
    protected RadioButton rdoSaleJszY;
    protected RadioButton rdoSaleJszN;
    protected RadioButton radYCTJY;
    protected RadioButton radYCTJN;
    protected RadioButton radSelectMoreCXY;
    protected RadioButton radSelectMoreCXN;
    protected RadioButton radPromotionOddOnSaleOn;
    protected RadioButton radPromotionOddOnSaleOff;
    protected RadioButton radSendGWQeffectY;
    protected RadioButton radSendGWQeffectN;
    protected RadioButton rdoCheckPlusLimitY;
    protected RadioButton rdoCheckPlusLimitN;
    protected RadioButton rdoPosCalQtyY;
    protected RadioButton rdoPosCalQtyN;
    protected RadioButton radPosSaleNoAccY;
    protected RadioButton radPosSaleNoAccN;
    protected RadioButton radVipAccPayFlagY;
    protected RadioButton radVipAccPayFlagN;
    protected RadioButton radCertAccPayFlagY;
    protected RadioButton radCertAccPayFlagN;
    protected RadioButton radPromotionNoAccY;
    protected RadioButton radPromotionNoAccN;
    protected RadioButton rdoScorePayRetY;
    protected RadioButton rdoScorePayRetN;
    protected RadioButton rdoCjAccKeyY;
    protected RadioButton rdoCjAccKeyN;
    protected RadioButton rdoAccSpecSavY;
    protected RadioButton rdoAccSpecSavN;
    protected RadioButton rdoAcoPayY;
    protected RadioButton rdoAcoPayN;
    protected RadioButton rdoHQPosY;
    protected RadioButton rdoHQPosN;
    /// <summary>
    /// Holds pos_dct_max. GetData selects only one of six accepted strings and falls back to "0"
    /// for any other value. SaveData stores the trimmed SelectedValue unchanged.
    /// </summary>
    protected DropDownList ddlMoneyType;
    protected RadioButton rdoStoteTipY;
    protected RadioButton rdoStoteTipN;
    protected RadioButton rdoStoteSaleY;
    protected RadioButton rdoStoteSaleN;
    /// <summary>
    /// Sub-options of selling at zero or negative stock, stored under pos_standard_non_stock_sale
    /// and pos_batch_non_stock_sale. They are editable only while rdoStoteSaleY is checked, and
    /// SaveData writes them only in that state.
    /// </summary>
    protected CheckBox cbStandardItems;
    protected CheckBox cbBatchItems;
    protected RadioButton rdoPriceZeroY;
    protected RadioButton rdoPriceZeroN;
    protected RadioButton rdoRetPrcAlertY;
    protected RadioButton rdoRetPrcAlertN;
    protected RadioButton rdoSaleManInputY;
    protected RadioButton rdoSaleManInputN;
    protected RadioButton rdoTendSaleManInputY;
    protected RadioButton rdoTendSaleManInputN;
    protected RadioButton rdoWOrderPromoteSaleIdY;
    protected RadioButton rdoWOrderPromoteSaleIdN;
    protected RadioButton rdoWOrderSaleManInputY;
    protected RadioButton rdoWOrderSaleManInputN;
    protected RadioButton rdoWXNotAllBranchY;
    protected RadioButton rdoWXNotAllBranchN;
    protected RadioButton rdoOnlineOrderBranchY;
    protected RadioButton rdoOnlineOrderBranchN;
    protected RadioButton rdoQuickSheetY;
    protected RadioButton rdoQuickSheetN;
    protected RadioButton rdoMoreSaleManY;
    protected RadioButton rdoMoreSaleManN;
    protected RadioButton rdoExitSheetY;
    protected RadioButton rdoExitSheetN;
    protected RadioButton rdoAllExitY;
    protected RadioButton rdoAllExitN;
    protected RadioButton rdoExitOnlyY;
    protected RadioButton rdoExitOnlyN;
    protected RadioButton rdoSaleManStopY;
    protected RadioButton rdoSaleManStopN;
    protected RadioButton rdoReturnWashY;
    protected RadioButton rdoReturnWashN;
    protected RadioButton rdoBackitemCrossY;
    protected RadioButton rdoBackitemCrossN;
    protected RadioButton rdorRecAcctimeY;
    protected RadioButton rdorRecAcctimeN;
    protected RadioButton rdoDZPrintY;
    protected RadioButton rdoDZPrintN;
    protected RadioButton rdoAccontTimeY;
    protected RadioButton rdoAccontTimeN;
    protected RadioButton rdoPOSCashierBillY;
    protected RadioButton rdoPOSCashierBillN;
    /// <summary>
    /// Extra flag packed into pos_cashierbill after a slash. It matters only when
    /// rdoPOSCashierBillN is checked; with Y the stored value is a plain "1" and this box is
    /// neither read nor saved.
    /// </summary>
    protected CheckBox cbCashierBillRMB;
    protected RadioButton rdoRmbPayAllY;
    protected RadioButton rdoRmbPayAllN;
    protected RadioButton rdoTotRollBackY;
    protected RadioButton rdoTotRollBackN;
    protected RadioButton rdoVipNoInputY;
    protected RadioButton rdoVipNoInputN;
    protected RadioButton rdoSaleVipNoInputY;
    protected RadioButton rdoSaleVipNoInputN;
    /// <summary>
    /// These two checkboxes choose the mode suffix of pos_salevipno_input: KZ ticked saves "/2",
    /// and anything else saves "/1". The change handlers near the end of the class keep exactly one
    /// of them ticked.
    /// </summary>
    protected CheckBox ckbSaleVipAutoJalviNo;
    protected CheckBox ckbSaleVipAutoKZ;
    protected RadioButton rdoVipNoY;
    protected RadioButton rdoVipNoN;
    protected RadioButton rdoChuzhiNoY;
    protected RadioButton rdoChuzhiNoN;
    protected RadioButton rdoVipMsgGZY;
    protected RadioButton rdoVipMsgGZN;
    protected RadioButton rdoVipJZFirstY;
    protected RadioButton rdoVipJZFirstN;
    protected RadioButton rdoIsLikeY;
    protected RadioButton rdoIsLikeN;
    /// <summary>
    /// These six checkboxes are the six '|'-separated flags of pos_viplike_range, in declaration
    /// order from chkCardID to chkVipZJM. btnSave_Click refuses to save while none of them is
    /// ticked.
    /// </summary>
    protected CheckBox chkCardID;
    protected CheckBox chkCardNo;
    protected CheckBox chkMobile;
    protected CheckBox chkTel;
    protected CheckBox chkVipName;
    protected CheckBox chkVipZJM;
    /// <summary>
    /// chkCard_Id through chkSaleMan each pair with the text box declared right after them, txtnum1
    /// to txtnum10, and stand for the ten comma-separated positions of pos_sale_msg. A ticked box
    /// saves its text, and an unticked one saves an empty position.
    /// </summary>
    protected CheckBox chkCard_Id;
    protected TextBox txtnum1;
    protected CheckBox chkVip_Name;
    protected TextBox txtnum2;
    protected CheckBox chkLevel;
    protected TextBox txtnum3;
    protected CheckBox chkPhone;
    protected TextBox txtnum4;
    protected CheckBox chkBirthday;
    protected TextBox txtnum5;
    protected CheckBox chkScore;
    protected TextBox txtnum6;
    protected CheckBox chkUsedate;
    protected TextBox txtnum7;
    protected CheckBox chkMemo;
    protected TextBox txtnum8;
    protected CheckBox chkBranch_No;
    protected TextBox txtnum9;
    protected CheckBox chkSaleMan;
    protected TextBox txtnum10;
    protected RadioButton rdoVipSavSameY;
    protected RadioButton rdoVipSavSameN;
    protected RadioButton rdoPosChgSavY;
    protected RadioButton rdoPosChgSavN;
    protected RadioButton rdoShpPayChgN;
    protected RadioButton rdoShpPayChgY;
    protected RadioButton rdoReturnGiftCertY;
    protected RadioButton rdoReturnGiftCertN;
    protected RadioButton rdoGiftPartReturnY;
    protected RadioButton rdoGiftPartReturnN;
    protected RadioButton rdosPosApproveY;
    protected RadioButton rdosPosApproveN;
    protected RadioButton rdReturnBySheetY;
    protected RadioButton rdReturnBySheetN;
    protected RadioButton rdosZJMY;
    protected RadioButton rdosZJMN;
    protected RadioButton rdoSetUserPopCouponWhenPay_Y;
    protected RadioButton rdoSetUserPopCouponWhenPay_N;
    protected RadioButton rdoSetUserPopCouponWhenPayTip_Y;
    protected RadioButton rdoSetUserPopCouponWhenPayTip_N;
    protected RadioButton rdoSetUserPopSavPayWhenPay_Y;
    protected RadioButton rdoSetUserPopSavPayWhenPay_N;
    protected RadioButton rdoSetUserPopSavPayWhenPayTip_Y;
    protected RadioButton rdoSetUserPopSavPayWhenPayTip_N;
    protected RadioButton rdoTotAutoUseSavCard_Y;
    protected RadioButton rdoTotAutoUseSavCard_N;
    protected RadioButton rdoAutoCardY;
    protected RadioButton rdoAutoCardN;
    protected RadioButton rdoSaleKeyY;
    protected RadioButton rdoSaleKeyN;
    protected RadioButton rdoScalQtyModifyY;
    protected RadioButton rdoScalQtyModifyN;
    protected RadioButton rdoVipPosSalemanY;
    protected RadioButton rdoVipPosSalemanN;
    protected RadioButton rdoVipBindSaleManY;
    protected RadioButton rdoVipBindSaleManN;
    protected RadioButton rdoSavPaySavReturnY;
    protected RadioButton rdoSavPaySavReturnN;
    protected CheckBox chkNoMsg;
    protected RadioButton rdoReturnAmtTips_Y;
    protected RadioButton rdoReturnAmtTips_N;
    protected RadioButton rhoOblyVIPUseJCY;
    protected RadioButton rhoOblyVIPUseJCN;
    protected RadioButton rhoOnlyBranchUseJCY;
    protected RadioButton rhoOnlyBranchUseJCN;
    protected HtmlTableRow JCLimitDaysShow;
    protected RadioButton rdoJCLimitDaysY;
    protected RadioButton rdoJCLimitDaysN;
    /// <summary>
    /// Day count for pos_jc_limit_days, which is stored as "1/&lt;days&gt;" when the limit is on
    /// and as "0" when it is off. Its Enabled state follows the rdoJCLimitDays change handlers.
    /// </summary>
    protected TextBox JCLimitDays;
    protected RadioButton rdoJMZBJCQHY;
    protected RadioButton rdoJMZBJCQHN;
    protected RadioButton rdoluggegeY;
    protected RadioButton rdoluggegeN;
    protected RadioButton rdoFibJmdQHY;
    protected RadioButton rdoFibJmdQHN;
    protected RadioButton rdoDetainGoodsY;
    protected RadioButton rdoDetainGoodsN;
    protected RadioButton rdoJCNoPointY;
    protected RadioButton rdoJCNoPointN;
    protected RadioButton rdoYFHYQKY;
    protected RadioButton rdoYFHYQKN;
    protected RadioButton rdoBBSRQKY;
    protected RadioButton rdoBBSRQKN;
    /// <summary>
    /// Free text stored under pos_tx_ycqtxsj exactly as typed, after trimming; no number check is
    /// made on load or on save.
    /// </summary>
    protected TextBox txtYCQTXSJ;
    protected RadioButton rdoCustOrderSavPayReturnSavY;
    protected RadioButton rdoCustOrderSavPayReturnSavN;
    protected RadioButton rdoDJQServalUseY;
    protected RadioButton rdoDJQServalUseN;
    protected RadioButton rdoCKSQY;
    protected RadioButton rdoCKSQN;
    /// <summary>
    /// Holds pos_chg_amt. The value passes through PubClass.FormatAmount both when it is shown and
    /// before it is stored.
    /// </summary>
    protected TextBox txtPosChgAmt;
    /// <summary>
    /// Filled with PubClass.FormatAmount(0) on first load; SaveData never reads it.
    /// </summary>
    protected Label lbPosChgNoLimitAmt;
    protected RadioButton rdoPosVipScanCodeY;
    protected RadioButton rdoPosVipScanCodeN;
    protected RadioButton rdoPromptOfInsufficientBalY;
    protected RadioButton rdoPromptOfInsufficientBalN;
    protected RadioButton rdOnlyMembersDebtsY;
    protected RadioButton rdOnlyMembersDebtsN;
    protected RadioButton rdNoJCEnterY;
    protected RadioButton rdNoJCEnterN;
    protected RadioButton rdJCTechEnterY;
    protected RadioButton rdJCTechEnterN;
    protected RadioButton rdoCombsplitItemnoJCY;
    protected RadioButton rdoCombsplitItemnoJCN;
    protected RadioButton rdOpenDrawerByPayWayY;
    protected RadioButton rdOpenDrawerByPayWayN;
    protected RadioButton rdPosCashierAllBranchUse_Y;
    protected RadioButton rdPosCashierAllBranchUse_N;
    protected CheckBox chkIsHead;
    protected RadioButton rdoQROpenApprove_Y;
    protected RadioButton rdoQROpenApprove_N;
    protected RadioButton rdoGWQSelect_Y;
    protected RadioButton rdoGWQSelect_N;
    protected RadioButton rdoDefaultAmount_Y;
    protected RadioButton rdoDefaultAmount_N;
    protected RadioButton rdoBankPayRequireCardNo_Y;
    protected RadioButton rdoBankPayRequireCardNo_N;
    protected RadioButton RadioSendBranchY;
    protected RadioButton RadioSendBranchN;
    /// <summary>
    /// Made visible on every request by Page_Load. Its radios hold pos_no_down_novalid, which is
    /// read with a default of "1".
    /// </summary>
    protected HtmlTableRow trOutGoods;
    protected RadioButton rdoOutGoods_Y;
    protected RadioButton rdoOutGoods_N;
    protected HtmlTableRow trCodeSearchLike;
    protected RadioButton rdoCodeSearchLike_Y;
    protected RadioButton rdoCodeSearchLike_N;
    protected HtmlTableRow trAlertRMBPay;
    protected RadioButton rdoAlertRMBPay_Y;
    protected RadioButton rdoAlertRMBPay_N;
    protected RadioButton rdoQHPwdY;
    protected RadioButton rdoQHPwdN;
    protected HtmlTableRow trQHCheckMode;
    protected RadioButton rdoQHCheckMode_Y;
    protected RadioButton rdoQHCheckMode_N;
    /// <summary>
    /// Holds pos_QHCode_ValidTime. GetData shows the stored text with "5" as the default, and
    /// SaveData replaces any value that does not come out as a positive integer with 5.
    /// </summary>
    protected TextBox txtQHCodeValidTime;
    /// <summary>
    /// Three-way choice for pos_QHCode_model with a crossed mapping: Model2 stands for "1", Model1
    /// for "2", and Model3 for "0" and for every other stored value.
    /// </summary>
    protected RadioButton rdoQHCodeModel1;
    protected RadioButton rdoQHCodeModel2;
    protected RadioButton rdoQHCodeModel3;
    protected HtmlTableRow trQHCheckModifyMobile;
    protected RadioButton rdoQHCheckModifyMobile_Y;
    protected RadioButton rdoQHCheckModifyMobile_N;
    protected RadioButton rdoLookCodeY;
    protected RadioButton rdoLookCodeN;
    protected RadioButton rdoAutoFillCodeY;
    protected RadioButton rdoAutoFillCodeN;
    protected RadioButton rdoOnlySearchLastOrder_Y;
    protected RadioButton rdoOnlySearchLastOrder_N;
    protected RadioButton rdoBanInputBatchSale_Y;
    protected RadioButton rdoBanInputBatchSale_N;
    protected RadioButton rdoRMBPayY;
    protected RadioButton rdoRMBPayN;
    protected RadioButton rdoPayCorrespond_Y;
    protected RadioButton rdoPayCorrespond_N;
    protected CheckBox cbNoTipsUnVip;
    protected RadioButton rdoNoUserGiftGroup_Y;
    protected RadioButton rdoNoUserGiftGroup_N;
    protected RadioButton rdoGiftOnlyUseOne_Y;
    protected RadioButton rdoGiftOnlyUseOne_N;
    /// <summary>
    /// Stored under pos_no_OnLineGiftNum as the trimmed raw text, and read with a default of "0".
    /// </summary>
    protected TextBox TxtOnlineGfitNum;
    protected RadioButton rdoToBeCancel_Y;
    protected RadioButton rdoToBeCancel_N;
    protected RadioButton rdoGiftQueryNoLimit_Y;
    protected RadioButton rdoGiftQueryNoLimit_N;
    protected RadioButton rdoVipSaleQueryAllY;
    protected RadioButton rdoVipSaleQueryAllN;
    protected RadioButton rdoAsyncTotY;
    protected RadioButton rdoAsyncTotN;
    protected RadioButton rdoCommonVipInputY;
    protected RadioButton rdoCommonVipInputN;
    protected RadioButton rdoICVipInputY;
    protected RadioButton rdoICVipInputN;
    protected RadioButton rdoReturnNotModSaleManY;
    protected RadioButton rdoReturnNotModSaleManN;
    protected RadioButton rdoFlowNoPrintNewTypeY;
    protected RadioButton rdoFlowNoPrintNewTypeN;
    protected RadioButton rdoPlusWelcomeTipsY;
    protected RadioButton rdoPlusWelcomeTipsN;
    protected RadioButton rdoPlusAuthenticationY;
    protected RadioButton rdoPlusAuthenticationN;
    protected RadioButton rdoSavPayUseSendBranchNoY;
    protected RadioButton rdoSavPayUseSendBranchNoN;
    protected RadioButton rdoSpecSendGiftFiterBrandY;
    protected RadioButton rdoSpecSendGiftFiterBrandN;
    protected RadioButton rdoPosReturnBySheetRmbTipY;
    protected RadioButton rdoPosReturnBySheetRmbTipN;
    protected RadioButton rdoPosSalePartItemNoStockCfY;
    protected RadioButton rdoPosSalePartItemNoStockCfN;
    protected RadioButton rdoCertPayNotSendY;
    protected RadioButton rdoCertPayNotSendN;
    protected RadioButton rdoMMSSourcePriceY;
    protected RadioButton rdoMMSSourcePriceN;
    protected RadioButton rdoMMSSourcePriceALLY;
    protected RadioButton rdoMMSSourcePriceALLN;
    protected RadioButton rdPosKZVipOffline_Y;
    protected RadioButton rdPosKZVipOffline_N;
    protected RadioButton rdPosKZVipStHid_Y;
    protected RadioButton rdPosKZVipStHid_N;
    /// <summary>
    /// Exclusive choice stored in kz_is_platpos: Plat means "1" and Pro means "0". Plat is the only
    /// state in which cbEnableSIXUNVIP is editable.
    /// </summary>
    protected RadioButton rdPosKZPlatform_Pro;
    protected RadioButton rdPosKZPlatform_Plat;
    /// <summary>
    /// Bound to pos_enable_jalvino_vip. GetData shows its stored value even while the box is
    /// disabled; choosing Pro clears it and choosing Plat ticks it.
    /// </summary>
    protected CheckBox cbEnableSIXUNVIP;
    protected CheckBox cbEnableKZYTH;
    protected HtmlTableRow trAutomaticGetbill;
    protected RadioButton rdoAutomaticGetbill_Y;
    protected RadioButton rdoAutomaticGetbill_N;
    /// <summary>
    /// txtJKAmtDown and txtJKAmtUp hold jk_down_amt and jk_up_amt. Each amount has a three-way
    /// radio set (N, Y, Y1), stored in jk_down_alert or jk_up_alert as "0", "1" or "2".
    /// </summary>
    protected TextBox txtJKAmtDown;
    protected RadioButton rdoJKAmtDownN;
    protected RadioButton rdoJKAmtDownY;
    protected RadioButton rdoJKAmtDownY1;
    protected TextBox txtJKAmtUp;
    protected RadioButton rdoJKAmtUpN;
    protected RadioButton rdoJKAmtUpY;
    protected RadioButton rdoJKAmtUpY1;
    protected RadioButton rdoJKAmtFsY;
    protected RadioButton rdoJKAmtFsN;
    /// <summary>
    /// HtmlInputRadioButton pairs for ChangeSalePrice and TakeGoods. GetData fills them and
    /// SaveData reads them only when isSetChangeSalePrice is true; otherwise their posted state is
    /// ignored.
    /// </summary>
    protected HtmlInputRadioButton ChangSalePriceY;
    protected HtmlInputRadioButton ChangSalePriceN;
    protected HtmlInputRadioButton TakeGoodsY;
    protected HtmlInputRadioButton TakeGoodsN;
    /// <summary>
    /// Server connection fields for the price-change feature. Name, port and database name come
    /// from stored keys, and the login name comes from the eShop connection string. The password
    /// box is never filled on load, and a blank password on save is replaced by the connection
    /// string's PASSWORD entry.
    /// </summary>
    protected HtmlInputText txtServerName;
    protected HtmlInputText txtServerPort;
    protected HtmlInputText txtServerLoginName;
    protected HtmlInputText txtServerLoginPassword;
    protected HtmlInputText txtDbName;
    /// <summary>
    /// Android promotion radios. The first pair is the root switch, and the four pairs after it are
    /// disabled and forced to N unless the root is Y, as ModifyAndroidCtrlsByRootSet applies.
    /// </summary>
    protected RadioButton rdoAndroidPromY;
    protected RadioButton rdoAndroidPromN;
    protected RadioButton rdoAndroidPromPlanY;
    protected RadioButton rdoAndroidPromPlanN;
    protected RadioButton rdoAndroidDiscountInPromY;
    protected RadioButton rdoAndroidDiscountInPromN;
    protected RadioButton rdoAndroidOnlyOneInSameRangeY;
    protected RadioButton rdoAndroidOnlyOneInSameRangeN;
    protected RadioButton rdoAndroidModifyQtyWhenSendY;
    protected RadioButton rdoAndroidModifyQtyWhenSendN;
    protected Button btnSave;
    protected Button Button2;

    /// <summary>
    /// 检测权限id列表
    /// </summary>
    private static List<string> SysList = new List<string>()
    { 
                "POS_SPEPRICE_SINGLE","POS_SPEPRICE_ALL","POS_SINGLE_SPEPRICE","POS_PRICE_NEW_ALL","POS_DIS_NEW_ALL",
                "ALL_PRC_ALOW_MINP","POS_VIP_DCT_ITEM","POS_SINGLE_AMT_REC","POS_ALL_AMT_REC","POS_DIS_ON_SOURCE","POS_AMT_ON_SOURCE",
                "POS_AMT_JOIN_FULL","POS_DCT_MAX","POS_NON_STOCK_ALERT","POS_NON_STOCK_SALE","POS_PRC_ZERO_SALE","POS_NEG_PRC_ALERT",
                  "POS_SALEMAN_INPUT","POS_P_SALEMAN_INPUT","POS_W_PROM_SALEID","POS_W_SALEMAN_INPUT","WX_NOT_ALL_BRANCH","QUICK_RECORD","POS_RI_OPEN_SELECT",
                "POS_RET_MORE","POS_RET_ONLY","RETURN_SALE_MAN_STOP","POS_RTN_WASH","POS_BACKITEM_CROSS","POS_REC_ACCTIME","IS_MODIFY_ACC_TIME","POS_PAY_ALL",
                "POS_TOT_ROLLBACK","POS_SALEVIPNO_INPUT","POS_VIPNO_INPUT","POS_KEY_INPUT","POS_KEY_INPUT_SAV","POS_VIP_ISLIKE", "POS_VIP_JZFIRST","POS_VIP_GZ_MSG","POS_VIPLIKE_RANGE","POS_SALE_MSG","POS_VIP_SAV",
                "POS_CHG_SAV","POS_GETNUM_GWJ","POS_CHECK_SHP","POS_RETURN_GIFT","POS_REG_APPROVE","POS_RETURN_BYSHEET","POS_ZJM_INPUT","POS_AUTO_SAVCARD",
                "POS_CJ_ACC_KEY","POS_QUERY_ITEM","POS_SCALQTY_MODIFY","POS_VIP_SALEMAN","VIP_BIND_SALEMAN","POS_SAVPAY_SAVRET",
                 "RET_AMT_TIPS","CHK_NO_MSG","POS_SCOREPAY_RET","POS_DETAIN_GOODS","JCQH_NO_POINT",
                "POS_VIP_DETAIN","POS_BRANCH_DETAIN","POS_JC_LIMIT_DAYS","POS_TX_YHHYQK","POS_TX_BBSRQK","POS_TX_YCQTXSJ","POS_JTJSZ","POS_YCTJ",
                "POS_SELECTMORECX","POS_PROMOTION_ODD","POS_GWQ_EFFECT","CHK_PLUS_LIMIT_ALL","POS_CAL_QTY","PROMOTION_NOACC",
                "POS_ACCPAY_FLAG","POS_CERTPAY_FLAG","POS_NOACC","POS_CASHIERBILL","POS_CUSTORDER_SAVRET","LIMIT_USE_CERT_NUM",
                "POS_TX_CKSQ","POS_CHG_AMT","POS_VIP_SCAN_CODE","POS_DZPRINT","SAVECD_PMP_INSUFFBAL","ONLY_MEMBERS_DEBTS","NO_JC_ENTER",
                "JC_TECH_ENTER","combsplit_itemno_jc","OPEN_DRAWER_BYPAYWAY", "CASHIER_ALL_USE","CHK_HEAD_SHARED","KZ_VIP_OFFLINE","KZ_VIP_ST_HID","KZ_IS_PLATPOS",
                "POS_ENABLE_JALVINO_VIP","POS_ENABLE_KZYTH","QR_OPEN_APPROVE","GWQ_SELECT","DEFAULT_AMOUNT","BANK_REQUIRE_CARDNO","SEND_TAX_INPUT","POS_NO_DOWN_NOVALID","POS_RMBPAY_ALERT","POS_QHCODE","POS_QHCHECK_MODIFY_MOBILE",
                "POS_ONLY_SEARCH_LAST_ORDER","POS_NON_INPUT_BATCH_SALE","POS_PAYWAY_OTHER","POS_PAY_VIP","POS_NO_USE_GIFTGROUP_RETURN",
                "POS_NO_GIFTTYPE_USEONE","MSG_TO_BE_CANCEL","GIFT_QUERY_NOLIMIT","POS_NO_ONLINEGIFTNUM","CODE_SEARCH_LIKE",
                "AUTOMATIC_GETBILL","DISCOUNT_BY_CUXIAO",
                "SET_USER_POP_COUPON","SET_USER_POP_SAVPAY", "SET_TOT_USE_SAVCARD","SET_USER_POP_COUPON_TIP", "SET_USER_POP_SAVPAY_TIP", "ASYNC_TOT",
                "COMMON_VIP_INPUT", "POS_QUERY_VIPSALE_ALL",
                "POS_RETURN_NOMOD_SALEMAN", "POS_FLOWNO_PRINT_TYPE", "POS_PLUS_WELCOME_TIPS", "POS_PLUS_AUTHENTICATION",
                "JK_DOWN_AMT", "JK_UP_AMT", "JK_DOWN_ALERT", "JK_UP_ALERT" ,"JK_AMT_FS",
                 "USE_PUB_ZKPROM","USE_PUB_PROMIF","POS_CX_MA_SEPCITEM","POS_ONE_FGMG","POS_CX_NUM_MODIFY",
                 "POS_SPECSAVPAY_FLAG","POS_ACOPAY_FLAG","pos_icvip_input","POS_SAV_USEBRANCHNO","pos_QHPwd","look_codemsg_jc",
                 "autofill_codemsg_jc","pos_saleman_more","all_dis_alow_minp","enable_hq_pos","SpecSendGift_BrandNo","new_pay_kezhi",
                 "SetChangeSalePrice","ChangeSalePrice","TakeGoods","ChangeSalePriceSN","ChangeSalePriceSP","ChangeSalePriceDBN","enable_acc_time","POS_RETURN_RMB_TIP","nlimit_luggege_byjm","nlimit_get_luggege",
                 "nlimit_luggege_jmd","pos_giftpart_return","onorder_not_all_branch","pos_QHCode_ValidTime"
                 ,"pos_sale_part_itemstock","pos_QHCode_model", "pos_certpay_notsend", "mms_to_source_price", "mms_to_source_price_all",
                 "pos_standard_non_stock_sale", "pos_batch_non_stock_sale", "pos_notips_unvip" };

    /// <summary>
    /// 页面加载方法 
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Recomputed on every request, postbacks included, because GetData below and SaveData (from
        // the click handler, which runs after Page_Load) read this field.
        isSetChangeSalePrice = _settingConverter.GetSystemValue("SetChangeSalePrice", "0") == "1";

        // Controls are filled from storage only on the first GET. On a postback Web Forms restores
        // them from the posted form, and calling GetData here would overwrite the user's choices
        // before the click handler reads them in SaveData.
        if (!IsPostBack)
        {
            AddCheckData();
            // Resets the Android root to N and disables and unchecks the four child pairs before
            // GetData runs. GetData then overwrites them from the saleSetting flags, so this call
            // must stay before it.
            InitAndroidCtrlsCheckStatus();
            GetData();
        }

        // Placed outside the IsPostBack block so that the script is registered on postback
        // responses as well, not only on the first load.
        if (isSetChangeSalePrice)
        {
            RegisterJs("$(\"#setChangeSalePrice\").css(\"display\", \"\");", this.Page);
        }

        // Compared with the string "true", not "1" as for most other keys. Any other stored value,
        // including "1", leaves the two divs untouched.
        if (_settingConverter.GetSystemValue("new_pay_kezhi", "false") == "true")
        {
            // removeAttr drops the whole inline style attribute from both divs, not only a display
            // rule.
            RegisterJs("$(\"#dvKezhiSetMaster\").removeAttr(\"style\");$(\"#dvKezhiSetDetail\").removeAttr(\"style\");", this.Page);
        }

        //调整页面大小
        BasePage.RegisterJs("SetDivHegith(0, '', 'divQuery');", this.Page);

        // Visible is set to true on every request, which overrides any Visible value declared for
        // this row.
        trOutGoods.Visible = true;
        //快速录单隐藏
        RegisterJs2("bqs", "$(\"#trQuickSheet\").css(\"display\",\"none\");", this.Page);
        //积分预警隐藏
        RegisterJs2("djq", "$(\"#trPromptOfInsufficientBal\").css(\"display\",\"none\");", this.Page);
        //快速录单允许审核
        RegisterJs2("qco", "$(\"#trQuickRecordOpenApprove\").css(\"display\",\"none\");", this.Page);
        // This runs after GetData on the first load. When enable_acc_time is "1" it re-enables
        // both rdoAccontTime radios, even where GetData disabled them because pos_rec_acctime was
        // on. It only ever enables; when the key is not "1" the radios keep whatever state GetData
        // or a handler gave them.
        if (_settingConverter.GetSystemValue("enable_acc_time", "0") == "1")
        {
            rdoAccontTimeY.Enabled = true;
            rdoAccontTimeN.Enabled = true;
        }


        this.tr2.Visible = true;


    }

    /// <summary>
    /// Tags a radio with an HTML attribute, data-id by default, whose value is the setting key as
    /// spelled in the GetSystemValue call beside it. The attribute is rendered with the control; it
    /// has no effect on how GetData or SaveData read and write the key.
    /// </summary>
    private void setAttribute(RadioButton control, string value, string key = "data-id")
    {
        control.Attributes.Add(key, value);
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    public void GetData()
    {
        // str is reused for several encoded keys below: pos_dct_max, pos_viplike_range,
        // pos_sale_msg and pos_QHCode_model.
        string str = string.Empty;
        //优惠过的商品允许单笔折扣/议价      
        setAttribute(rdoSpePriceSingleY, "pos_speprice_single");
        // The pattern for most pairs: Y is checked when the stored value equals "1", with the
        // second argument ("0" here) passed as the default, and N is set to the opposite so only
        // one of the two is checked.
        rdoSpePriceSingleY.Checked = _settingConverter.GetSystemValue("pos_speprice_single", "0") == "1" ? true : false;
        rdoSpePriceSingleN.Checked = !rdoSpePriceSingleY.Checked;

        //优惠过的商品允许整笔折扣/议价   
        setAttribute(rdoSpePriceAllY, "pos_speprice_all");
        rdoSpePriceAllY.Checked = _settingConverter.GetSystemValue("pos_speprice_all", "0") == "1" ? true : false;
        rdoSpePriceAllN.Checked = !rdoSpePriceAllY.Checked;

        //单笔议价不可低于最低折扣  
        setAttribute(rdoSingleSpePriceY, "pos_single_speprice");
        rdoSingleSpePriceY.Checked = _settingConverter.GetSystemValue("pos_single_speprice", "0") == "1" ? true : false;
        rdoSingleSpePriceN.Checked = !rdoSingleSpePriceY.Checked;

        //禁止议价的商品可整笔议价   
        setAttribute(rdoPriceNewAllY, "pos_price_new_all");
        rdoPriceNewAllY.Checked = _settingConverter.GetSystemValue("pos_price_new_all", "0") == "1" ? true : false;
        rdoPriceNewAllN.Checked = !rdoPriceNewAllY.Checked;

        //禁止议价的商品可整笔议价   
        setAttribute(rdoDisNewAllY, "pos_dis_new_all");
        rdoDisNewAllY.Checked = _settingConverter.GetSystemValue("pos_dis_new_all", "0") == "1" ? true : false;
        rdoDisNewAllN.Checked = !rdoDisNewAllY.Checked;

        //整单议价后价格是否允许低于最低售价  
        setAttribute(rdoAllPrcAlowMinY, "all_prc_alow_minp");
        // The default is "1" here, so with nothing stored Y is shown. The same applies to every
        // pair read with "1" as its second argument.
        rdoAllPrcAlowMinY.Checked = _settingConverter.GetSystemValue("all_prc_alow_minp", "1") == "1" ? true : false;
        rdoAllPrcAlowMinN.Checked = !rdoAllPrcAlowMinY.Checked;

        //整笔折扣后价格是否允许低于最低售价  
        setAttribute(rdoAllDiscountMinY, "all_dis_alow_minp");
        rdoAllDiscountMinY.Checked = _settingConverter.GetSystemValue("all_dis_alow_minp", "1") == "1" ? true : false;
        rdoAllDiscountMinN.Checked = !rdoAllDiscountMinY.Checked;

        //禁止折扣的商品可按会员折扣 
        setAttribute(rdoVipDctItemY, "pos_vip_dct_item");
        rdoVipDctItemY.Checked = _settingConverter.GetSystemValue("pos_vip_dct_item", "0") == "1" ? true : false;
        rdoVipDctItemN.Checked = !rdoVipDctItemY.Checked;

        //单笔议价/折扣可按金额折让      
        setAttribute(rdoSingleAmtReduceY, "pos_single_amt_rec");
        rdoSingleAmtReduceY.Checked = _settingConverter.GetSystemValue("pos_single_amt_rec", "0") == "1" ? true : false;
        rdoSingleAmtReduceN.Checked = !rdoSingleAmtReduceY.Checked;

        //整笔议价/折扣可按金额折让
        setAttribute(rdoAllAmtReduceY, "pos_all_amt_rec");
        rdoAllAmtReduceY.Checked = _settingConverter.GetSystemValue("pos_all_amt_rec", "0") == "1" ? true : false;
        rdoAllAmtReduceN.Checked = !rdoAllAmtReduceY.Checked;

        //手工打折是在原价基础上打折      
        setAttribute(rdoDisOnSourcePrcY, "pos_dis_on_source");
        rdoDisOnSourcePrcY.Checked = _settingConverter.GetSystemValue("pos_dis_on_source", "0") == "1" ? true : false;
        rdoDisOnSourcePrcN.Checked = !rdoDisOnSourcePrcY.Checked;

        //买满促销的买满金额按原价计算       
        setAttribute(rdoFullAmtOnSourceY, "pos_amt_on_source");
        rdoFullAmtOnSourceY.Checked = _settingConverter.GetSystemValue("pos_amt_on_source", "0") == "1" ? true : false;
        rdoFullAmtOnSourceN.Checked = !rdoFullAmtOnSourceY.Checked;

        //优惠过的商品参与买满促销       
        setAttribute(rdoSpePriceJoinFullY, "pos_amt_join_full");
        // Also read with default "1": with no stored value, the Y radio for pos_amt_join_full is
        // shown checked.
        rdoSpePriceJoinFullY.Checked = _settingConverter.GetSystemValue("pos_amt_join_full", "1") == "1" ? true : false;
        rdoSpePriceJoinFullN.Checked = !rdoSpePriceJoinFullY.Checked;

        //金额尾数处理方式
        str = _settingConverter.GetSystemValue("pos_dct_max", "0");
        // Only these six strings are copied into the list. Anything else, such as "0.2" or "0.50",
        // selects "0" instead. The filter matters because ListControl.SelectedValue throws when it
        // is set to a value that none of the list items holds.
        if (str == "0" || str == "1.0" || str == "0.1" || str == "0.5" || str == "0.05" || str == "0.9")
        {
            ddlMoneyType.SelectedValue = str;
        }
        else
        {
            ddlMoneyType.SelectedValue = "0";
        }

        //允许总部建立POS机  
        setAttribute(rdoHQPosY, "enable_hq_pos");
        rdoHQPosY.Checked = _settingConverter.GetSystemValue("enable_hq_pos", "0") == "1" ? true : false;
        rdoHQPosN.Checked = !rdoHQPosY.Checked;

        //销售零(负)库存商品时提示       
        setAttribute(rdoStoteTipY, "pos_non_stock_alert");
        rdoStoteTipY.Checked = _settingConverter.GetSystemValue("pos_non_stock_alert", "0") == "1" ? true : false;
        rdoStoteTipN.Checked = !rdoStoteTipY.Checked;

        //销售零(负)库存商品 
        setAttribute(rdoStoteSaleY, "pos_non_stock_sale");
        // Inverted pair: the stored "1" means selling at zero or negative stock is forbidden, so
        // it checks N, and Y is set to the opposite. With the default "1", a store with nothing
        // saved shows N. SaveData writes "1" when N is checked, which keeps the same meaning.
        rdoStoteSaleN.Checked = _settingConverter.GetSystemValue("pos_non_stock_sale", "1") == "1" ? true : false;
        rdoStoteSaleY.Checked = !rdoStoteSaleN.Checked;
        // The two item-type boxes are read from storage only while selling is allowed. Otherwise
        // they are not loaded and are only disabled, which matches what
        // rdoStoteSale_N_CheckedChanged does on postback.
        if (rdoStoteSaleY.Checked)
        {
            //标准商品销售零(负)库存商品
            cbStandardItems.Checked = _settingConverter.GetSystemValue("pos_standard_non_stock_sale", "1") == "1" ? true : false;
            //批次品销售零(负)库存商品
            cbBatchItems.Checked = _settingConverter.GetSystemValue("pos_batch_non_stock_sale", "1") == "1" ? true : false;
        }
        else
        {
            cbStandardItems.Enabled = false;
            cbBatchItems.Enabled = false;
        }

        //销售单价为零的商品 
        setAttribute(rdoPriceZeroY, "pos_prc_zero_sale");
        rdoPriceZeroY.Checked = _settingConverter.GetSystemValue("pos_prc_zero_sale", "0") == "1" ? true : false;
        rdoPriceZeroN.Checked = !rdoPriceZeroY.Checked;

        //单笔议价/折扣后单价低于进价提示    
        setAttribute(rdoRetPrcAlertY, "pos_neg_prc_alert");
        rdoRetPrcAlertY.Checked = _settingConverter.GetSystemValue("pos_neg_prc_alert", "0") == "1" ? true : false;
        rdoRetPrcAlertN.Checked = !rdoRetPrcAlertY.Checked;

        //每单必须输入营业员     
        setAttribute(rdoSaleManInputY, "pos_saleman_input");
        rdoSaleManInputY.Checked = _settingConverter.GetSystemValue("pos_saleman_input", "0") == "1" ? true : false;
        rdoSaleManInputN.Checked = !rdoSaleManInputY.Checked;

        //项目储值消费每单必须输入营业员     
        setAttribute(rdoTendSaleManInputY, "pos_p_saleman_input");
        rdoTendSaleManInputY.Checked = _settingConverter.GetSystemValue("pos_p_saleman_input", "0") == "1" ? true : false;
        rdoTendSaleManInputN.Checked = !rdoTendSaleManInputY.Checked;

        //微订单营业员取商品推广所属营销员     
        setAttribute(rdoWOrderPromoteSaleIdY, "pos_w_prom_saleid");
        // Default "1": with nothing stored, pos_w_prom_saleid shows Y.
        rdoWOrderPromoteSaleIdY.Checked = _settingConverter.GetSystemValue("pos_w_prom_saleid", "1") == "1" ? true : false;
        rdoWOrderPromoteSaleIdN.Checked = !rdoWOrderPromoteSaleIdY.Checked;

        //微订单营业员取会员档案营业员   
        setAttribute(rdoWOrderSaleManInputY, "pos_w_saleman_input");
        rdoWOrderSaleManInputY.Checked = _settingConverter.GetSystemValue("pos_w_saleman_input", "0") == "1" ? true : false;
        rdoWOrderSaleManInputN.Checked = !rdoWOrderSaleManInputY.Checked;

        //微订单不允许跨店核销    
        setAttribute(rdoWXNotAllBranchY, "wx_not_all_branch");
        rdoWXNotAllBranchY.Checked = _settingConverter.GetSystemValue("wx_not_all_branch", "0") == "1" ? true : false;
        rdoWXNotAllBranchN.Checked = !rdoWXNotAllBranchY.Checked;

        //线上积分订单不允许跨店核销    
        setAttribute(rdoOnlineOrderBranchY, "onorder_not_all_branch");
        // Default "1": with nothing stored, onorder_not_all_branch shows Y.
        rdoOnlineOrderBranchY.Checked = _settingConverter.GetSystemValue("onorder_not_all_branch", "1") == "1" ? true : false;
        rdoOnlineOrderBranchN.Checked = !rdoOnlineOrderBranchY.Checked;

        //快速录单        
        setAttribute(rdoQuickSheetY, "quick_record");
        rdoQuickSheetY.Checked = _settingConverter.GetSystemValue("quick_record", "0") == "1" ? true : false;
        rdoQuickSheetN.Checked = !rdoQuickSheetY.Checked;

        //前台销售支持一单多营业员     
        rdoMoreSaleManY.Checked = _settingConverter.GetSystemValue("pos_saleman_more", "0") == "1" ? true : false;
        rdoMoreSaleManN.Checked = !rdoMoreSaleManY.Checked;

        //按单退货时，弹出选择商品窗口    
        setAttribute(rdoExitSheetY, "pos_ri_open_select");
        // Default "1" for pos_ri_open_select, so the item-selection window shows as on when
        // nothing is stored.
        rdoExitSheetY.Checked = _settingConverter.GetSystemValue("pos_ri_open_select", "1") == "1" ? true : false;
        rdoExitSheetN.Checked = !rdoExitSheetY.Checked;

        //按单退货时，一单允许多次退货   
        rdoAllExitY.Checked = _settingConverter.GetSystemValue("pos_ret_more", "1") == "1" ? true : false;
        rdoAllExitN.Checked = !rdoAllExitY.Checked;

        //按单退货时，只能退该单商品  
        setAttribute(rdoExitOnlyY, "pos_ret_only");
        // Default "1" for pos_ret_only as well.
        rdoExitOnlyY.Checked = _settingConverter.GetSystemValue("pos_ret_only", "1") == "1" ? true : false;
        rdoExitOnlyN.Checked = !rdoExitOnlyY.Checked;

        //按单退货时，若原单营业员禁用取当前营业员         
        rdoSaleManStopY.Checked = _settingConverter.GetSystemValue("return_sale_man_stop", "0") == "1" ? true : false;
        rdoSaleManStopN.Checked = !rdoSaleManStopY.Checked;

        //淘汰商品允许退货    
        setAttribute(rdoReturnWashY, "pos_rtn_wash");
        // Default "1": with nothing stored, pos_rtn_wash shows Y.
        rdoReturnWashY.Checked = _settingConverter.GetSystemValue("pos_rtn_wash", "1") == "1" ? true : false;
        rdoReturnWashN.Checked = !rdoReturnWashY.Checked;

        //允许跨门店退货   
        setAttribute(rdoBackitemCrossY, "pos_backitem_cross");
        rdoBackitemCrossY.Checked = _settingConverter.GetSystemValue("pos_backitem_cross", "0") == "1" ? true : false;
        rdoBackitemCrossN.Checked = !rdoBackitemCrossY.Checked;

        //前台收银对账记录对账记录为前台对账时的时间，不是帐套时间//此功能启用后，“前台收银启用往日对账”和“前台收银允许修改对账时间”需要禁用       
        rdorRecAcctimeY.Checked = _settingConverter.GetSystemValue("pos_rec_acctime", "0") == "1" ? true : false;
        rdorRecAcctimeN.Checked = !rdorRecAcctimeY.Checked;
        if (rdorRecAcctimeY.Checked)
        {
            // The stored is_modify_acc_time value is ignored on this branch, and SaveData writes
            // "0" for it because N is checked. Page_Load can still re-enable these radios
            // afterwards when enable_acc_time is "1".
            rdoAccontTimeY.Checked = false;
            rdoAccontTimeN.Checked = true;
            rdoAccontTimeY.Enabled = false;
            rdoAccontTimeN.Enabled = false;
            rdoDZPrintY.Checked = _settingConverter.GetSystemValue("pos_dzprint", "0") == "1" ? true : false;
            rdoDZPrintN.Checked = !rdoDZPrintY.Checked;
        }
        else
        {

            rdoAccontTimeY.Checked = _settingConverter.GetSystemValue("is_modify_acc_time", "0") == "1" ? true : false;
            rdoAccontTimeN.Checked = !rdoAccontTimeY.Checked;
            rdoAccontTimeY.Enabled = true;
            rdoAccontTimeN.Enabled = true;

            // Forced to N even if pos_dzprint holds "1", so the next save writes "0" for it.
            rdoDZPrintY.Checked = false;
            rdoDZPrintN.Checked = true;
            rdoDZPrintY.Enabled = false;
            rdoDZPrintN.Enabled = false;
        }

        //按‘人民币’键付全款    
        setAttribute(rdoRmbPayAllY, "pos_pay_all");
        rdoRmbPayAllY.Checked = _settingConverter.GetSystemValue("pos_pay_all", "0") == "1" ? true : false;
        rdoRmbPayAllN.Checked = !rdoRmbPayAllY.Checked;

        //按'结算键'恢复销售状态   
        setAttribute(rdoTotRollBackY, "pos_tot_rollback");
        rdoTotRollBackY.Checked = _settingConverter.GetSystemValue("pos_tot_rollback", "0") == "1" ? true : false;
        rdoTotRollBackN.Checked = !rdoTotRollBackY.Checked;

        //每单必须使用会员卡     
        setAttribute(rdoVipNoInputY, "pos_vipno_input");
        rdoVipNoInputY.Checked = _settingConverter.GetSystemValue("pos_vipno_input", "0") == "1" ? true : false;
        rdoVipNoInputN.Checked = !rdoVipNoInputY.Checked;

        //销售单每单必须使用会员卡现在改为销售营业员前缀       
        setAttribute(rdoSaleVipNoInputY, "pos_salevipno_input");
        // pos_salevipno_input is stored as "<flag>/<mode>", for example "1/2". Only the first
        // character decides Y here, through StartsWith("1"), and the default "0/1" shows N.
        rdoSaleVipNoInputY.Checked = _settingConverter.GetSystemValue("pos_salevipno_input", "0/1").StartsWith("1");
        rdoSaleVipNoInputN.Checked = !rdoSaleVipNoInputY.Checked;
        // Called with null arguments to apply the enabled and checked rules for the two auto
        // checkboxes. It must run before the check below, because it resets them to "JalviNo on,
        // KZ off", which the "/2" mode then overrides.
        SaleVipNoInput_CheckedChanged(null, null);
        // With the rule on and a stored mode such as "1/2", EndsWith("/2") switches the ticks to
        // KZ, while "1/1" keeps JalviNo. With the rule off the mode is not consulted, and the
        // fixed state set by the handler stands.
        if (rdoSaleVipNoInputY.Checked)
        {
            // Mode "2" selects the KZ option. Any other suffix leaves the JalviNo option that the
            // handler already ticked.
            if (_settingConverter.GetSystemValue("pos_salevipno_input", "0/1").EndsWith("/2"))
            {
                ckbSaleVipAutoKZ.Checked = true;
                ckbSaleVipAutoJalviNo.Checked = false;
            }
        }

        //禁止键盘输入会员号   
        setAttribute(rdoVipNoY, "pos_key_input");
        // Inverted pair: Y (keyboard input forbidden) is checked when the stored value is "0",
        // which is also the default. SaveData writes "0" for Y and "1" for N.
        rdoVipNoY.Checked = _settingConverter.GetSystemValue("pos_key_input", "0") == "0" ? true : false;
        rdoVipNoN.Checked = !rdoVipNoY.Checked;

        //禁止键盘输入储值卡号    
        setAttribute(rdoChuzhiNoY, "pos_key_input_sav");
        // Same inversion for stored-value card numbers: "0", or no stored value, checks Y.
        rdoChuzhiNoY.Checked = _settingConverter.GetSystemValue("pos_key_input_sav", "0") == "0" ? true : false;
        rdoChuzhiNoN.Checked = !rdoChuzhiNoY.Checked;

        //输入会员号允许模糊查询         
        setAttribute(rdoIsLikeY, "pos_vip_IsLike");
        // Inverted, with default "1": Y is checked only when "0" is stored, so a store with
        // nothing saved shows N. SaveData writes "0" for Y to match.
        rdoIsLikeY.Checked = _settingConverter.GetSystemValue("pos_vip_IsLike", "1") == "0" ? true : false;
        rdoIsLikeN.Checked = !rdoIsLikeY.Checked;

        //前台输入会员号优先精准匹配
        setAttribute(rdoVipJZFirstY, "pos_vip_jzfirst");
        // Equals("1") gives the same result as the ternary used elsewhere. The default "1" shows Y
        // when nothing is stored.
        rdoVipJZFirstY.Checked = _settingConverter.GetSystemValue("pos_vip_jzfirst", "1").Equals("1");
        rdoVipJZFirstN.Checked = !rdoVipJZFirstY.Checked;
        

        //输入会员后，挂单未使用完的小票提示      
        setAttribute(rdoVipMsgGZY, "pos_vip_gz_msg");
        rdoVipMsgGZY.Checked = _settingConverter.GetSystemValue("pos_vip_gz_msg", "0") == "1" ? true : false;
        rdoVipMsgGZN.Checked = !rdoVipMsgGZY.Checked;

        //输入会员号允许模糊查询范围    
        str = _settingConverter.GetSystemValue("pos_viplike_range", "0|0|1|0|0|0");
        // pos_viplike_range holds six '|'-separated flags, default "0|0|1|0|0|0". A position is
        // checked only if it is present, non-empty and equal to "1". A short value such as "1|0"
        // ticks card ID, unticks card number, and leaves the remaining positions to their
        // fallbacks below.
        string[] result = str.Split('|');

        //卡号
        if (result.Length > 0 && !string.IsNullOrEmpty(result[0]))
        {
            chkCardID.Checked = result[0] == "1" ? true : false;
        }
        else
        {
            chkCardID.Checked = false;
        }

        //实体卡号
        if (result.Length > 1 && !string.IsNullOrEmpty(result[1]))
        {
            chkCardNo.Checked = result[1] == "1" ? true : false;
        }
        else
        {
            chkCardNo.Checked = false;
        }

        //手机
        if (result.Length > 2 && !string.IsNullOrEmpty(result[2]))
        {
            chkMobile.Checked = result[2] == "1" ? true : false;
        }
        else
        {
            // Mobile is the only position where a missing or empty value ticks the box, matching
            // the "1" in the third position of the default string.
            chkMobile.Checked = true;
        }

        //电话
        if (result.Length > 3 && !string.IsNullOrEmpty(result[3]))
        {
            chkTel.Checked = result[3] == "1" ? true : false;
        }
        else
        {
            chkTel.Checked = false;
        }

        //会员姓名
        if (result.Length > 4 && !string.IsNullOrEmpty(result[4]))
        {
            chkVipName.Checked = result[4] == "1" ? true : false;
        }
        else
        {
            chkVipName.Checked = false;
        }

        //助记码
        if (result.Length > 5 && !string.IsNullOrEmpty(result[5]))
        {
            chkVipZJM.Checked = result[5] == "1" ? true : false;
        }
        else
        {
            chkVipZJM.Checked = false;

        }

        //销售会员提示自定义     
        str = _settingConverter.GetSystemValue("pos_sale_msg", "1,2,3,4,5,6,7,8,9,10");
        // pos_sale_msg has ten comma-separated positions, one per checkbox and text-box pair, with
        // default "1,2,...,10". A non-empty entry ticks its box and fills its text with the part
        // after any '/'. An empty or missing entry unticks the box and shows the position number
        // instead.
        string[] rvs = str.Split(',');
        // Holds the start index returned by GetPosSaleMsgSubStringIndex; it is reassigned for each
        // non-empty position.
        int indexfirst = 0;
        if (rvs.Length > 0 && !string.IsNullOrEmpty(rvs[0]))
        {
            chkCard_Id.Checked = true;
            // For example, an entry "x/3" gives index 2, so txtnum1 shows "3"; an entry "4" has no
            // slash, gives 0, and shows "4". SaveData writes back only the box text, so any part
            // before the slash is not kept after a save.
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[0]);
            txtnum1.Text = rvs[0].Substring(indexfirst);
        }
        else
        {
            chkCard_Id.Checked = false;
            // Shows the position number. This is also what SaveData writes if the box is later
            // ticked and its text is left empty.
            txtnum1.Text = "1";
        }

        if (rvs.Length > 1 && !string.IsNullOrEmpty(rvs[1]))
        {
            chkVip_Name.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[1]);
            txtnum2.Text = rvs[1].Substring(indexfirst);
        }
        else
        {
            chkVip_Name.Checked = false;
            txtnum2.Text = "2";
        }

        if (rvs.Length > 2 && !string.IsNullOrEmpty(rvs[2]))
        {
            chkLevel.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[2]);
            txtnum3.Text = rvs[2].Substring(indexfirst);
        }
        else
        {
            chkLevel.Checked = false;
            txtnum3.Text = "3";
        }

        if (rvs.Length > 3 && !string.IsNullOrEmpty(rvs[3]))
        {
            chkPhone.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[3]);
            txtnum4.Text = rvs[3].Substring(indexfirst);
        }
        else
        {
            chkPhone.Checked = false;
            txtnum4.Text = "4";
        }

        if (rvs.Length > 4 && !string.IsNullOrEmpty(rvs[4]))
        {
            chkBirthday.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[4]);
            txtnum5.Text = rvs[4].Substring(indexfirst);
        }
        else
        {
            chkBirthday.Checked = false;
            txtnum5.Text = "5";
        }

        if (rvs.Length > 5 && !string.IsNullOrEmpty(rvs[5]))
        {
            chkScore.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[5]);
            txtnum6.Text = rvs[5].Substring(indexfirst);
        }
        else
        {
            chkScore.Checked = false;
            txtnum6.Text = "6";
        }

        if (rvs.Length > 6 && !string.IsNullOrEmpty(rvs[6]))
        {
            chkUsedate.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[6]);
            txtnum7.Text = rvs[6].Substring(indexfirst);
        }
        else
        {
            chkUsedate.Checked = false;
            txtnum7.Text = "7";
        }

        if (rvs.Length > 7 && !string.IsNullOrEmpty(rvs[7]))
        {
            chkMemo.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[7]);
            txtnum8.Text = rvs[7].Substring(indexfirst);
        }
        else
        {
            chkMemo.Checked = false;
            txtnum8.Text = "8";
        }

        if (rvs.Length > 8 && !string.IsNullOrEmpty(rvs[8]))
        {
            chkBranch_No.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[8]);
            txtnum9.Text = rvs[8].Substring(indexfirst);
        }
        else
        {
            chkBranch_No.Checked = false;
            txtnum9.Text = "9";
        }

        if (rvs.Length > 9 && !string.IsNullOrEmpty(rvs[9]))
        {
            chkSaleMan.Checked = true;
            indexfirst = GetPosSaleMsgSubStringIndex(rvs[9]);
            txtnum10.Text = rvs[9].Substring(indexfirst);
        }
        else
        {
            chkSaleMan.Checked = false;
            // Last position. If fewer than ten entries are stored, this branch unticks chkSaleMan
            // and shows "10".
            txtnum10.Text = "10"; 
        }



        //前台会员卡和储值卡同时使用  
        //维护页面上储值卡的信息

        setAttribute(rdoVipSavSameY, "pos_vip_sav");
        // Default "1": with nothing stored, pos_vip_sav shows Y.
        rdoVipSavSameY.Checked = _settingConverter.GetSystemValue("pos_vip_sav", "1") == "1" ? true : false;
        rdoVipSavSameN.Checked = !rdoVipSavSameY.Checked;

        //前台找零金额记录 
        setAttribute(rdoPosChgSavY, "pos_chg_sav"); 
        rdoPosChgSavY.Checked = _settingConverter.GetSystemValue("pos_chg_sav", "0") == "1" ? true : false;
        rdoPosChgSavN.Checked = !rdoPosChgSavY.Checked;
        //购物券付款找零      
        setAttribute(rdoShpPayChgY, "pos_getnum_gwj");
        rdoShpPayChgY.Checked = _settingConverter.GetSystemValue("pos_getnum_gwj", "0") == "1" ? true : false;
        rdoShpPayChgN.Checked = !rdoShpPayChgY.Checked;
       


        //按单退货时默认退回礼券（如有礼券）    
        setAttribute(rdoReturnGiftCertY, "pos_return_gift"); 
        // Default "1" for pos_return_gift.
        rdoReturnGiftCertY.Checked = _settingConverter.GetSystemValue("pos_return_gift", "1") == "1" ? true : false;
        rdoReturnGiftCertN.Checked = !rdoReturnGiftCertY.Checked;

        //按单退货原单存在礼券付款时,可以部分退货     
        setAttribute(rdoGiftPartReturnY, "pos_giftpart_return");
        rdoGiftPartReturnY.Checked = _settingConverter.GetSystemValue("pos_giftpart_return", "0") == "1" ? true : false;
        rdoGiftPartReturnN.Checked = !rdoGiftPartReturnY.Checked;

        //前台注册增加审核功能         
        setAttribute(rdosPosApproveY, "pos_reg_approve"); 
        rdosPosApproveY.Checked = _settingConverter.GetSystemValue("pos_reg_approve", "0") == "1" ? true : false;
        rdosPosApproveN.Checked = !rdosPosApproveY.Checked;

        //仅只支持按单退货    
        setAttribute(rdReturnBySheetY, "pos_return_bysheet");
        rdReturnBySheetY.Checked = _settingConverter.GetSystemValue("pos_return_bysheet", "0") == "1" ? true : false;
        rdReturnBySheetN.Checked = !rdReturnBySheetY.Checked;

        //前台支持助记码销售  
        setAttribute(rdosZJMY, "pos_zjm_input");
        rdosZJMY.Checked = _settingConverter.GetSystemValue("pos_zjm_input", "0") == "1" ? true : false;
        rdosZJMN.Checked = !rdosZJMY.Checked;

        //前台会员卡自动带出储值卡     
        setAttribute(rdoAutoCardY, "pos_auto_savcard");
        // Default "1": with nothing stored, pos_auto_savcard shows Y. When automatic stored-value
        // payment is on, rdoSetUserPopSavPayWhenPay_CheckedChanged, called further down, overrides
        // this pair to N and locks it.
        rdoAutoCardY.Checked = _settingConverter.GetSystemValue("pos_auto_savcard", "1").Equals("1");
        rdoAutoCardN.Checked = !rdoAutoCardY.Checked;

        //前台会员冲减积分禁止键盘输入会员号  
        setAttribute(rdoCjAccKeyY, "pos_cj_acc_key");
        rdoCjAccKeyY.Checked = _settingConverter.GetSystemValue("pos_cj_acc_key", "0").Equals("1");
        rdoCjAccKeyN.Checked = !rdoCjAccKeyY.Checked;

        //前台销售商品编码入录禁止模糊查询    
        setAttribute(rdoSaleKeyY, "pos_query_item");
        rdoSaleKeyY.Checked = _settingConverter.GetSystemValue("pos_query_item", "0") == "1" ? true : false;
        rdoSaleKeyN.Checked = !rdoSaleKeyY.Checked;

        //【前台销售计重商品允许改数量】
        setAttribute(rdoScalQtyModifyY, "pos_scalqty_modify");
        rdoScalQtyModifyY.Checked = _settingConverter.GetSystemValue("pos_scalqty_modify", "0") == "1" ? true : false;
        rdoScalQtyModifyN.Checked = !rdoScalQtyModifyY.Checked;

        //【前台会员消费使用会员自身默认营业员】
        setAttribute(rdoVipPosSalemanY, "pos_vip_saleman");
        rdoVipPosSalemanY.Checked = _settingConverter.GetSystemValue("pos_vip_saleman", "0") == "1" ? true : false;
        rdoVipPosSalemanN.Checked = !rdoVipPosSalemanY.Checked;

        //【会员自动绑定】
        setAttribute(rdoVipBindSaleManY, "vip_bind_saleman");
        rdoVipBindSaleManY.Checked = _settingConverter.GetSystemValue("vip_bind_saleman", "0") == "1" ? true : false;
        rdoVipBindSaleManN.Checked = !rdoVipBindSaleManY.Checked;

        //【按单退货时，如含储值卡付款则默认退回储值卡】
        setAttribute(rdoSavPaySavReturnY, "pos_savpay_savRet");
        rdoSavPaySavReturnY.Checked = _settingConverter.GetSystemValue("pos_savpay_savRet", "0") == "1" ? true : false;
        rdoSavPaySavReturnN.Checked = !rdoSavPaySavReturnY.Checked;

        //按单退货付款消息提示  
        setAttribute(rdoReturnAmtTips_Y, "ret_amt_tips");
        // Default "1" for ret_amt_tips.
        rdoReturnAmtTips_Y.Checked = _settingConverter.GetSystemValue("ret_amt_tips", "1") == "1" ? true : false;
        rdoReturnAmtTips_N.Checked = !rdoReturnAmtTips_Y.Checked;

        //不显示消息提醒    
        chkNoMsg.Checked = _settingConverter.GetSystemValue("chk_no_msg", "0") == "1" ? true : false;

        //【按单退货时，如含积分付款则默认退回积分】
        setAttribute(rdoScorePayRetY, "pos_scorepay_Ret");
        rdoScorePayRetY.Checked = _settingConverter.GetSystemValue("pos_scorepay_Ret", "0") == "1" ? true : false;
        rdoScorePayRetN.Checked = !rdoScorePayRetY.Checked;

        //【寄存取货，欠款扣货】
        setAttribute(rdoDetainGoodsY, "pos_detain_goods");
        rdoDetainGoodsY.Checked = _settingConverter.GetSystemValue("pos_detain_goods", "0") == "1" ? true : false;
        rdoDetainGoodsN.Checked = !rdoDetainGoodsY.Checked;

        //【寄存取货不能输入小数】
        setAttribute(rdoJCNoPointY, "jcqh_no_point");
        rdoJCNoPointY.Checked = _settingConverter.GetSystemValue("jcqh_no_point", "0") == "1" ? true : false;
        rdoJCNoPointN.Checked = !rdoJCNoPointY.Checked;

        //【只允许会员使用寄存功能】
        setAttribute(rhoOblyVIPUseJCY, "pos_vip_detain");
        rhoOblyVIPUseJCY.Checked = _settingConverter.GetSystemValue("pos_vip_detain", "0") == "1" ? true : false;
        rhoOblyVIPUseJCN.Checked = !rhoOblyVIPUseJCY.Checked;

        //【禁止跨店寄存】
        setAttribute(rhoOnlyBranchUseJCY, "pos_branch_detain");
        rhoOnlyBranchUseJCY.Checked = _settingConverter.GetSystemValue("pos_branch_detain", "0") == "1" ? true : false;
        rhoOnlyBranchUseJCN.Checked = !rhoOnlyBranchUseJCY.Checked;

        // pos_jc_limit_days is "0" when off and "1/<days>" when on, for example "1/30". Any other
        // non-empty value also counts as on.
        string getValue = _settingConverter.GetSystemValue("pos_jc_limit_days", "0");
        if (!getValue.Equals("0") && !string.IsNullOrEmpty(getValue))
        {
            rdoJCLimitDaysY.Checked = true;
            rdoJCLimitDaysN.Checked = false;
            // With a slash, the text after the first '/' is the day count, so "1/30" shows 30.
            // Without a slash, for example a bare "1", the box is enabled but left empty, and
            // SaveData refuses to save Y with an empty box.
            if (getValue.IndexOf('/') > -1)
            {
                string[] durationData = getValue.Split('/');
                JCLimitDays.Text = durationData[1];
                JCLimitDays.Enabled = true;
            }
            else
            {
                JCLimitDays.Text = "";
                JCLimitDays.Enabled = true;
            }
        }
        else
        {
            // Both "0" and an empty stored value end here with an empty day box.
            rdoJCLimitDaysY.Checked = false;
            JCLimitDays.Text = "";
        }

        //【前台提醒孕妇怀孕情况】
        setAttribute(rdoYFHYQKY, "pos_tx_yhhyqk");
        rdoYFHYQKY.Checked = _settingConverter.GetSystemValue("pos_tx_yhhyqk", "0") == "1" ? true : false;
        rdoYFHYQKN.Checked = !rdoYFHYQKY.Checked;

        //【前台提醒宝宝生日情况】
        setAttribute(rdoBBSRQKY, "pos_tx_bbsrqk");
        rdoBBSRQKY.Checked = _settingConverter.GetSystemValue("pos_tx_bbsrqk", "0") == "1" ? true : false;
        rdoBBSRQKN.Checked = !rdoBBSRQKY.Checked;

        //【孕妇预产期提醒时间】
        txtYCQTXSJ.Text = _settingConverter.GetSystemValue("pos_tx_ycqtxsj", "");

        //【件数折按照N数N折计算(阶梯折)】
        setAttribute(rdoSaleJszY, "pos_jtjsz");
        rdoSaleJszY.Checked = _settingConverter.GetSystemValue("pos_jtjsz", "0") == "1" ? true : false;
        rdoSaleJszN.Checked = !rdoSaleJszY.Checked;

        //【促销优惠过的商品可参与条件组合促销】
        setAttribute(radYCTJY, "pos_yctj");
        radYCTJY.Checked = _settingConverter.GetSystemValue("pos_yctj", "0") == "1" ? true : false;
        radYCTJN.Checked = !radYCTJY.Checked;

        //【前台促销方案允许多选】
        setAttribute(radSelectMoreCXY, "pos_selectmorecx");
        radSelectMoreCXY.Checked = _settingConverter.GetSystemValue("pos_selectmorecx", "0") == "1" ? true : false;
        radSelectMoreCXN.Checked = !radSelectMoreCXY.Checked;

        //【偶数特价促销中的奇数部分按照原售价进行销售】
        setAttribute(radPromotionOddOnSaleOn, "pos_promotion_odd");
        radPromotionOddOnSaleOn.Checked = _settingConverter.GetSystemValue("pos_promotion_odd", "0") == "1" ? true : false;
        radPromotionOddOnSaleOff.Checked = !radPromotionOddOnSaleOn.Checked;

        //【本次消费赠送礼券立即生效】
        setAttribute(radSendGWQeffectY, "pos_GWQ_effect");
        radSendGWQeffectY.Checked = _settingConverter.GetSystemValue("pos_GWQ_effect", "0") == "1" ? true : false;
        radSendGWQeffectN.Checked = !radSendGWQeffectY.Checked;

        //【PLUS会员输入商品检测PLUS限额】
        setAttribute(rdoCheckPlusLimitY, "chk_plus_limit_all");
        // Default "1" for chk_plus_limit_all.
        rdoCheckPlusLimitY.Checked = _settingConverter.GetSystemValue("chk_plus_limit_all", "1") == "1" ? true : false;
        rdoCheckPlusLimitN.Checked = !rdoCheckPlusLimitY.Checked;

        //【前台13位金额码可享受直接特价】
        setAttribute(rdoPosCalQtyY, "pos_cal_qty");
        rdoPosCalQtyY.Checked = _settingConverter.GetSystemValue("pos_cal_qty", "0") == "1" ? true : false;
        rdoPosCalQtyN.Checked = !rdoPosCalQtyY.Checked;

        //【促销方案不积分时整单不享受积分】
        setAttribute(radPromotionNoAccY, "promotion_noacc");
        // Default "1" for promotion_noacc.
        radPromotionNoAccY.Checked = _settingConverter.GetSystemValue("promotion_noacc", "1") == "1" ? true : false;
        radPromotionNoAccN.Checked = !radPromotionNoAccY.Checked;

        //【销售单据积分付款后整单不享受积分】
        setAttribute(radVipAccPayFlagY, "pos_accpay_flag");
        radVipAccPayFlagY.Checked = _settingConverter.GetSystemValue("pos_accpay_flag", "0") == "1" ? true : false;
        radVipAccPayFlagN.Checked = !radVipAccPayFlagY.Checked;

        setAttribute(rdoAcoPayY,"pos_acopay_flag");
        rdoAcoPayY.Checked = _settingConverter.GetSystemValue("pos_acopay_flag", "0") == "1" ? true : false;
        rdoAcoPayN.Checked = !rdoAcoPayY.Checked;

        //【销售单据礼券付款后整单不享受积分】
        setAttribute(radCertAccPayFlagY, "pos_certpay_flag");
        radCertAccPayFlagY.Checked = _settingConverter.GetSystemValue("pos_certpay_flag", "0") == "1" ? true : false;
        radCertAccPayFlagN.Checked = !radCertAccPayFlagY.Checked;

        //【销售单据整单不享受积分】
        setAttribute(radPosSaleNoAccY,"pos_noacc");
        radPosSaleNoAccY.Checked = _settingConverter.GetSystemValue("pos_noacc", "0") == "1" ? true : false;
        radPosSaleNoAccN.Checked = !radPosSaleNoAccY.Checked;

        //【前台专项储值付款后整单不享受积分】 
        setAttribute(rdoAccSpecSavY,"pos_specsavpay_flag");
        rdoAccSpecSavY.Checked = _settingConverter.GetSystemValue("pos_specsavpay_flag", "0") == "1" ? true : false;
        rdoAccSpecSavN.Checked = !rdoAccSpecSavY.Checked;

        //【收银员查看前台收银对账金额】
        setAttribute(rdoPOSCashierBillY, "pos_cashierbill");
        // pos_cashierbill is "1" when Y applies, or "0/<rmb>" when it does not, where <rmb> is the
        // flag held by cbCashierBillRMB. Only the first character chooses Y, and the default "1"
        // shows Y.
        string cashierbill = _settingConverter.GetSystemValue("pos_cashierbill", "1");
        rdoPOSCashierBillY.Checked = cashierbill.StartsWith("1");
        rdoPOSCashierBillN.Checked = !rdoPOSCashierBillY.Checked;
        if (!cashierbill.StartsWith("1"))
        {
            cbCashierBillRMB.Enabled = true;
            // The third character is the flag: "0/1" ticks the box and "0/0" clears it. A bare "0"
            // is shorter than three characters, so the && stops before Substring and the box is
            // cleared without an exception.
            cbCashierBillRMB.Checked = cashierbill.Length >= 3 && cashierbill.Substring(2, 1).Equals("1");
        }

        //【取消订货时，如含储值卡付款则默认退回储值卡】
        setAttribute(rdoCustOrderSavPayReturnSavY,"pos_custorder_savret");
        rdoCustOrderSavPayReturnSavY.Checked = _settingConverter.GetSystemValue("pos_custorder_savret", "0") == "1" ? true : false;
        rdoCustOrderSavPayReturnSavN.Checked = !rdoCustOrderSavPayReturnSavY.Checked;

        //【对于一单销售是否可使用多个类型代金券】
        setAttribute(rdoDJQServalUseY,"limit_use_cert_num");
        // Default "1" for limit_use_cert_num.
        rdoDJQServalUseY.Checked = _settingConverter.GetSystemValue("limit_use_cert_num", "1") == "1" ? true : false;
        rdoDJQServalUseN.Checked = !rdoDJQServalUseY.Checked;

        //【前台通过授权卡进行授权（限磁卡）】
        setAttribute(rdoCKSQY, "pos_tx_cksq");
        rdoCKSQY.Checked = _settingConverter.GetSystemValue("pos_tx_cksq", "0") == "1" ? true : false;
        rdoCKSQN.Checked = !rdoCKSQY.Checked;

        //【抹零不允许超过】
        txtPosChgAmt.Text = PubClass.FormatAmount(_settingConverter.GetSystemValue("pos_chg_amt", "1"));
        // The label shows zero formatted the same way as the amounts; nothing reads it back on
        // save.
        lbPosChgNoLimitAmt.Text = PubClass.FormatAmount(0);

        //前台会员查询支持线上会员查询
        setAttribute(rdoPosVipScanCodeY,"pos_vip_scan_code");
        rdoPosVipScanCodeY.Checked = _settingConverter.GetSystemValue("pos_vip_scan_code", "0") == "1" ? true : false;
        rdoPosVipScanCodeN.Checked = !rdoPosVipScanCodeY.Checked;

        //2019-6-25：改版

        //【储值卡付款余额不足时弹出充值窗口】  
        setAttribute(rdoPromptOfInsufficientBalY, "savecd_pmp_insuffbal");
        rdoPromptOfInsufficientBalY.Checked = _settingConverter.GetSystemValue("savecd_pmp_insuffbal", "0") == "1" ? true : false;
        rdoPromptOfInsufficientBalN.Checked = !rdoPromptOfInsufficientBalY.Checked;

        //【仅限会员挂账】 
        setAttribute(rdOnlyMembersDebtsY,"only_members_debts"); 
        rdOnlyMembersDebtsY.Checked = _settingConverter.GetSystemValue("only_members_debts", "0") == "1" ? true : false;
        rdOnlyMembersDebtsN.Checked = !rdOnlyMembersDebtsY.Checked;
        //【禁止计次充值手工录入】 
        setAttribute(rdNoJCEnterY, "no_jc_enter");
        rdNoJCEnterY.Checked = _settingConverter.GetSystemValue("no_jc_enter", "0") == "1" ? true : false;
        rdNoJCEnterN.Checked = !rdNoJCEnterY.Checked;
        //【前台计次消费必须选择技师】 
        setAttribute(rdJCTechEnterY, "jc_tech_enter");
        rdJCTechEnterY.Checked = _settingConverter.GetSystemValue("jc_tech_enter", "0") == "1" ? true : false;
        rdJCTechEnterN.Checked = !rdJCTechEnterY.Checked;



        //【捆绑商品允许寄存】
        setAttribute(rdoCombsplitItemnoJCY, "combsplit_itemno_jc");
        rdoCombsplitItemnoJCY.Checked = _settingConverter.GetSystemValue("combsplit_itemno_jc", "0") == "1" ? true : false;
        rdoCombsplitItemnoJCN.Checked = !rdoCombsplitItemnoJCY.Checked;

        //【按付款方式设置开启钱箱】
        setAttribute(rdOpenDrawerByPayWayY, "open_drawer_bypayway");
        rdOpenDrawerByPayWayY.Checked = _settingConverter.GetSystemValue("open_drawer_bypayway", "0") == "1" ? true : false;
        rdOpenDrawerByPayWayN.Checked = !rdOpenDrawerByPayWayY.Checked;

        //【前台收银员通用】
        rdPosCashierAllBranchUse_Y.Checked = _settingConverter.GetSystemValue("cashier_all_use", "0") == "1" ? true : false;
        rdPosCashierAllBranchUse_N.Checked = !rdPosCashierAllBranchUse_Y.Checked;
        // When the N radio is checked, the head-office box is locked, but it is still filled from
        // chk_head_shared just below, so a stored "1" is shown ticked.
        if (rdPosCashierAllBranchUse_N.Checked)
        {
            chkIsHead.Enabled = false;
        }

        //【仅限总部】
        chkIsHead.Checked = _settingConverter.GetSystemValue("chk_head_shared", "0") == "1" ? true : false;

        //客至会员断网模式
        setAttribute(rdPosKZVipOffline_Y, "kz_vip_offline");
        rdPosKZVipOffline_Y.Checked = _settingConverter.GetSystemValue("kz_vip_offline", "0") == "1" ? true : false;
        rdPosKZVipOffline_N.Checked = !rdPosKZVipOffline_Y.Checked;

        //客至寄存取货
        setAttribute(rdPosKZVipStHid_Y, "kz_vip_st_hid");
        rdPosKZVipStHid_Y.Checked = _settingConverter.GetSystemValue("kz_vip_st_hid", "0") == "1" ? true : false;
        rdPosKZVipStHid_N.Checked = !rdPosKZVipStHid_Y.Checked;

        //是否客至零售中台模式
        rdPosKZPlatform_Plat.Checked = _settingConverter.GetSystemValue("kz_is_platpos", "0") == "1" ? true : false;
        // Plat is read from kz_is_platpos ("1") and Pro is its opposite, so Pro is shown when
        // nothing is stored.
        rdPosKZPlatform_Pro.Checked = !rdPosKZPlatform_Plat.Checked;
        // The JalviNo member option is locked unless platform mode is chosen, and its stored value
        // is still shown.
        if (!rdPosKZPlatform_Plat.Checked)
        {
            cbEnableSIXUNVIP.Enabled = false;
        }
        cbEnableSIXUNVIP.Checked = _settingConverter.GetSystemValue("pos_enable_jalvino_vip", "0") == "1" ? true : false;

        //【启用客至一体化】
        cbEnableKZYTH.Checked = _settingConverter.GetSystemValue("pos_enable_kzyth", "1") == "1" ? true : false;

        //快速录单允许审核
        setAttribute(rdoQROpenApprove_Y, "qr_open_approve");
        rdoQROpenApprove_Y.Checked = _settingConverter.GetSystemValue("qr_open_approve", "0") == "1" ? true : false;
        rdoQROpenApprove_N.Checked = !rdoQROpenApprove_Y.Checked;

        //前台购物券付款前筛选购物券类型
        setAttribute(rdoGWQSelect_Y, "gwq_select");
        rdoGWQSelect_Y.Checked = _settingConverter.GetSystemValue("gwq_select", "0") == "1" ? true : false;
        rdoGWQSelect_N.Checked = !rdoGWQSelect_Y.Checked;

        //前台结算自动带出金额
        setAttribute(rdoDefaultAmount_Y, "default_amount");
        rdoDefaultAmount_Y.Checked = _settingConverter.GetSystemValue("default_amount", "0") == "1" ? true : false;
        rdoDefaultAmount_N.Checked = !rdoDefaultAmount_Y.Checked;

        //前台银行卡结账输入银行卡号
        setAttribute(rdoBankPayRequireCardNo_Y, "Bank_Require_CardNo");
        rdoBankPayRequireCardNo_Y.Checked = _settingConverter.GetSystemValue("Bank_Require_CardNo", "0") == "1" ? true : false;
        rdoBankPayRequireCardNo_N.Checked = !rdoBankPayRequireCardNo_Y.Checked;

        //是否允许总部给分店发礼券
        setAttribute(RadioSendBranchY, "send_tax_input");
        RadioSendBranchY.Checked = _settingConverter.GetSystemValue("send_tax_input", "0") == "1" ? true : false;
        RadioSendBranchN.Checked = !RadioSendBranchY.Checked;

        //前台淘汰商品下载
        setAttribute(rdoOutGoods_Y, "pos_no_down_novalid");
        // Default "1" for pos_no_down_novalid.
        rdoOutGoods_Y.Checked = _settingConverter.GetSystemValue("pos_no_down_novalid", "1") == "1" ? true : false;
        rdoOutGoods_N.Checked = !rdoOutGoods_Y.Checked;

        //前台人民币现金支付再次确认
        setAttribute(rdoAlertRMBPay_Y, "pos_rmbpay_alert");
        rdoAlertRMBPay_Y.Checked = _settingConverter.GetSystemValue("pos_rmbpay_alert", "0") == "1" ? true : false;
        rdoAlertRMBPay_N.Checked = !rdoAlertRMBPay_Y.Checked;

        //前台取货是否输入寄存密码
        setAttribute(rdoQHPwdY, "pos_QHPwd");
        rdoQHPwdY.Checked = _settingConverter.GetSystemValue("pos_QHPwd", "0") == "1" ? true : false;
        rdoQHPwdN.Checked = !rdoQHPwdY.Checked;

        //前台取货是否填写验证码
        setAttribute(rdoQHCheckMode_Y, "pos_QHCode");
        rdoQHCheckMode_Y.Checked = _settingConverter.GetSystemValue("pos_QHCode", "0") == "1" ? true : false;
        rdoQHCheckMode_N.Checked = !rdoQHCheckMode_Y.Checked;

        //取货验证码有效期
        txtQHCodeValidTime.Text = _settingConverter.GetSystemValue("pos_QHCode_ValidTime", "5");

        //取货是否允许修改手机号
        setAttribute(rdoQHCheckModifyMobile_Y, "pos_qhcheck_modify_mobile");
        // Default "1" for pos_qhcheck_modify_mobile.
        rdoQHCheckModifyMobile_Y.Checked = _settingConverter.GetSystemValue("pos_qhcheck_modify_mobile", "1") == "1" ? true : false;
        rdoQHCheckModifyMobile_N.Checked = !rdoQHCheckModifyMobile_Y.Checked;

        //前台取货 是否查看/自动填写验证码
        setAttribute(rdoLookCodeY, "look_codemsg_jc");
        rdoLookCodeY.Checked = _settingConverter.GetSystemValue("look_codemsg_jc", "0") == "1" ? true : false;
        rdoLookCodeN.Checked = !rdoLookCodeY.Checked;

        setAttribute(rdoAutoFillCodeY, "autofill_codemsg_jc");
        rdoAutoFillCodeY.Checked = _settingConverter.GetSystemValue("autofill_codemsg_jc", "0") == "1" ? true : false;
        rdoAutoFillCodeN.Checked = !rdoAutoFillCodeY.Checked;

        //前台交易查询不到上一单
        setAttribute(rdoOnlySearchLastOrder_Y, "pos_only_search_last_order");
        rdoOnlySearchLastOrder_Y.Checked = _settingConverter.GetSystemValue("pos_only_search_last_order", "0") == "1" ? true : false;
        rdoOnlySearchLastOrder_N.Checked = !rdoOnlySearchLastOrder_Y.Checked;

        //前台禁止输入批次号销售
        setAttribute(rdoBanInputBatchSale_Y, "pos_non_input_batch_sale");
        rdoBanInputBatchSale_Y.Checked = _settingConverter.GetSystemValue("pos_non_input_batch_sale", "0") == "1" ? true : false;
        rdoBanInputBatchSale_N.Checked = !rdoBanInputBatchSale_Y.Checked;

        //前台移动支付支持与其他付款方式同时存在再次确认      
        setAttribute(rdoRMBPayY,"pos_payway_other");
        rdoRMBPayY.Checked = _settingConverter.GetSystemValue("pos_payway_other", "0") == "1" ? true : false;
        rdoRMBPayN.Checked = !rdoRMBPayY.Checked;

        //【扫码支付即会员】  
        setAttribute(rdoPayCorrespond_Y,"pos_pay_vip");
        rdoPayCorrespond_Y.Checked = _settingConverter.GetSystemValue("pos_pay_vip", "0") == "1" ? true : false;
        rdoPayCorrespond_N.Checked = !rdoPayCorrespond_Y.Checked;
        // The no-warning box is loaded only while rdoPayCorrespond_Y is checked. Otherwise it is
        // locked and pos_notips_unvip is not read, and SaveData also skips writing it in that
        // state.
        if (rdoPayCorrespond_Y.Checked)
        {
            //不提示未找到会员的警告框
            cbNoTipsUnVip.Checked = _settingConverter.GetSystemValue("pos_notips_unvip", "0") == "1" ? true : false;
        }
        else
        {
            cbNoTipsUnVip.Enabled = false;
        }


        //【按单退货原单部分券包使用可退券包】
        setAttribute(rdoNoUserGiftGroup_Y, "pos_no_use_giftgroup_return");
        rdoNoUserGiftGroup_Y.Checked = _settingConverter.GetSystemValue("pos_no_use_giftgroup_return", "0") == "1" ? true : false;
        rdoNoUserGiftGroup_N.Checked = !rdoNoUserGiftGroup_Y.Checked;

        //【线下同类型礼券每单只能使用一张】
        setAttribute(rdoGiftOnlyUseOne_Y,"pos_no_gifttype_useone");
        rdoGiftOnlyUseOne_Y.Checked = _settingConverter.GetSystemValue("pos_no_gifttype_useone", "0") == "1" ? true : false;
        rdoGiftOnlyUseOne_N.Checked = !rdoGiftOnlyUseOne_Y.Checked;

        //【待核销消息提醒】
        setAttribute(rdoToBeCancel_Y,"msg_to_be_cancel");
        // Default "1" for msg_to_be_cancel.
        rdoToBeCancel_Y.Checked = _settingConverter.GetSystemValue("msg_to_be_cancel", "1") == "1" ? true : false;
        rdoToBeCancel_N.Checked = !rdoToBeCancel_Y.Checked;

        //【礼券汇总允许跨门店查询】
        setAttribute(rdoGiftQueryNoLimit_Y,"gift_query_nolimit");
        rdoGiftQueryNoLimit_Y.Checked = _settingConverter.GetSystemValue("gift_query_nolimit", "0") == "1" ? true : false;
        rdoGiftQueryNoLimit_N.Checked = !rdoGiftQueryNoLimit_Y.Checked;

        //【线上礼券付款单次限用】
        TxtOnlineGfitNum.Text = _settingConverter.GetSystemValue("pos_no_OnLineGiftNum", "0");

        //【前台销售支持附加码后6位模糊查询】
        setAttribute(rdoCodeSearchLike_Y,"code_search_like");

        //【前台自动接单打印】
        rdoAutomaticGetbill_Y.Checked = _settingConverter.GetSystemValue("automatic_getbill", "0") == "1" ? true : false;
        rdoAutomaticGetbill_N.Checked = !rdoAutomaticGetbill_Y.Checked;

        rdoCodeSearchLike_Y.Checked = _settingConverter.GetSystemValue("code_search_like", "0") == "1" ? true : false;
        rdoCodeSearchLike_N.Checked = !rdoCodeSearchLike_Y.Checked;

        //【禁止折扣的商品可按促销方案折扣】
        rdoDiscountByCuXiao_Y.Checked = _settingConverter.GetSystemValue("discount_by_cuxiao", "0") == "1" ? true : false;
        rdoDiscountByCuXiao_N.Checked = !rdoDiscountByCuXiao_Y.Checked;

        //【结算界面自动识别会员优惠券】
        setAttribute(rdoSetUserPopCouponWhenPay_Y,"set_user_pop_coupon");
        rdoSetUserPopCouponWhenPay_Y.Checked = _settingConverter.GetSystemValue("set_user_pop_coupon", "0") == "1" ? true : false;
        rdoSetUserPopCouponWhenPay_N.Checked = !rdoSetUserPopCouponWhenPay_Y.Checked;

        //【结算界面自动使用储值付款】
        setAttribute(rdoSetUserPopSavPayWhenPay_Y,"set_user_pop_savpay");
        rdoSetUserPopSavPayWhenPay_Y.Checked = _settingConverter.GetSystemValue("set_user_pop_savpay", "0") == "1" ? true : false;
        rdoSetUserPopSavPayWhenPay_N.Checked = !rdoSetUserPopSavPayWhenPay_Y.Checked;

        //【结算界面自动使用储值卡】
        setAttribute(rdoTotAutoUseSavCard_Y,"set_tot_use_savcard");
        rdoTotAutoUseSavCard_Y.Checked = _settingConverter.GetSystemValue("set_tot_use_savcard", "0") == "1" ? true : false;
        rdoTotAutoUseSavCard_N.Checked = !rdoTotAutoUseSavCard_Y.Checked;

        // The handler is called at load only in the Y state. It forces set_tot_use_savcard and
        // pos_auto_savcard to N and locks them, whatever was read above, and resets the tip pair
        // to N; the tip value read a few lines below then replaces that reset.
        if (rdoSetUserPopSavPayWhenPay_Y.Checked)
        {
            rdoSetUserPopSavPayWhenPay_CheckedChanged(null, null);
        }

        //【结算界面自动使用优惠券提示】
        setAttribute(rdoSetUserPopCouponWhenPayTip_Y,"set_user_pop_coupon_tip");
        rdoSetUserPopCouponWhenPayTip_Y.Checked = _settingConverter.GetSystemValue("set_user_pop_coupon_tip", "0") == "1" ? true : false;
        rdoSetUserPopCouponWhenPayTip_N.Checked = !rdoSetUserPopCouponWhenPayTip_Y.Checked;
        // The coupon tip pair is editable only while its parent is Y, the same rule
        // rdoSetUserPopCouponWhenPay_CheckedChanged applies on postback.
        rdoSetUserPopCouponWhenPayTip_Y.Enabled = rdoSetUserPopCouponWhenPay_Y.Checked;
        rdoSetUserPopCouponWhenPayTip_N.Enabled = rdoSetUserPopCouponWhenPay_Y.Checked;

        //【结算界面自动使用储值卡提示】
        setAttribute(rdoSetUserPopSavPayWhenPay_Y,"set_user_pop_savpay_tip");
        rdoSetUserPopSavPayWhenPayTip_Y.Checked = _settingConverter.GetSystemValue("set_user_pop_savpay_tip", "0") == "1" ? true : false;
        rdoSetUserPopSavPayWhenPayTip_N.Checked = !rdoSetUserPopSavPayWhenPayTip_Y.Checked;
        // Same rule for the stored-value tip: when the parent is N, the tip shows its stored value
        // but is locked.
        rdoSetUserPopSavPayWhenPayTip_Y.Enabled = rdoSetUserPopSavPayWhenPay_Y.Checked;
        rdoSetUserPopSavPayWhenPayTip_N.Enabled = rdoSetUserPopSavPayWhenPay_Y.Checked;

        //【结算加速】
        setAttribute(rdoAsyncTotY,"async_tot");
        // Default "1" for async_tot.
        rdoAsyncTotY.Checked = _settingConverter.GetSystemValue("async_tot", "1") == "1" ? true : false;
        rdoAsyncTotN.Checked = !rdoAsyncTotY.Checked;

        //前台会员一键查询模式
        setAttribute(rdoCommonVipInputY, "common_vip_input");
        // Default "1" for common_vip_input.
        rdoCommonVipInputY.Checked = _settingConverter.GetSystemValue("common_vip_input", "1") == "1" ? true : false;
        rdoCommonVipInputN.Checked = !rdoCommonVipInputY.Checked;

        //前台IC卡类型允许手工输入会员号
        setAttribute(rdoICVipInputY,"pos_icvip_input");
        rdoICVipInputY.Checked = _settingConverter.GetSystemValue("pos_icvip_input", "0") == "1" ? true : false;
        rdoICVipInputN.Checked = !rdoICVipInputY.Checked;

        //前台会员消费查询不限制门店
        setAttribute(rdoVipSaleQueryAllY,"pos_query_vipsale_all");
        rdoVipSaleQueryAllY.Checked = _settingConverter.GetSystemValue("pos_query_vipsale_all", "0") == "1" ? true : false;
        rdoVipSaleQueryAllN.Checked = !rdoVipSaleQueryAllY.Checked;

        //按单退货禁止更改营业员
        setAttribute(rdoReturnNotModSaleManY,"pos_return_nomod_saleman");
        rdoReturnNotModSaleManY.Checked = _settingConverter.GetSystemValue("pos_return_nomod_saleman", "0") == "1" ? true : false;
        rdoReturnNotModSaleManN.Checked = !rdoReturnNotModSaleManY.Checked;

        //前台小票启用新格式
        setAttribute(rdoFlowNoPrintNewTypeY,"pos_flowno_print_type");
        // Default "1" for pos_flowno_print_type.
        rdoFlowNoPrintNewTypeY.Checked = _settingConverter.GetSystemValue("pos_flowno_print_type", "1") == "1" ? true : false;
        rdoFlowNoPrintNewTypeN.Checked = !rdoFlowNoPrintNewTypeY.Checked;

        //【PLUS会员欢迎】
        setAttribute(rdoPlusWelcomeTipsY,"pos_plus_welcome_tips");
        rdoPlusWelcomeTipsY.Checked = _settingConverter.GetSystemValue("pos_plus_welcome_tips", "0") == "1" ? true : false;
        rdoPlusWelcomeTipsN.Checked = !rdoPlusWelcomeTipsY.Checked;

        //【PLUS会员身份验证】
        setAttribute(rdoPlusAuthenticationY,"pos_plus_authentication");
        rdoPlusAuthenticationY.Checked = _settingConverter.GetSystemValue("pos_plus_authentication", "0") == "1" ? true : false;
        rdoPlusAuthenticationN.Checked = !rdoPlusAuthenticationY.Checked;

        //【储值消费时限发卡门店使用】
        setAttribute(rdoSavPayUseSendBranchNoY,"pos_sav_usebranchno");
        rdoSavPayUseSendBranchNoY.Checked = _settingConverter.GetSystemValue("pos_sav_usebranchno", "0") == "1" ? true : false;
        rdoSavPayUseSendBranchNoN.Checked = !rdoSavPayUseSendBranchNoY.Checked;

        //【前台促销送券时，券类型限定发放门店必须包含当前门店】
        setAttribute(rdoSpecSendGiftFiterBrandY,"SpecSendGift_BrandNo");
        rdoSpecSendGiftFiterBrandY.Checked = _settingConverter.GetSystemValue("SpecSendGift_BrandNo", "0") == "1" ? true : false;
        rdoSpecSendGiftFiterBrandN.Checked = !rdoSpecSendGiftFiterBrandY.Checked;

        //【按单退货时，如果RMB退款金额超出原单RMB付款金额则给出提示】
        setAttribute(rdoPosReturnBySheetRmbTipY,"pos_return_rmb_tip");
        rdoPosReturnBySheetRmbTipY.Checked = _settingConverter.GetSystemValue("pos_return_rmb_tip", "0") == "1" ? true : false;
        rdoPosReturnBySheetRmbTipN.Checked = !rdoPosReturnBySheetRmbTipY.Checked;

        //【加盟商跨店取货】
        setAttribute(rdoJMZBJCQHY,"nlimit_luggege_byjm");
        rdoJMZBJCQHY.Checked = _settingConverter.GetSystemValue("nlimit_luggege_byjm", "0") == "1" ? true : false;
        rdoJMZBJCQHN.Checked = !rdoJMZBJCQHY.Checked;

        //【寄存允许跨店取货】
        setAttribute(rdoluggegeY,"nlimit_get_luggege");
        rdoluggegeY.Checked = _settingConverter.GetSystemValue("nlimit_get_luggege", "0") == "1" ? true : false;
        rdoluggegeN.Checked = !rdoluggegeY.Checked;

        //【加盟商跨店取货】
        setAttribute(rdoFibJmdQHY,"nlimit_luggege_jmd");
        rdoFibJmdQHY.Checked = _settingConverter.GetSystemValue("nlimit_luggege_jmd", "0") == "1" ? true : false;
        rdoFibJmdQHN.Checked = !rdoFibJmdQHY.Checked;
        //前台销售成分商品，当库存不足时，自动拆分成成分商品
        setAttribute(rdoPosSalePartItemNoStockCfY, "pos_sale_part_itemstock");
        rdoPosSalePartItemNoStockCfY.Checked = _settingConverter.GetSystemValue("pos_sale_part_itemstock", "0") == "1" ? true : false;
        rdoPosSalePartItemNoStockCfN.Checked = !rdoPosSalePartItemNoStockCfY.Checked;


        //【前台礼券付款后不再赠送礼券】
        setAttribute(rdoCertPayNotSendY,"pos_certpay_notsend");
        rdoCertPayNotSendY.Checked = _settingConverter.GetSystemValue("pos_certpay_notsend", "0") == "1" ? true : false;
        rdoCertPayNotSendN.Checked = !rdoCertPayNotSendY.Checked;

        //买满送时，与赠送商品相同货号的特价商品恢复原价
        //不限会员
        setAttribute(rdoMMSSourcePriceY, "mms_to_source_price");
        // mms_to_source_price and mms_to_source_price_all are loaded independently of each other.
        // Only the two change handlers at the end of the class make choosing Y for one clear the
        // other.
        rdoMMSSourcePriceY.Checked = _settingConverter.GetSystemValue("mms_to_source_price", "0") == "1" ? true : false;
        rdoMMSSourcePriceN.Checked = !rdoMMSSourcePriceY.Checked;

        //会员可以自动获取
        setAttribute(rdoMMSSourcePriceY, "mms_to_source_price_all");
        rdoMMSSourcePriceALLY.Checked = _settingConverter.GetSystemValue("mms_to_source_price_all", "0") == "1" ? true : false;
        rdoMMSSourcePriceALLN.Checked = !rdoMMSSourcePriceALLY.Checked;

        //取货验证码发送模式
        str = _settingConverter.GetSystemValue("pos_QHCode_model", "0");
        // Crossed mapping: "1" checks Model2, "2" checks Model1, and "0" or any other value checks
        // Model3. SaveData reverses this mapping exactly.
        if (str == "1")
        {
            rdoQHCodeModel2.Checked = true;
        }
        else if (str == "2")
        {
            rdoQHCodeModel1.Checked = true;
        }
        else
        {
            rdoQHCodeModel3.Checked = true;
        }

        //实收金额上下浮动值
        txtJKAmtDown.Text = PubClass.FormatAmount(_settingConverter.GetSystemValue("jk_down_amt", "0"));
        txtJKAmtUp.Text = PubClass.FormatAmount(_settingConverter.GetSystemValue("jk_up_amt", "0"));

        //实收金额上下浮动是否提示
        string jkDownALert = _settingConverter.GetSystemValue("jk_down_alert", "0");
        string jkUpALert = _settingConverter.GetSystemValue("jk_up_alert", "0");
        // Three-way reading: "1" checks Y, "2" checks Y1, and anything else, including the default
        // "0", checks N.
        if (jkDownALert.Equals("1"))
        {
            rdoJKAmtDownY.Checked = true;
        }
        else if (jkDownALert.Equals("2"))
        {
            rdoJKAmtDownY1.Checked = true;
        }
        else
        {
            rdoJKAmtDownN.Checked = true;
        }
        // Same three-way reading for the upper-limit alert.
        if (jkUpALert.Equals("1"))
        {
            rdoJKAmtUpY.Checked = true;
        }
        else if (jkUpALert.Equals("2"))
        {
            rdoJKAmtUpY1.Checked = true;
        }
        else
        {
            rdoJKAmtUpN.Checked = true;
        }

        //【收银缴款允许负缴款录入】  
        setAttribute(rdoJKAmtFsY,"jk_amt_fs");
        // Default "0": with nothing stored, jk_amt_fs shows N.
        rdoJKAmtFsY.Checked = _settingConverter.GetSystemValue("jk_amt_fs", "0").Equals("1");
        rdoJKAmtFsN.Checked = !rdoJKAmtFsY.Checked;




        //是否启用促销中台功能(适用安卓POS)
        rdoAndroidPromY.Checked = saleSetting.EnabledAndroidProm();
        // The root Android flag comes from saleSetting, not from _settingConverter; SaveData
        // nevertheless writes it through _settingConverter.
        rdoAndroidPromN.Checked = !rdoAndroidPromY.Checked;
        // Applied after the root radio is set. It enables the four child pairs only if the root is
        // Y, resets them to N, and pre-checks the plan pair when the root is on. The lines below
        // then overwrite the child values.
        ModifyAndroidCtrlsByRootSet();
        //是否启用促销方案
        rdoAndroidPromPlanY.Checked = rdoAndroidPromY.Checked && saleSetting.EnabledAndroidPromPlan();
        // Each child is Y only when the root is Y and its own service flag is true, so with the
        // root off every child shows N, whatever the service reports.
        rdoAndroidPromPlanN.Checked = !rdoAndroidPromPlanY.Checked;
        //优惠过的商品参与买满促销，必须要check root set opt.
        rdoAndroidDiscountInPromY.Checked = rdoAndroidPromY.Checked && saleSetting.EnabledAndroidDiscountInProm();
        rdoAndroidDiscountInPromN.Checked = !rdoAndroidDiscountInPromY.Checked;
        //相同促销范围的买满送赠品促销方案只能选择一个
        rdoAndroidOnlyOneInSameRangeY.Checked = rdoAndroidPromY.Checked && saleSetting.EnabledAndroidOnlyOneInSameRange();
        rdoAndroidOnlyOneInSameRangeN.Checked = !rdoAndroidOnlyOneInSameRangeY.Checked;
        //前台促销选择赠品/礼券时允许修改赠送数量
        rdoAndroidModifyQtyWhenSendY.Checked = rdoAndroidPromY.Checked && saleSetting.EnabledAndroidModifyQtyWhenSend();
        rdoAndroidModifyQtyWhenSendN.Checked = !rdoAndroidModifyQtyWhenSendY.Checked;

        //设置前台调价窗口
        if (isSetChangeSalePrice)
        {
            // This block runs only when isSetChangeSalePrice is true; otherwise the HTML radios
            // and server boxes keep their markup state.
            if (_settingConverter.GetSystemValue("ChangeSalePrice", "0") == "1")
            {
                ChangSalePriceY.Checked = true;
                ChangSalePriceN.Checked = false;
            }
            else
            {
                ChangSalePriceY.Checked = false;
                ChangSalePriceN.Checked = true;
            }

            //是否启用前台制作要货单
            if (_settingConverter.GetSystemValue("TakeGoods", "0") == "1")
            {
                TakeGoodsY.Checked = true;
                TakeGoodsN.Checked = false;
            }
            else
            {
                TakeGoodsY.Checked = false;
                TakeGoodsN.Checked = true;
            }

            #region 获取服务器数据
            // The login name comes from the USER ID entry of the eShop connection string, not from
            // a stored key, and SaveData writes it under ChangeSalePriceDBU. The password box is
            // not filled here.
            txtServerLoginName.Value = GetEShopConnectionValue("USER ID");
            // Server name, port and database name come from stored keys, each read with an
            // empty-string default.
            txtServerName.Value = _settingConverter.GetSystemValue("ChangeSalePriceSN", "");
            txtServerPort.Value = _settingConverter.GetSystemValue("ChangeSalePriceSP", "");
            txtDbName.Value = _settingConverter.GetSystemValue("ChangeSalePriceDBN", "");

            #endregion
        }
    }

    /// <summary>
    /// 加载检查权限操作
    /// </summary>
    public void AddCheckData()
    {
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveData()
    {
        // Any exception thrown in this block, for example from Convert.ToInt32 on a non-numeric
        // day count, is caught at the end and shown as a save-failure alert with the exception
        // message.
        try
        {
            // strTabDes, strOperate and strTableName are passed unchanged to every log entry
            // below. The exceptions are the Android entries and the price-change entries, which
            // pass their own table name instead of strTableName.
            string strTabDes = "销售设置";
            string strLogDes = "";
            string strOperate = "U";
            // Each block sets strLogDes to a label plus the state, and vFalValue to the state
            // alone (启用/不启用 or the raw value), then passes both to GetOperLog together with the
            // key.
            string vFalValue = "";
            string strTableName = "t_rm_vip_reference";

            //优惠过的商品允许单笔折扣/议价
            _settingConverter.SetSystemValue("pos_speprice_single", rdoSpePriceSingleY.Checked ? "1" : "0");
            // Pattern for each setting: the value is written first with SetSystemValue, "1" when Y
            // is checked and "0" otherwise, and then GetOperLog records the change under the same
            // key.
            strLogDes = "优惠过的商品允许单笔折扣/议价：" + (rdoSpePriceSingleY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSpePriceSingleY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_speprice_single");

            //优惠过的商品允许整笔折扣/议价
            _settingConverter.SetSystemValue("pos_speprice_all", rdoSpePriceAllY.Checked ? "1" : "0");
            strLogDes = "优惠过的商品允许整笔折扣/议价：" + (rdoSpePriceAllY.Checked ? "启用" : "不启用");
            vFalValue =(rdoSpePriceAllY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_speprice_all");

            //单笔议价不可低于最低折扣
            _settingConverter.SetSystemValue("pos_single_speprice", rdoSingleSpePriceY.Checked ? "1" : "0");
            strLogDes = "单笔议价不可低于最低折扣：" + (rdoSingleSpePriceY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSingleSpePriceY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_single_speprice");

            //禁止议价的商品可整笔议价
            _settingConverter.SetSystemValue("pos_price_new_all", rdoPriceNewAllY.Checked ? "1" : "0");
            strLogDes = "禁止议价的商品可整笔议价：" + (rdoPriceNewAllY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPriceNewAllY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_price_new_all");

            //禁止议价的商品可整笔议价
            _settingConverter.SetSystemValue("pos_dis_new_all", rdoDisNewAllY.Checked ? "1" : "0");
            strLogDes = "禁止议价的商品可整笔议价：" + (rdoDisNewAllY.Checked ? "启用" : "不启用");
            vFalValue = (rdoDisNewAllY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_dis_new_all");

            //整单议价后价格是否允许低于最低售价
            _settingConverter.SetSystemValue("all_prc_alow_minp", rdoAllPrcAlowMinY.Checked ? "1" : "0");
            strLogDes = "整单议价后价格是否允许低于最低售价：" + (rdoAllPrcAlowMinY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAllPrcAlowMinY.Checked ? "启用" : "不启用");
            // GetData reads all_prc_alow_minp with default "1". Because every save writes an
            // explicit "0" or "1" here, that default no longer applies after the first save.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "all_prc_alow_minp");

            //整笔折扣后价格是否允许低于最低售价
            _settingConverter.SetSystemValue("all_dis_alow_minp", rdoAllDiscountMinY.Checked ? "1" : "0");
            strLogDes = "整笔折扣后价格是否允许低于最低售价：" + (rdoAllDiscountMinY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAllDiscountMinY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "all_dis_alow_minp");

            //禁止折扣的商品可按会员折扣
            _settingConverter.SetSystemValue("pos_vip_dct_item", rdoVipDctItemY.Checked ? "1" : "0");
            strLogDes = "禁止折扣的商品可按会员折扣：" + (rdoVipDctItemY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipDctItemY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_dct_item");

            //单笔议价/折扣可按金额折让
            _settingConverter.SetSystemValue("pos_single_amt_rec", rdoSingleAmtReduceY.Checked ? "1" : "0");
            strLogDes = "单笔议价/折扣可按金额折让：" + (rdoSingleAmtReduceY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSingleAmtReduceY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_single_amt_rec");

            //整笔议价/折扣可按金额折让
            _settingConverter.SetSystemValue("pos_all_amt_rec", rdoAllAmtReduceY.Checked ? "1" : "0");
            strLogDes = "整笔议价/折扣可按金额折让：" + (rdoAllAmtReduceY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAllAmtReduceY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_all_amt_rec");

            //手工打折是在原价基础上打折
            _settingConverter.SetSystemValue("pos_dis_on_source", rdoDisOnSourcePrcY.Checked ? "1" : "0");
            strLogDes = "手工打折是在原价基础上打折：" + (rdoDisOnSourcePrcY.Checked ? "启用" : "不启用");
            vFalValue = (rdoDisOnSourcePrcY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_dis_on_source");

            //买满促销的买满金额按原价计算
            _settingConverter.SetSystemValue("pos_amt_on_source", rdoFullAmtOnSourceY.Checked ? "1" : "0");
            strLogDes = "买满促销的买满金额按原价计算：" + (rdoFullAmtOnSourceY.Checked ? "启用" : "不启用");
            vFalValue = (rdoFullAmtOnSourceY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_amt_on_source");

            //优惠过的商品参与买满促销
            _settingConverter.SetSystemValue("pos_amt_join_full", rdoSpePriceJoinFullY.Checked ? "1" : "0");
            strLogDes = "优惠过的商品参与买满促销：" + (rdoSpePriceJoinFullY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSpePriceJoinFullY.Checked ? "启用" : "不启用");
            // pos_amt_join_full is read with default "1"; after a save, the explicit value written
            // here is what GetData shows.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_amt_join_full");

            //允许总部建立POS机
            _settingConverter.SetSystemValue("enable_hq_pos", rdoHQPosY.Checked ? "1" : "0");
            strLogDes = "允许总部建立POS机：" + (rdoHQPosY.Checked ? "启用" : "不启用");
            vFalValue = (rdoHQPosY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "enable_hq_pos");

            //金额尾数处理方式
            _settingConverter.SetSystemValue("pos_dct_max", ddlMoneyType.SelectedValue.Trim());
            // The trimmed selected value is stored unchanged. GetData accepts only six values
            // back, so any other list value would read back as "0".
            strLogDes = "金额尾数处理方式：" + ddlMoneyType.SelectedValue.Trim();
            vFalValue = ddlMoneyType.SelectedValue.Trim();
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_dct_max");

            //销售零(负)库存商品时提示
            _settingConverter.SetSystemValue("pos_non_stock_alert", rdoStoteTipY.Checked ? "1" : "0");
            strLogDes = "销售零(负)库存商品时提示：" + (rdoStoteTipY.Checked ? "启用" : "不启用");
            vFalValue = (rdoStoteTipY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_non_stock_alert");

            //前台禁止销售零(负)库存商品
            _settingConverter.SetSystemValue("pos_non_stock_sale", rdoStoteSaleN.Checked ? "1" : "0");
            // Inverted, as in GetData: N checked writes "1", and the logged state is 不启用 for N and
            // 启用 for Y.
            strLogDes = "前台禁止销售零(负)库存商品：" + (rdoStoteSaleN.Checked ? "不启用" : "启用");
            vFalValue = (rdoStoteSaleN.Checked ? "不启用" : "启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_non_stock_sale");
            // The item-type flags are written only while selling at zero stock is allowed; with N
            // checked they are not written at all. A ticked box that is not Visible still saves
            // "0".
            if (rdoStoteSaleY.Checked)
            {
                //前台禁止销售零(负)库存商品
                _settingConverter.SetSystemValue("pos_standard_non_stock_sale", cbStandardItems.Visible && cbStandardItems.Checked ? "1" : "0");
                _settingConverter.SetSystemValue("pos_batch_non_stock_sale", cbBatchItems.Visible && cbBatchItems.Checked ? "1" : "0");
            }

            //销售单价为零的商品
            _settingConverter.SetSystemValue("pos_prc_zero_sale", rdoPriceZeroY.Checked ? "1" : "0");
            strLogDes = "前台是否允许销售单价为零的商品：" + (rdoPriceZeroY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPriceZeroY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_prc_zero_sale");

            //单笔议价/折扣后单价低于进价提示
            _settingConverter.SetSystemValue("pos_neg_prc_alert", rdoRetPrcAlertY.Checked ? "1" : "0");
            strLogDes = "单笔议价/折扣后单价低于进价提示：" + (rdoRetPrcAlertY.Checked ? "启用" : "不启用");
            vFalValue = (rdoRetPrcAlertY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_neg_prc_alert");

            //每单必须输入营业员
            _settingConverter.SetSystemValue("pos_saleman_input", rdoSaleManInputY.Checked ? "1" : "0");
            strLogDes = "每单必须输入营业员：" + (rdoSaleManInputY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSaleManInputY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_saleman_input");

            //项目储值消费每单必须输入营业员
            _settingConverter.SetSystemValue("pos_p_saleman_input", rdoTendSaleManInputY.Checked ? "1" : "0");
            strLogDes = "项目储值消费每单必须输入营业员：" + (rdoTendSaleManInputY.Checked ? "启用" : "不启用");
            vFalValue = (rdoTendSaleManInputY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_p_saleman_input");

            //微订单营业员取商品推广所属营销员
            _settingConverter.SetSystemValue("pos_w_prom_saleid", rdoWOrderPromoteSaleIdY.Checked ? "1" : "0");
            strLogDes = "微订单营业员取商品推广所属营销员：" + (rdoWOrderPromoteSaleIdY.Checked ? "启用" : "不启用");
            vFalValue = (rdoWOrderPromoteSaleIdY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_w_prom_saleid");

            //微订单营业员取会员档案营业员
            _settingConverter.SetSystemValue("pos_w_saleman_input", rdoWOrderSaleManInputY.Checked ? "1" : "0");
            strLogDes = "微订单营业员取会员档案营业员：" + (rdoWOrderSaleManInputY.Checked ? "启用" : "不启用");
            vFalValue = (rdoWOrderSaleManInputY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_w_saleman_input");

            //微订单不允许跨店核销
            _settingConverter.SetSystemValue("wx_not_all_branch", rdoWXNotAllBranchY.Checked ? "1" : "0");
            strLogDes = "微订单不允许跨店核销：" + (rdoWXNotAllBranchY.Checked ? "启用" : "不启用");
            vFalValue = (rdoWXNotAllBranchY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "wx_not_all_branch");

            //线上积分订单不允许跨店核销
            _settingConverter.SetSystemValue("onorder_not_all_branch", rdoOnlineOrderBranchY.Checked ? "1" : "0");
            strLogDes = "线上积分订单不允许跨店核销：" + (rdoOnlineOrderBranchY.Checked ? "启用" : "不启用");
            vFalValue = (rdoOnlineOrderBranchY.Checked ? "启用" : "不启用");
            // onorder_not_all_branch is read with default "1"; saving writes the explicit value
            // from the Y radio.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "onorder_not_all_branch");

            //快速录单
            _settingConverter.SetSystemValue("quick_record", rdoQuickSheetY.Checked ? "1" : "0");
            strLogDes = "快速录单：" + (rdoQuickSheetY.Checked ? "启用" : "不启用");
            vFalValue = (rdoQuickSheetY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "quick_record");

            //前台销售支持一单多营业员
            _settingConverter.SetSystemValue("pos_saleman_more", rdoMoreSaleManY.Checked ? "1" : "0");
            strLogDes = "前台销售支持一单多营业员：" + (rdoMoreSaleManY.Checked ? "启用" : "不启用");
            vFalValue = (rdoMoreSaleManY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_saleman_more");

            //按单退货时，弹出选择商品窗口
            _settingConverter.SetSystemValue("pos_ri_open_select", rdoExitSheetY.Checked ? "1" : "0");
            strLogDes = "按单退货时，弹出选择商品窗口：" + (rdoExitSheetY.Checked ? "启用" : "不启用");
            vFalValue = (rdoExitSheetY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_ri_open_select");

            //按单退货时，一单允许多次退货
            _settingConverter.SetSystemValue("pos_ret_more", rdoAllExitY.Checked ? "1" : "0");
            strLogDes = "按单退货时，一单允许多次退货：" + (rdoAllExitY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAllExitY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_ret_more");

            //按单退货时，只能退该单商品
            _settingConverter.SetSystemValue("pos_ret_only", rdoExitOnlyY.Checked ? "1" : "0");
            strLogDes = "按单退货时，只能退该单商品：" + (rdoExitOnlyY.Checked ? "启用" : "不启用");
            vFalValue = (rdoExitOnlyY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_ret_only");

            //按单退货时，若原单营业员禁用取当前营业员
            _settingConverter.SetSystemValue("return_sale_man_stop", rdoSaleManStopY.Checked ? "1" : "0");
            strLogDes = "按单退货时，若原单营业员禁用取当前营业员：" + (rdoSaleManStopY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSaleManStopY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "return_sale_man_stop");

            //淘汰商品允许退货
            _settingConverter.SetSystemValue("pos_rtn_wash", rdoReturnWashY.Checked ? "1" : "0");
            strLogDes = "淘汰商品允许退货：" + (rdoReturnWashY.Checked ? "启用" : "不启用");
            vFalValue = (rdoReturnWashY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_rtn_wash");

            //允许跨门店退货
            _settingConverter.SetSystemValue("pos_backitem_cross", rdoBackitemCrossY.Checked ? "1" : "0");
            strLogDes = "允许跨门店退货：" + (rdoBackitemCrossY.Checked ? "启用" : "不启用");
            vFalValue = (rdoBackitemCrossY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_backitem_cross");

            //前台收银对账记录对账时间
            _settingConverter.SetSystemValue("pos_rec_acctime", rdorRecAcctimeY.Checked ? "1" : "0");
            // pos_rec_acctime and is_modify_acc_time are written independently. While the first is
            // Y, the radios for the second are locked at N by GetData and
            // RecAcctime_CheckedChanged, so "0" is written for it.
            strLogDes = "前台收银对账记录对账记录：" + (rdorRecAcctimeY.Checked ? "启用" : "不启用");
            vFalValue = (rdorRecAcctimeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_rec_acctime");

            //前台收银允许修改对账时间
            _settingConverter.SetSystemValue("is_modify_acc_time", rdoAccontTimeY.Checked ? "1" : "0");
            strLogDes = "前台收银对账允许修改对账时间：" + (rdoAccontTimeY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAccontTimeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "is_modify_acc_time");

            //按‘人民币’键付全款
            _settingConverter.SetSystemValue("pos_pay_all", rdoRmbPayAllY.Checked ? "1" : "0");
            strLogDes = "按‘人民币’键付全款：" + (rdoRmbPayAllY.Checked ? "启用" : "不启用");
            vFalValue = (rdoRmbPayAllY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_pay_all");

            //按'结算键'恢复销售状态
            _settingConverter.SetSystemValue("pos_tot_rollback", rdoTotRollBackY.Checked ? "1" : "0");
            strLogDes = "按'结算键'恢复销售状态：" + (rdoTotRollBackY.Checked ? "启用" : "不启用");
            vFalValue = (rdoTotRollBackY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_tot_rollback");

            //每单必须使用会员卡
            _settingConverter.SetSystemValue("pos_salevipno_input", string.Format("{0}/{1}", (rdoSaleVipNoInputY.Checked ? "1" : "0"), ckbSaleVipAutoKZ.Checked ? "2" : "1"));
            // The value just written is "<flag>/<mode>": the rule on with KZ ticked gives "1/2",
            // and the rule off gives "0/1" because the handler keeps JalviNo ticked. The log
            // records only the flag part.
            strLogDes = "每单必须使用会员卡：" + (rdoSaleVipNoInputY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSaleVipNoInputY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_salevipno_input");


            //每单必须使用会员卡
            _settingConverter.SetSystemValue("pos_vipno_input", rdoVipNoInputY.Checked ? "1" : "0");
            strLogDes = "每单必须使用会员卡：" + (rdoVipNoInputY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipNoInputY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vipno_input");

            //禁止键盘输入会员号
            _settingConverter.SetSystemValue("pos_key_input", rdoVipNoY.Checked ? "0" : "1");
            // Inverted: Y is written as "0", matching GetData, while the log shows 启用 for Y.
            strLogDes = "禁止键盘输入会员号：" + (rdoVipNoY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipNoY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_key_input");

            //禁止键盘输入储值卡号
            _settingConverter.SetSystemValue("pos_key_input_sav", rdoChuzhiNoY.Checked ? "0" : "1");
            // Same inversion for stored-value card numbers: Y writes "0".
            strLogDes = "禁止键盘输入储值卡号：" + (rdoChuzhiNoY.Checked ? "启用" : "不启用");
            vFalValue = (rdoChuzhiNoY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_key_input_sav");

            //输入会员号允许模糊查询
            _settingConverter.SetSystemValue("pos_vip_IsLike", rdoIsLikeY.Checked ? "0" : "1");
            // Also inverted: Y writes "0", which GetData reads back as Y.
            strLogDes = "输入会员号允许模糊查询：" + (rdoIsLikeY.Checked ? "启用" : "不启用");
            vFalValue = (rdoIsLikeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_IsLike");

            //前台输入会员号优先精准匹配
            _settingConverter.SetSystemValue("pos_vip_jzfirst", rdoVipJZFirstY.Checked ? "1" : "0");
            strLogDes = "前台输入会员号优先精准匹配：" + (rdoVipJZFirstY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipJZFirstY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_jzfirst");

            //输入会员后，挂单未使用完的小票提示
            _settingConverter.SetSystemValue("pos_vip_gz_msg", rdoVipMsgGZY.Checked ? "1" : "0");
            strLogDes = "输入会员后，提示挂账信息：" + (rdoVipMsgGZY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipMsgGZY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_gz_msg");

            //输入会员号允许模糊查询范围
            string str = (chkCardID.Checked ? "1" : "0") + "|"
                        + (chkCardNo.Checked ? "1" : "0") + "|"
                        + (chkMobile.Checked ? "1" : "0") + "|"
                        + (chkTel.Checked ? "1" : "0") + "|"
                        + (chkVipName.Checked ? "1" : "0") + "|"
                        + (chkVipZJM.Checked ? "1" : "0");
            // Built in the same order GetData reads it. For example, only mobile and name ticked
            // gives "0|0|1|0|1|0". btnSave_Click has already made sure at least one position is
            // "1".
            _settingConverter.SetSystemValue("pos_viplike_range", str);
            strLogDes = "输入会员号允许模糊查询范围：" + str;
            vFalValue = str;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_viplike_range");

            //销售会员提示自定义
            string str1 = (chkCard_Id.Checked ? (txtnum1.Text == "" ? "1" : txtnum1.Text) : "")
                            + "," + (chkVip_Name.Checked ? (txtnum2.Text == "" ? "2" : txtnum2.Text) : "")
                            + "," + (chkLevel.Checked ? (txtnum3.Text == "" ? "3" : txtnum3.Text) : "")
                            + "," + (chkPhone.Checked ? (txtnum4.Text == "" ? "4" : txtnum4.Text) : "")
                            + "," + (chkBirthday.Checked ? (txtnum5.Text == "" ? "5" : txtnum5.Text) : "")
                            + "," + (chkScore.Checked ? (txtnum6.Text == "" ? "6" : txtnum6.Text) : "")
                            + "," + (chkUsedate.Checked ? (txtnum7.Text == "" ? "7" : txtnum7.Text) : "")
                            + "," + (chkMemo.Checked ? (txtnum8.Text == "" ? "8" : txtnum8.Text) : "")
                            + "," + (chkBranch_No.Checked ? (txtnum9.Text == "" ? "9" : txtnum9.Text) : "")
                            + "," + (chkSaleMan.Checked ? (txtnum10.Text == "" ? "10" : txtnum10.Text) : "");
            // Ten positions joined by commas. A ticked box saves its text, or its position number
            // if the text is empty; an unticked box leaves the position empty. For example, only
            // boxes 1 and 3 ticked, with txtnum1 empty and txtnum3 "7", gives "1,,7,,,,,,,", which
            // GetData reads back as the same ticks and texts.
            _settingConverter.SetSystemValue("pos_sale_msg", str1);
            strLogDes = "销售会员提示自定义：" + str1;
            vFalValue = str1;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_sale_msg");


            //前台会员卡和储值卡同时使用
            _settingConverter.SetSystemValue("pos_vip_sav", rdoVipSavSameY.Checked ? "1" : "0");
            strLogDes = "前台会员卡和储值卡同时使用：" + (rdoVipSavSameY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipSavSameY.Checked ? "启用" : "不启用");
            // pos_vip_sav is read with default "1"; the explicit value written here replaces that
            // default after the first save.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_sav");

            //前台找零金额记录
            _settingConverter.SetSystemValue("pos_chg_sav", rdoPosChgSavY.Checked ? "1" : "0");
            strLogDes = "前台找零金额记录：" + (rdoPosChgSavY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPosChgSavY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_chg_sav");

            //购物券付款找零
            _settingConverter.SetSystemValue("pos_getnum_gwj", rdoShpPayChgY.Checked ? "1" : "0");
            strLogDes = "购物券付款找零：" + (rdoShpPayChgY.Checked ? "启用" : "不启用");
            vFalValue = (rdoShpPayChgY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_getnum_gwj");

            //按单退货时默认退回礼券（如有礼券）
            _settingConverter.SetSystemValue("pos_return_gift", rdoReturnGiftCertY.Checked ? "1" : "0");
            strLogDes = "按单退货时默认退回礼券（如有礼券）：" + (rdoReturnGiftCertY.Checked ? "启用" : "不启用");
            vFalValue = (rdoReturnGiftCertY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_return_gift");

            //按单退货原单存在礼券付款时,可以部分退货
            _settingConverter.SetSystemValue("pos_giftpart_return", rdoGiftPartReturnY.Checked ? "1" : "0");
            strLogDes = "按单退货原单存在礼券付款时,可以部分退货：" + (rdoGiftPartReturnY.Checked ? "启用" : "不启用");
            vFalValue = (rdoGiftPartReturnY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_giftpart_return");

            //前台注册增加审核功能
            _settingConverter.SetSystemValue("pos_reg_approve", rdosPosApproveY.Checked ? "1" : "0");
            strLogDes = "前台机注册增加审核功能：" + (rdosPosApproveY.Checked ? "启用" : "不启用");
            vFalValue = (rdosPosApproveY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_reg_approve");

            //仅只支持按单退货
            _settingConverter.SetSystemValue("pos_return_bysheet", rdReturnBySheetY.Checked ? "1" : "0");
            strLogDes = "仅只支持按单退货：" + (rdReturnBySheetY.Checked ? "启用" : "不启用");
            vFalValue = (rdReturnBySheetY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_return_bysheet");

            //前台支持助记码销售
            _settingConverter.SetSystemValue("pos_zjm_input", rdosZJMY.Checked ? "1" : "0");
            strLogDes = "前台支持助记码销售 ：" + (rdosZJMY.Checked ? "启用" : "不启用");
            vFalValue = (rdosZJMY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_zjm_input");

            //前台会员卡自动带出储值卡
            _settingConverter.SetSystemValue("pos_auto_savcard", rdoAutoCardY.Checked ? "1" : "0");
            strLogDes = "前台会员卡自动带出储值卡 ：" + (rdoAutoCardY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAutoCardY.Checked ? "启用" : "不启用");
            // While automatic stored-value payment is Y, the handler keeps this pair locked at N,
            // so "0" is written here in that case.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_auto_savcard");

            //前台会员冲减积分禁止键盘输入会员号
            _settingConverter.SetSystemValue("pos_cj_acc_key", rdoCjAccKeyY.Checked ? "1" : "0");
            strLogDes = "前台会员冲减积分禁止键盘输入会员号 ：" + (rdoCjAccKeyY.Checked ? "启用" : "不启用");
            vFalValue = (rdoCjAccKeyY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_cj_acc_key");

            //前台销售商品编码入录禁止模糊查询
            _settingConverter.SetSystemValue("pos_query_item", rdoSaleKeyY.Checked ? "1" : "0");
            strLogDes = "前台销售商品编码入录禁止模糊查询 ：" + (rdoSaleKeyY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSaleKeyY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_query_item");

            //【前台销售计重商品允许改数量】
            _settingConverter.SetSystemValue("pos_scalqty_modify", rdoScalQtyModifyY.Checked ? "1" : "0");
            strLogDes = "前台销售计重商品允许改数量 ：" + (rdoScalQtyModifyY.Checked ? "启用" : "不启用");
            vFalValue = (rdoScalQtyModifyY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_scalqty_modify");

            //【前台会员消费使用会员自身默认营业员】
            _settingConverter.SetSystemValue("pos_vip_saleman", rdoVipPosSalemanY.Checked ? "1" : "0");
            strLogDes = "前台会员消费使用会员自身默认营业员 ：" + (rdoVipPosSalemanY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipPosSalemanY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_saleman");

            //【会员自动绑定营销员功能】
            _settingConverter.SetSystemValue("vip_bind_saleman", rdoVipBindSaleManY.Checked ? "1" : "0");
            strLogDes = "没有所属营销员的会员在前台结算自动绑定当前营销员 ：" + (rdoVipBindSaleManY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipBindSaleManY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "vip_bind_saleman");

            //【按单退货时，如含储值卡付款则默认退回储值卡】
            _settingConverter.SetSystemValue("pos_savpay_savRet", rdoSavPaySavReturnY.Checked ? "1" : "0");
            strLogDes = "按单退货时，如含储值卡付款则默认退回储值卡 ：" + (rdoSavPaySavReturnY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSavPaySavReturnY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_savpay_savRet");

            //【按单退货付款消息提示】
            _settingConverter.SetSystemValue("ret_amt_tips", rdoReturnAmtTips_Y.Checked ? "1" : "0");
            strLogDes = "若原单具有移动支付方式，提示操作员：" + (rdoReturnAmtTips_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoReturnAmtTips_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "ret_amt_tips");

            //【不显示消息提醒】
            _settingConverter.SetSystemValue("chk_no_msg", chkNoMsg.Checked ? "1" : "0");
            strLogDes = "不显示消息提醒：" + (chkNoMsg.Checked ? "启用" : "不启用");
            vFalValue = (chkNoMsg.Checked ? "启用" : "不启用");
            // chk_no_msg follows the checkbox. rdoSavPaySavReturnN_CheckedChanged clears the box,
            // so switching that rule off before saving writes "0".
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "chk_no_msg");

            //【按单退货时，如含积分付款则默认退回积分】
            _settingConverter.SetSystemValue("pos_scorepay_Ret", rdoScorePayRetY.Checked ? "1" : "0");
            strLogDes = "按单退货时，如含积分付款则默认退回积分 ：" + (rdoScorePayRetY.Checked ? "启用" : "不启用");
            vFalValue = (rdoScorePayRetY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_scorepay_Ret");

            //【寄存取货，欠款扣货】
            _settingConverter.SetSystemValue("pos_detain_goods", rdoDetainGoodsY.Checked ? "1" : "0");
            strLogDes = "寄存取货时若此单有欠款则扣留等额的寄存商品 ：" + (rdoDetainGoodsY.Checked ? "启用" : "不启用");
            vFalValue = (rdoDetainGoodsY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_detain_goods");

            //【寄存取货不能输入小数】
            _settingConverter.SetSystemValue("jcqh_no_point", rdoJCNoPointY.Checked ? "1" : "0");
            strLogDes = "寄存取货时不能输入小数 ：" + (rdoJCNoPointY.Checked ? "启用" : "不启用");
            vFalValue = (rdoJCNoPointY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "jcqh_no_point");

            //【只允许会员使用寄存功能】
            _settingConverter.SetSystemValue("pos_vip_detain", rhoOblyVIPUseJCY.Checked ? "1" : "0");
            strLogDes = "只允许会员使用寄存功能 ：" + (rhoOblyVIPUseJCY.Checked ? "启用" : "不启用");
            vFalValue = (rhoOblyVIPUseJCY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_detain");

            //【禁止跨店寄存】
            _settingConverter.SetSystemValue("pos_branch_detain", rhoOnlyBranchUseJCY.Checked ? "1" : "0");
            strLogDes = "禁止跨店寄存 ：" + (rhoOnlyBranchUseJCY.Checked ? "启用" : "不启用");
            vFalValue = (rhoOnlyBranchUseJCY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_branch_detain");

            //【寄存只寄存n天内销售单】
            string getValue = "";
            // pos_jc_limit_days is built as "1/<days>" only after the day count passes the checks
            // below. A failed check shows an alert, focuses the box and returns before
            // SaveSystemValues is called.
            if (rdoJCLimitDaysY.Checked)
            {
                if (JCLimitDays.Text.Trim() != "")
                {
                    // Convert.ToInt32 throws for text that is not an integer or is out of range,
                    // which lands in the outer catch instead of this alert. Zero is accepted and
                    // gives "1/0".
                    if (Convert.ToInt32(JCLimitDays.Text.Trim()) < 0)
                    {
                        Alert("寄存时间启用后，天数必须大于等于0！", Page);
                        JCLimitDays.Focus();
                        return;
                    }
                    else
                    {
                        // The trimmed text, not the parsed number, is stored, so " 15 " becomes
                        // "1/15" and "015" becomes "1/015".
                        string durationDays = JCLimitDays.Text.Trim();
                        getValue += "1";
                        getValue += "/";
                        getValue += durationDays;
                    }
                }
                else
                {
                    Alert("寄存时间启用后，天数不可为空！", Page);
                    JCLimitDays.Focus();
                    return;
                }
            }
            else
            {
                // Off is stored as a plain "0", which GetData reads as off and shows with an empty
                // day box.
                getValue = "0";
            }

            _settingConverter.SetSystemValue("pos_jc_limit_days", getValue);
            strLogDes = "前台寄存只寄存n天内的销售单：" + (rdoJCLimitDaysY.Checked ? "启用,值为：" + JCLimitDays.Text : "不启用");
            vFalValue = (rdoJCLimitDaysY.Checked ? "启用" : "不启用");
            // The log value records only on or off; the day count appears only in strLogDes.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_jc_limit_days");

            //【前台提醒孕妇怀孕情况】
            _settingConverter.SetSystemValue("pos_tx_yhhyqk", rdoYFHYQKY.Checked ? "1" : "0");
            strLogDes = "前台提醒孕妇怀孕情况 ：" + (rdoYFHYQKY.Checked ? "启用" : "不启用");
            vFalValue = (rdoYFHYQKY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_tx_yhhyqk");

            //【前台提醒宝宝生日情况】
            _settingConverter.SetSystemValue("pos_tx_bbsrqk", rdoBBSRQKY.Checked ? "1" : "0");
            strLogDes = "前台提醒宝宝生日情况 ：" + (rdoBBSRQKY.Checked ? "启用" : "不启用");
            vFalValue = (rdoBBSRQKY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_tx_bbsrqk");

            //【孕妇预产期提醒时间】
            _settingConverter.SetSystemValue("pos_tx_ycqtxsj", txtYCQTXSJ.Text.Trim());
            strLogDes = "孕妇预产期提醒时间 ：" + txtYCQTXSJ.Text.Trim();
            vFalValue = txtYCQTXSJ.Text.Trim();
            // Stored and logged as the trimmed text, with no format check.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_tx_ycqtxsj");

            //【件数折按照N数N折计算(阶梯折)】
            _settingConverter.SetSystemValue("pos_jtjsz", rdoSaleJszY.Checked ? "1" : "0");
            strLogDes = "件数折按照N数N折计算(阶梯折) ：" + (rdoSaleJszY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSaleJszY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_jtjsz");

            //【促销优惠过的商品可参与条件组合促销】
            _settingConverter.SetSystemValue("pos_yctj", radYCTJY.Checked ? "1" : "0");
            strLogDes = "促销优惠过的商品可参与条件组合促销 ：" + (radYCTJY.Checked ? "启用" : "不启用");
            vFalValue = (radYCTJY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_yctj");

            //【前台促销方案允许多选】
            _settingConverter.SetSystemValue("pos_selectmorecx", radSelectMoreCXY.Checked ? "1" : "0");
            strLogDes = "前台促销方案允许多选(优惠叠加) ：" + (radSelectMoreCXY.Checked ? "启用" : "不启用");
            vFalValue = (radSelectMoreCXY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_selectmorecx");

            //【偶数特价促销中的奇数部分按照原售价进行销售】
            _settingConverter.SetSystemValue("pos_promotion_odd", radPromotionOddOnSaleOn.Checked ? "1" : "0");
            strLogDes = "偶数特价促销中的奇数部分按照原售价进行销售 ：" + (radPromotionOddOnSaleOn.Checked ? "启用" : "不启用");
            vFalValue = (radPromotionOddOnSaleOn.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_promotion_odd");

            //【本次消费赠送礼券立即生效】
            _settingConverter.SetSystemValue("pos_GWQ_effect", radSendGWQeffectY.Checked ? "1" : "0");
            strLogDes = "本次消费赠送礼券立即生效 ：" + (radSendGWQeffectY.Checked ? "启用" : "不启用");
            vFalValue = (radSendGWQeffectY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_GWQ_effect");

            //【PLUS会员输入商品检测PLUS限额】
            _settingConverter.SetSystemValue("chk_plus_limit_all", rdoCheckPlusLimitY.Checked ? "1" : "0");
            strLogDes = "PLUS会员输入商品检测PLUS限额 ：" + (rdoCheckPlusLimitY.Checked ? "启用" : "不启用");
            vFalValue = (rdoCheckPlusLimitY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "chk_plus_limit_all");

            //【前台13位金额码可享受直接特价】
            _settingConverter.SetSystemValue("pos_cal_qty", rdoPosCalQtyY.Checked ? "1" : "0");
            strLogDes = "前台13位金额码可享受【直接特价】 ：" + (rdoPosCalQtyY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPosCalQtyY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_cal_qty");

            //【促销方案不积分时整单不享受积分】
            _settingConverter.SetSystemValue("promotion_noacc", radPromotionNoAccY.Checked ? "1" : "0");
            strLogDes = "促销方案不积分时整单不享受积分 ：" + (radPromotionNoAccY.Checked ? "启用" : "不启用");
            vFalValue = (radPromotionNoAccY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "promotion_noacc");

            //【销售单据积分付款后整单不享受积分】
            _settingConverter.SetSystemValue("pos_accpay_flag", radVipAccPayFlagY.Checked ? "1" : "0");
            strLogDes = "销售单据积分付款后整单不享受积分 ：" + (radVipAccPayFlagY.Checked ? "启用" : "不启用");
            vFalValue = (radVipAccPayFlagY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_accpay_flag");

            //【销售单据礼券付款后整单不享受积分】
            _settingConverter.SetSystemValue("pos_certpay_flag", radCertAccPayFlagY.Checked ? "1" : "0");
            strLogDes = "销售单据礼券付款后整单不享受积分 ：" + (radCertAccPayFlagY.Checked ? "启用" : "不启用");
            vFalValue = (radCertAccPayFlagY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_certpay_flag");

            //【销售单据整单不享受积分】
            _settingConverter.SetSystemValue("pos_noacc", radPosSaleNoAccY.Checked ? "1" : "0");
            strLogDes = "销售单据整单不享受积分 ：" + (radPosSaleNoAccY.Checked ? "启用" : "不启用");
            vFalValue = (radPosSaleNoAccY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_noacc");

            //【前台专项储值付款后整单不享受积分】
            _settingConverter.SetSystemValue("pos_specsavpay_flag", rdoAccSpecSavY.Checked ? "1" : "0");
            strLogDes = "前台专项储值付款后整单不享受积分 ：" + (rdoAccSpecSavY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAccSpecSavY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_specsavpay_flag");

            _settingConverter.SetSystemValue("pos_acopay_flag", rdoAcoPayY.Checked ? "1" : "0");
            strLogDes = "前台积分订单支付整单不享受积分 ：" + (rdoAcoPayY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAcoPayY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_acopay_flag");

            //【收银员查看前台收银对账金额】
            string strValue = rdoPOSCashierBillY.Checked ? "1" : "0";
            strLogDes = "收银员查看前台收银对账金额 ：" + (rdoPOSCashierBillY.Checked ? "启用" : "不启用");
            // Y stores a plain "1". N stores "0/<rmb>", for example "0/1" when cbCashierBillRMB is
            // ticked, and the log text gains a /RMB part. GetData reads the flag back from the
            // third character.
            if (strValue.Equals("0"))
            {
                strValue = String.Format("{0}/{1}", strValue, cbCashierBillRMB.Checked ? "1" : "0");
                strLogDes = String.Format("{0}/RMB:{1}", strLogDes, cbCashierBillRMB.Checked ? "启用" : "不启用");
            }
            _settingConverter.SetSystemValue("pos_cashierbill", strValue);
            vFalValue = (rdoPOSCashierBillY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_cashierbill");

            //【取消订货时，如含储值卡付款则默认退回储值卡】
            _settingConverter.SetSystemValue("pos_custorder_savret", rdoCustOrderSavPayReturnSavY.Checked ? "1" : "0");
            strLogDes = "取消订货时，如含储值卡付款则默认退回储值卡 ：" + (rdoCustOrderSavPayReturnSavY.Checked ? "启用" : "不启用");
            vFalValue = (rdoCustOrderSavPayReturnSavY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_custorder_savret");

            //【对于一单销售是否可使用多个类型代金券】
            _settingConverter.SetSystemValue("limit_use_cert_num", rdoDJQServalUseY.Checked ? "1" : "0");
            strLogDes = "对于一单销售是否可使用多个类型代金券 ：" + (rdoDJQServalUseY.Checked ? "启用" : "不启用");
            vFalValue = (rdoDJQServalUseY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "limit_use_cert_num");

            //【前台通过授权卡进行授权（限磁卡）】
            _settingConverter.SetSystemValue("pos_tx_cksq", rdoCKSQY.Checked ? "1" : "0");
            strLogDes = "前台通过授权卡进行授权（限磁卡） ：" + (rdoCKSQY.Checked ? "启用" : "不启用");
            vFalValue = (rdoCKSQY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_tx_cksq");

            //【抹零不允许超过】
            string strPosChgAmt = PubClass.FormatAmount(txtPosChgAmt.Text.Trim());
            // The typed amount is reformatted with PubClass.FormatAmount before it is stored and
            // logged, the same formatting GetData uses for display.
            _settingConverter.SetSystemValue("pos_chg_amt", strPosChgAmt);
            strLogDes = "抹零不允许超过：" + strPosChgAmt;
            vFalValue = strPosChgAmt;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_chg_amt");

            //前台会员查询支持线上会员查询
            _settingConverter.SetSystemValue("pos_vip_scan_code", rdoPosVipScanCodeY.Checked ? "1" : "0");
            strLogDes = "前台会员查询支持线上会员查询：" + (rdoPosVipScanCodeY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPosVipScanCodeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_vip_scan_code");

            //【前台对账后打印】
            _settingConverter.SetSystemValue("pos_dzprint", rdoDZPrintY.Checked ? "1" : "0");
            strLogDes = " 前台对账后打印 ：" + (rdoDZPrintY.Checked ? "启用" : "不启用");
            vFalValue = (rdoDZPrintY.Checked ? "启用" : "不启用");
            // While pos_rec_acctime is N, the print pair is locked at N by GetData or
            // RecAcctime_CheckedChanged, so "0" is written here in that case.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_dzprint");


            //【储值卡付款余额不足时弹出充值窗口】
            _settingConverter.SetSystemValue("savecd_pmp_insuffbal", rdoPromptOfInsufficientBalY.Checked ? "1" : "0");
            strLogDes = "储值卡付款余额不足时弹出充值窗口：" + (rdoPromptOfInsufficientBalY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPromptOfInsufficientBalY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "savecd_pmp_insuffbal");

            //仅限会员挂账
            _settingConverter.SetSystemValue("only_members_debts", rdOnlyMembersDebtsY.Checked ? "1" : "0");
            strLogDes = "仅限会员挂账：" + (rdOnlyMembersDebtsY.Checked ? "启用" : "不启用");
            vFalValue = (rdOnlyMembersDebtsY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "only_members_debts");

            //禁止计次充值手工录入
            _settingConverter.SetSystemValue("no_jc_enter", rdNoJCEnterY.Checked ? "1" : "0");
            strLogDes = "禁止计次充值手工录入：" + (rdNoJCEnterY.Checked ? "启用" : "不启用");
            vFalValue = (rdNoJCEnterY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "no_jc_enter");

            //前台计次消费必须选择技师
            _settingConverter.SetSystemValue("jc_tech_enter", rdJCTechEnterY.Checked ? "1" : "0");
            strLogDes = "前台计次消费必须选择技师：" + (rdJCTechEnterY.Checked ? "启用" : "不启用");
            vFalValue = (rdJCTechEnterY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "jc_tech_enter");

            //【捆绑商品允许寄存】
            _settingConverter.SetSystemValue("combsplit_itemno_jc", rdoCombsplitItemnoJCY.Checked ? "1" : "0");
            strLogDes = "捆绑商品允许寄存：" + (rdoCombsplitItemnoJCY.Checked ? "启用" : "不启用");
            vFalValue = (rdoCombsplitItemnoJCY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "combsplit_itemno_jc");

            //【按付款方式设置开启钱箱】
            _settingConverter.SetSystemValue("open_drawer_bypayway", rdOpenDrawerByPayWayY.Checked ? "1" : "0");
            strLogDes = "按付款方式设置开启钱箱：" + (rdOpenDrawerByPayWayY.Checked ? "启用" : "不启用");
            vFalValue = (rdOpenDrawerByPayWayY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "open_drawer_bypayway");

            //【前台收银员通用】
            _settingConverter.SetSystemValue("cashier_all_use", rdPosCashierAllBranchUse_Y.Checked ? "1" : "0");
            strLogDes = "前台收银员通用：" + (rdPosCashierAllBranchUse_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdPosCashierAllBranchUse_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "cashier_all_use");

            //【仅限总部】
            _settingConverter.SetSystemValue("chk_head_shared", chkIsHead.Checked ? "1" : "0");
            strLogDes = "仅限总部：" + (chkIsHead.Checked ? "启用" : "不启用");
            vFalValue = (chkIsHead.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "chk_head_shared");

            //客至会员断网模式
            _settingConverter.SetSystemValue("kz_vip_offline", rdPosKZVipOffline_Y.Checked ? "1" : "0");
            strLogDes = "客至断网会员销售：" + (rdPosKZVipOffline_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdPosKZVipOffline_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "kz_vip_offline");

            //客至寄存取货
            _settingConverter.SetSystemValue("kz_vip_st_hid", rdPosKZVipStHid_Y.Checked ? "1" : "0");
            strLogDes = "客至寄存/取货功能：" + (rdPosKZVipStHid_Y.Checked ? "隐藏" : "显示");
            vFalValue = (rdPosKZVipStHid_Y.Checked ? "隐藏" : "显示");
            // The log for this key uses 隐藏 and 显示 instead of 启用 and 不启用, but the stored value is
            // still "1" for Y.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "kz_vip_st_hid");


            //是否客至零售中台模式
            _settingConverter.SetSystemValue("kz_is_platpos", rdPosKZPlatform_Plat.Checked ? "1" : "0");
            strLogDes = "客至零售中台/客至专业版：" + (rdPosKZPlatform_Plat.Checked ? "零售中台" : "专业版");
            vFalValue = (rdPosKZPlatform_Plat.Checked ? "零售中台" : "专业版");
            // Pro writes "0". The log names the two editions instead of using 启用/不启用.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "kz_is_platpos");

            //【仅限总部】 
            _settingConverter.SetSystemValue("pos_enable_jalvino_vip", cbEnableSIXUNVIP.Checked ? "1" : "0");
            strLogDes = "仅限总部：" + (cbEnableSIXUNVIP.Checked ? "启用" : "不启用");
            vFalValue = (cbEnableSIXUNVIP.Checked ? "启用" : "不启用");
            // Written from the checkbox state alone, whichever platform radio is chosen.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_enable_jalvino_vip");

            //【启用客至一体化 】 
            _settingConverter.SetSystemValue("pos_enable_kzyth", cbEnableKZYTH.Checked ? "1" : "0");
            strLogDes = "启用客至一体化：" + (cbEnableKZYTH.Checked ? "启用" : "不启用");
            vFalValue = (cbEnableKZYTH.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_enable_kzyth");

            //快速录单允许审核
            _settingConverter.SetSystemValue("qr_open_approve", rdoQROpenApprove_Y.Checked ? "1" : "0");
            strLogDes = "快速录单可以审核：" + (rdoQROpenApprove_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoQROpenApprove_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "qr_open_approve");

            //前台购物券付款前筛选购物券类型
            _settingConverter.SetSystemValue("gwq_select", rdoGWQSelect_Y.Checked ? "1" : "0");
            strLogDes = "结算时弹出购物券选择：" + (rdoGWQSelect_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoGWQSelect_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "gwq_select");

            //前台结算自动带出金额
            _settingConverter.SetSystemValue("default_amount", rdoDefaultAmount_Y.Checked ? "1" : "0");
            strLogDes = "结算界面自动默认销售金额为结算金额：" + (rdoDefaultAmount_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoDefaultAmount_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "default_amount");

            //前台银行卡结账输入银行卡号
            _settingConverter.SetSystemValue("Bank_Require_CardNo", rdoBankPayRequireCardNo_Y.Checked ? "1" : "0");
            strLogDes = "银行卡结账时必须输入银行卡号：" + (rdoBankPayRequireCardNo_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoBankPayRequireCardNo_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "Bank_Require_CardNo");

            //是否允许总部给分店发礼券
            _settingConverter.SetSystemValue("send_tax_input", RadioSendBranchY.Checked ? "1" : "0");
            strLogDes = "允许总部为门店发放礼券：" + (RadioSendBranchY.Checked ? "启用" : "不启用");
            vFalValue = (RadioSendBranchY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "send_tax_input");

            //前台淘汰商品下载
            _settingConverter.SetSystemValue("pos_no_down_novalid", rdoOutGoods_Y.Checked ? "1" : "0");
            strLogDes = "前台淘汰商品下载：" + (rdoOutGoods_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoOutGoods_Y.Checked ? "启用" : "不启用");
            // pos_no_down_novalid is read with default "1"; saving writes the explicit value.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_no_down_novalid");


            //前台人民币现金支付再次确认
            _settingConverter.SetSystemValue("pos_rmbpay_alert", rdoAlertRMBPay_Y.Checked ? "1" : "0");
            strLogDes = "前台人民币现金结算时需操作员再次确认：" + (rdoAlertRMBPay_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoAlertRMBPay_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_rmbpay_alert");

            //前台取货是否输入寄存密码
            _settingConverter.SetSystemValue("pos_QHPwd", rdoQHPwdY.Checked ? "1" : "0");
            strLogDes = "会员寄存取货输入密码：" + (rdoQHPwdY.Checked ? "启用" : "不启用");
            vFalValue = (rdoQHPwdY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_QHPwd");

            //前台取货是否填写验证码
            _settingConverter.SetSystemValue("pos_QHCode", rdoQHCheckMode_Y.Checked ? "1" : "0");
            strLogDes = "会员寄存取货输入验证码：" + (rdoQHCheckMode_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoQHCheckMode_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_QHCode");

            //取货验证码有效期
            string getCodeValidTime = txtQHCodeValidTime.Text.Trim();
            // Converter.Get is given 5 as the fallback, and any result of zero or below is
            // replaced by 5 as well. So "0" and "-3" both store "5", while "10" stores "10".
            int getCodeValidTime1 = Converter.Get<int>(getCodeValidTime, 5);
            if (getCodeValidTime1 <= 0)
            {
                getCodeValidTime1 = 5;
            }
            getCodeValidTime = getCodeValidTime1.ToString();
            _settingConverter.SetSystemValue("pos_QHCode_ValidTime", getCodeValidTime);
            strLogDes = "会员寄存取货验证码有效期：" + getCodeValidTime;
            vFalValue = getCodeValidTime;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_QHCode_ValidTime");

            //取货是否允许修改手机号
            _settingConverter.SetSystemValue("pos_qhcheck_modify_mobile", rdoQHCheckModifyMobile_Y.Checked ? "1" : "0");
            strLogDes = "会员取货验证码校验时允许修改手机号：" + (rdoQHCheckModifyMobile_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoQHCheckModifyMobile_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_qhcheck_modify_mobile");

            //前台取货 是否查看/自动填写验证码
            _settingConverter.SetSystemValue("look_codemsg_jc", rdoLookCodeY.Checked ? "1" : "0");
            strLogDes = "会员寄存取货时收银员可以查看验证码：" + (rdoLookCodeY.Checked ? "启用" : "不启用");
            vFalValue = (rdoLookCodeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "look_codemsg_jc");

            _settingConverter.SetSystemValue("autofill_codemsg_jc", rdoAutoFillCodeY.Checked ? "1" : "0");
            strLogDes = "会员寄存取货时自动填写验证码：" + (rdoAutoFillCodeY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAutoFillCodeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "autofill_codemsg_jc");

            //前台交易查询不到上一单
            _settingConverter.SetSystemValue("pos_only_search_last_order", rdoOnlySearchLastOrder_Y.Checked ? "1" : "0");
            strLogDes = "交易查询仅允许查询最后一单：" + (rdoOnlySearchLastOrder_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoOnlySearchLastOrder_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_only_search_last_order");

            //前台禁止输入批次号销售
            _settingConverter.SetSystemValue("pos_non_input_batch_sale", rdoBanInputBatchSale_Y.Checked ? "1" : "0");
            strLogDes = "禁止前台销售手工输入批次号销售：" + (rdoBanInputBatchSale_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoBanInputBatchSale_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_non_input_batch_sale");

            //前台移动支付支持与其他付款方式同时存在再次确认  
            _settingConverter.SetSystemValue("pos_payway_other", rdoRMBPayY.Checked ? "1" : "0");
            strLogDes = "前台移动支付支持与其他付款方式同时存在再次确认：" + (rdoRMBPayY.Checked ? "启用" : "不启用");
            vFalValue = (rdoRMBPayY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_payway_other");

            //【扫码支付即会员】
            _settingConverter.SetSystemValue("pos_pay_vip", rdoPayCorrespond_Y.Checked ? "1" : "0");
            strLogDes = "扫码支付即会员：" + (rdoPayCorrespond_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoPayCorrespond_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_pay_vip");
            // pos_notips_unvip is written only while scan-to-pay-as-member is on, and then as "1"
            // only if the box is both Visible and ticked. When the parent is off, this page writes
            // nothing for that key.
            if (rdoPayCorrespond_Y.Checked)
            {
                //不提示未找到会员的警告框
                _settingConverter.SetSystemValue("pos_notips_unvip", cbNoTipsUnVip.Visible && cbNoTipsUnVip.Checked ? "1" : "0");
            }

            //订货资料按单退货包含券包
            _settingConverter.SetSystemValue("pos_no_use_giftgroup_return", rdoNoUserGiftGroup_Y.Checked ? "1" : "0");
            strLogDes = "未使用的券包允许退款：" + (rdoNoUserGiftGroup_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoNoUserGiftGroup_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_no_use_giftgroup_return");

            //线下同类型礼券每单仅能使用一张
            _settingConverter.SetSystemValue("pos_no_gifttype_useone", rdoGiftOnlyUseOne_Y.Checked ? "1" : "0");
            strLogDes = "线下同类型礼券每单只能使用一张：" + (rdoGiftOnlyUseOne_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoGiftOnlyUseOne_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_no_gifttype_useone");

            //待核销消息提醒
            _settingConverter.SetSystemValue("msg_to_be_cancel", rdoToBeCancel_Y.Checked ? "1" : "0");
            strLogDes = "待核销消息提醒：" + (rdoToBeCancel_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoToBeCancel_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "msg_to_be_cancel");

            _settingConverter.SetSystemValue("gift_query_nolimit", rdoGiftQueryNoLimit_Y.Checked ? "1" : "0");
            strLogDes = "礼券汇总允许跨门店查询：" + (rdoGiftQueryNoLimit_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoGiftQueryNoLimit_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "gift_query_nolimit");

            //线上礼券付款每笔限用
            string getGfitNum = TxtOnlineGfitNum.Text.Trim();
            // Stored as the trimmed text with no number check.
            _settingConverter.SetSystemValue("pos_no_OnLineGiftNum", getGfitNum);
            strLogDes = "线上礼券付款单次限用：" + getGfitNum;
            vFalValue = getGfitNum;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_no_OnLineGiftNum");

            //前台销售支持附加码后6位模糊查询
            _settingConverter.SetSystemValue("code_search_like", rdoCodeSearchLike_Y.Checked ? "1" : "0");
            strLogDes = "前台销售支持附加码后6位模糊查询：" + (rdoCodeSearchLike_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoCodeSearchLike_Y.Checked ? "启用" : "不启用");

            // 前台自动接单打印
            _settingConverter.SetSystemValue("automatic_getbill", rdoAutomaticGetbill_Y.Checked ? "1" : "0");
            strLogDes = "前台自动接单打印：" + (rdoAutomaticGetbill_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoAutomaticGetbill_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "automatic_getbill");

            //【禁止折扣的商品可按促销方案折扣】
            _settingConverter.SetSystemValue("discount_by_cuxiao", rdoDiscountByCuXiao_Y.Checked ? "1" : "0");
            strLogDes = "禁止折扣的商品可按促销方案折扣：" + (rdoDiscountByCuXiao_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoDiscountByCuXiao_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "discount_by_cuxiao");

            //【结算界面自动识别会员优惠券】
            _settingConverter.SetSystemValue("set_user_pop_coupon", rdoSetUserPopCouponWhenPay_Y.Checked ? "1" : "0");
            strLogDes = "结算界面自动识别会员优惠券：" + (rdoSetUserPopCouponWhenPay_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoSetUserPopCouponWhenPay_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "set_user_pop_coupon");

            //【结算界面自动使用储值付款】
            _settingConverter.SetSystemValue("set_user_pop_savpay", rdoSetUserPopSavPayWhenPay_Y.Checked ? "1" : "0");
            strLogDes = "结算界面自动使用储值付款：" + (rdoSetUserPopSavPayWhenPay_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoSetUserPopSavPayWhenPay_Y.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "set_user_pop_savpay");

            //【结算界面自动使用储值卡】
            _settingConverter.SetSystemValue("set_tot_use_savcard", rdoTotAutoUseSavCard_Y.Checked ? "1" : "0");
            strLogDes = "结算界面自动使用储值卡：" + (rdoTotAutoUseSavCard_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoTotAutoUseSavCard_Y.Checked ? "启用" : "不启用");
            // While automatic stored-value payment is Y, this pair is locked at N by the handler,
            // so "0" is written.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "set_tot_use_savcard");

            //【结算界面自动使用优惠券提示】
            _settingConverter.SetSystemValue("set_user_pop_coupon_tip", rdoSetUserPopCouponWhenPayTip_Y.Checked ? "1" : "0");
            strLogDes = "结算界面自动使用优惠券提示：" + (rdoSetUserPopCouponWhenPayTip_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoSetUserPopCouponWhenPayTip_Y.Checked ? "启用" : "不启用");
            // The coupon tip is locked at N while its parent is N, so "0" is written in that case.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "set_user_pop_coupon_tip");

            //【结算界面自动使用储值卡提示】
            _settingConverter.SetSystemValue("set_user_pop_savpay_tip", rdoSetUserPopSavPayWhenPayTip_Y.Checked ? "1" : "0");
            strLogDes = "结算界面自动使用储值卡提示：" + (rdoSetUserPopSavPayWhenPayTip_Y.Checked ? "启用" : "不启用");
            vFalValue = (rdoSetUserPopSavPayWhenPayTip_Y.Checked ? "启用" : "不启用");
            // Likewise, the stored-value tip is locked at N while its parent is N.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "set_user_pop_savpay_tip");

            //【结算加速】
            _settingConverter.SetSystemValue("async_tot", rdoAsyncTotY.Checked ? "1" : "0");
            strLogDes = "结算加速：" + (rdoAsyncTotY.Checked ? "启用" : "不启用");
            vFalValue = (rdoAsyncTotY.Checked ? "启用" : "不启用");
            // async_tot is read with default "1"; saving writes the explicit value.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "async_tot");

            //前台会员一键查询模式
            _settingConverter.SetSystemValue("common_vip_input", rdoCommonVipInputY.Checked ? "1" : "0");
            strLogDes = "前台会员一键查询模式：" + (rdoCommonVipInputY.Checked ? "启用" : "不启用");
            vFalValue = (rdoCommonVipInputY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "common_vip_input");

            //前台IC卡类型允许手工输入会员号
            _settingConverter.SetSystemValue("pos_icvip_input", rdoICVipInputY.Checked ? "1" : "0");
            strLogDes = "前台IC卡类型允许手工输入会员号：" + (rdoICVipInputY.Checked ? "启用" : "不启用");
            vFalValue = (rdoICVipInputY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_icvip_input");

            //前台会员消费查询不限制门店
            _settingConverter.SetSystemValue("pos_query_vipsale_all", rdoVipSaleQueryAllY.Checked ? "1" : "0");
            strLogDes = "前台会员消费查询不限制门店：" + (rdoVipSaleQueryAllY.Checked ? "启用" : "不启用");
            vFalValue = (rdoVipSaleQueryAllY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_query_vipsale_all");

            //按单退货禁止更改营业员
            _settingConverter.SetSystemValue("pos_return_nomod_saleman", rdoReturnNotModSaleManY.Checked ? "1" : "0");
            strLogDes = "按单退货禁止更改营业员：" + (rdoReturnNotModSaleManY.Checked ? "启用" : "不启用");
            vFalValue = (rdoReturnNotModSaleManY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_return_nomod_saleman");

            //前台小票启用新格式
            _settingConverter.SetSystemValue("pos_flowno_print_type", rdoFlowNoPrintNewTypeY.Checked ? "1" : "0");
            strLogDes = "前台小票启用新格式：" + (rdoFlowNoPrintNewTypeY.Checked ? "启用" : "不启用");
            vFalValue = (rdoFlowNoPrintNewTypeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_flowno_print_type");

            //【PLUS会员欢迎】
            _settingConverter.SetSystemValue("pos_plus_welcome_tips", rdoPlusWelcomeTipsY.Checked ? "1" : "0");
            strLogDes = "前台增加PLUS会员欢迎提示：" + (rdoPlusWelcomeTipsY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPlusWelcomeTipsY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_plus_welcome_tips");

            //【PLUS会员身份验证】
            _settingConverter.SetSystemValue("pos_plus_authentication", rdoPlusAuthenticationY.Checked ? "1" : "0");
            strLogDes = "前台增加PLUS会员身份验证：" + (rdoPlusAuthenticationY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPlusAuthenticationY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_plus_authentication");

            //【储值限定发卡门店使用】
            _settingConverter.SetSystemValue("pos_sav_usebranchno", rdoSavPayUseSendBranchNoY.Checked ? "1" : "0");
            strLogDes = "储值消费时限发卡门店使用：" + (rdoSavPayUseSendBranchNoY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSavPayUseSendBranchNoY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_sav_usebranchno");

            //【前台促销送券时，券类型限定发放门店必须包含当前门店】
            _settingConverter.SetSystemValue("SpecSendGift_BrandNo", rdoSpecSendGiftFiterBrandY.Checked ? "1" : "0");
            strLogDes = "前台促销送券时，券类型限定发放门店必须包含当前门店：" + (rdoSpecSendGiftFiterBrandY.Checked ? "启用" : "不启用");
            vFalValue = (rdoSpecSendGiftFiterBrandY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "SpecSendGift_BrandNo");

            //【按单退货时，如果RMB退款金额超出原单RMB付款金额则给出提示】
            _settingConverter.SetSystemValue("pos_return_rmb_tip", rdoPosReturnBySheetRmbTipY.Checked ? "1" : "0");
            strLogDes = "按单退货时，如果RMB退款金额超出原单RMB付款金额则给出提示：" + (rdoPosReturnBySheetRmbTipY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPosReturnBySheetRmbTipY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_return_rmb_tip");

            //【加盟商跨店取货】
            _settingConverter.SetSystemValue("nlimit_luggege_byjm", rdoJMZBJCQHY.Checked ? "1" : "0");
            strLogDes = "加盟商跨店取货：" + (rdoJMZBJCQHY.Checked ? "启用" : "不启用");
            vFalValue = (rdoJMZBJCQHY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "nlimit_luggege_byjm");

            //【寄存允许跨店取货】
            _settingConverter.SetSystemValue("nlimit_get_luggege", rdoluggegeY.Checked ? "1" : "0");
            strLogDes = "寄存允许跨店取货：" + (rdoluggegeY.Checked ? "启用" : "不启用");
            vFalValue = (rdoluggegeY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "nlimit_get_luggege");

            //【加盟商跨店取货】
            _settingConverter.SetSystemValue("nlimit_luggege_jmd", rdoFibJmdQHY.Checked ? "1" : "0");
            strLogDes = "加盟商跨店取货：" + (rdoFibJmdQHY.Checked ? "启用" : "不启用");
            vFalValue = (rdoFibJmdQHY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "nlimit_luggege_jmd");

            //【前台销售成分商品，当库存不足时，自动拆分成成分商品】
            _settingConverter.SetSystemValue("pos_sale_part_itemstock", rdoPosSalePartItemNoStockCfY.Checked ? "1" : "0");
            strLogDes = "前台销售成分商品，当库存不足时，自动拆分成成分商品：" + (rdoPosSalePartItemNoStockCfY.Checked ? "启用" : "不启用");
            vFalValue = (rdoPosSalePartItemNoStockCfY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_sale_part_itemstock");

            //【前台礼券付款后不再赠送礼券】
            _settingConverter.SetSystemValue("pos_certpay_notsend", rdoCertPayNotSendY.Checked ? "1" : "0");
            strLogDes = "前台礼券付款后不再赠送礼券：" + (rdoCertPayNotSendY.Checked ? "启用" : "不启用");
            vFalValue = (rdoCertPayNotSendY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_certpay_notsend");

            //买满送时，与赠送商品相同货号的特价商品恢复原价
            //不限会员
            _settingConverter.SetSystemValue("mms_to_source_price", rdoMMSSourcePriceY.Checked ? "1" : "0");
            strLogDes = "买满送时，与赠送商品相同货号的特价商品恢复原价：" + (rdoMMSSourcePriceY.Checked ? "启用" : "不启用");
            vFalValue = (rdoMMSSourcePriceY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "mms_to_source_price");

            //会员可以自动获取
            _settingConverter.SetSystemValue("mms_to_source_price_all", rdoMMSSourcePriceALLY.Checked ? "1" : "0");
            strLogDes = "买满送时，与赠送商品相同货号的特价商品恢复原价：" + (rdoMMSSourcePriceALLY.Checked ? "启用" : "不启用");
            vFalValue = (rdoMMSSourcePriceALLY.Checked ? "启用" : "不启用");
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "mms_to_source_price_all");

            //取货验证码发送模式
            string getQHCodeModel = "0";
            // Reverse of the GetData mapping: Model2 saves "1", Model1 saves "2", and Model3 or no
            // selection keeps "0".
            if (rdoQHCodeModel2.Checked)
            {
                getQHCodeModel = "1";
            }
            if (rdoQHCodeModel1.Checked)
            {
                getQHCodeModel = "2";
            }

            _settingConverter.SetSystemValue("pos_QHCode_model", getQHCodeModel);
            strLogDes = "取货验证码发送模式：" + getQHCodeModel;
            vFalValue = getQHCodeModel;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "pos_QHCode_model");


            //实收金额上下浮动值
            var val1 = PubClass.FormatAmount(txtJKAmtDown.Text.Trim());
            // Both amounts are reformatted with PubClass.FormatAmount before they are stored,
            // matching the display format in GetData.
            var val2 = PubClass.FormatAmount(txtJKAmtUp.Text.Trim());
            _settingConverter.SetSystemValue("jk_down_amt", val1);
            strLogDes = "缴款金额低于实收金额的提示金额：" + val1;
            vFalValue = val1;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "jk_down_amt");

            _settingConverter.SetSystemValue("jk_up_amt", val2);
            strLogDes = "缴款金额高于实收金额的提示金额：" + val2;
            vFalValue = val2;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "jk_up_amt");

            //实收金额上下浮动是否提示
            string val3 = "0";
            // Three-way encoding: N or nothing checked gives "0", Y gives "1", and Y1 gives "2".
            // The Y1 test runs last, so it wins if both Y and Y1 were checked.
            if (rdoJKAmtDownY.Checked)
            {
                val3 = "1";
            }
            if (rdoJKAmtDownY1.Checked)
            {
                val3 = "2";
            }
            _settingConverter.SetSystemValue("jk_down_alert", val3);
            strLogDes = "缴款金额高于实收金额是否提示：" + val3;
            vFalValue = val3;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "jk_down_alert");
            // Same encoding for the upper-limit alert.
            string val4 = "0";
            if (rdoJKAmtUpY.Checked)
            {
                val4 = "1";
            }
            if (rdoJKAmtUpY1.Checked)
            {
                val4 = "2";
            }
            _settingConverter.SetSystemValue("jk_up_alert", val4);
            strLogDes = "缴款金额低于实收金额是否提示：" + val4;
            vFalValue = val4;
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "jk_up_alert");

            //【收银缴款允许负缴款录入】
            _settingConverter.SetSystemValue("jk_amt_fs", rdoJKAmtFsY.Checked ? "1" : "0");
            strLogDes = "收银缴款允许负缴款录入：" + (rdoJKAmtFsY.Checked ? "启用" : "不启用");
            vFalValue = rdoJKAmtFsY.Checked ? "启用" : "不启用";
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, strTableName, "jk_amt_fs");

            //是否启用促销中台功能(适用安卓POS)
            _settingConverter.SetSystemValue("use_Pub_ZKProm", rdoAndroidPromY.Checked ? "1" : "0");
            // The Android flags are read through saleSetting in GetData but written here through
            // _settingConverter under these keys. Their log entries pass typeof(t_sys_system).Name
            // as the table instead of strTableName.
            strLogDes = $"是否启用促销中台功能(适用安卓POS)：{(rdoAndroidPromY.Checked ? "启用" : "不启用")}";
            // The state string is passed directly as the log value instead of going through
            // vFalValue.
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, rdoAndroidPromY.Checked ? "启用" : "不启用", typeof(t_sys_system).Name, "use_Pub_ZKProm");

            //是否启用方案促销
            _settingConverter.SetSystemValue("use_Pub_PromIF", rdoAndroidPromPlanY.Checked ? "1" : "0");
            strLogDes = $"是否启用方案促销：{(rdoAndroidPromPlanY.Checked ? "启用" : "不启用")}";
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, rdoAndroidPromPlanY.Checked ? "启用" : "不启用", typeof(t_sys_system).Name, "use_Pub_PromIF");

            //优惠过的商品参与买满促销
            _settingConverter.SetSystemValue("pos_cx_ma_sepcitem", rdoAndroidDiscountInPromY.Checked ? "1" : "0");
            strLogDes = $"优惠过的商品参与买满促销：{(rdoAndroidDiscountInPromY.Checked ? "启用" : "不启用")}";
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, rdoAndroidDiscountInPromY.Checked ? "启用" : "不启用", typeof(t_sys_system).Name, "pos_cx_ma_sepcitem");

            //相同促销范围的买满送赠品促销方案只能选择一个
            _settingConverter.SetSystemValue("pos_one_fgmg", rdoAndroidOnlyOneInSameRangeY.Checked ? "1" : "0");
            strLogDes = $"相同促销范围的买满送赠品促销方案只能选择一个：{(rdoAndroidOnlyOneInSameRangeY.Checked ? "启用" : "不启用")}";
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, rdoAndroidOnlyOneInSameRangeY.Checked ? "启用" : "不启用", typeof(t_sys_system).Name, "pos_one_fgmg");

            //前台促销选择赠品/礼券时允许修改赠送数量
            _settingConverter.SetSystemValue("pos_cx_num_modify", rdoAndroidModifyQtyWhenSendY.Checked ? "1" : "0");
            strLogDes = $"前台促销选择赠品/礼券时允许修改赠送数量：{(rdoAndroidModifyQtyWhenSendY.Checked ? "启用" : "不启用")}";
            _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, rdoAndroidModifyQtyWhenSendY.Checked ? "启用" : "不启用", typeof(t_sys_system).Name, "pos_cx_num_modify");


            // Skipped entirely unless isSetChangeSalePrice is true, so the HTML radios and server
            // fields are neither saved nor logged otherwise.
            if (isSetChangeSalePrice)
            {
                //允许改价
                if (ChangSalePriceY.Checked)
                {
                    _settingConverter.SetSystemValue("ChangeSalePrice", "1");
                }
                else
                {
                    _settingConverter.SetSystemValue("ChangeSalePrice", "0");
                }
                strLogDes = "允许前台调价：" + (ChangSalePriceY.Checked ? "启用" : "不启用");
                vFalValue = (ChangSalePriceY.Checked ? "启用" : "不启用");
                // The price-change entries pass the literal "t_sys_system" as the table, the same
                // name the Android entries get from typeof.
                _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, "t_sys_system", "ChangeSalePrice");

                //是否允许前台制作要货单
                if (TakeGoodsY.Checked)
                {
                    _settingConverter.SetSystemValue("TakeGoods", "1");
                }
                else
                {
                    _settingConverter.SetSystemValue("TakeGoods", "0");
                }
                strLogDes = "允许前台制作分店要货单：" + (TakeGoodsY.Checked ? "启用" : "不启用");
                vFalValue = (TakeGoodsY.Checked ? "启用" : "不启用");
                _settingConverter.GetOperLog(strTabDes, strLogDes, strOperate, vFalValue, "t_sys_system", "TakeGoods");

                // Server settings are written only if at least one of the two features is Y. With
                // both off, this page writes none of the server keys.
                if (TakeGoodsY.Checked || ChangSalePriceY.Checked)
                {
                    _settingConverter.SetSystemValue("ChangeSalePriceSN", txtServerName.Value.Trim().ToString());
                    _settingConverter.SetSystemValue("ChangeSalePriceSP", txtServerPort.Value.Trim().ToString());
                    // The login name goes to ChangeSalePriceDBU, a key GetData does not read,
                    // because the box is refilled from the connection string on each first load.
                    _settingConverter.SetSystemValue("ChangeSalePriceDBU", txtServerLoginName.Value.Trim().ToString());
                    string serverLoginPassword = txtServerLoginPassword.Value.Trim().ToString();
                    // The password box is never filled on load, so an empty box means the stored
                    // password falls back to the PASSWORD entry of the eShop connection string. A
                    // typed password is stored as entered after trimming.
                    if (string.IsNullOrEmpty(serverLoginPassword))
                    {
                        serverLoginPassword = GetEShopConnectionValue("PASSWORD");
                    }
                    _settingConverter.SetSystemValue("ChangeSalePriceDBP", serverLoginPassword);
                    _settingConverter.SetSystemValue("ChangeSalePriceDBN", txtDbName.Value.Trim().ToString());
                }
            }
            // Registered before the save result is known, so SetRadio() is part of the response
            // whether SaveSystemValues succeeds or fails.
            RegisterJs("SetRadio();", this.Page);
            // Called once, after all the SetSystemValue calls. Its IsSuccess and Message decide
            // which alert is shown.
            ResultResponse<bool> resultDescribe = _settingConverter.SaveSystemValues();
            if (!resultDescribe.IsSuccess)
            {
                Alert(resultDescribe.Message, this.Page);
                return;
            }
            else
            {
                // On success the alert tells the user that the front-end POS must download again
                // before the changes apply.
                string msg = string.Format("保存成功,前台POS需要重新下载才能生效!!!");
                Alert(msg, this.Page);
            }
        }
        catch (Exception e)
        {
            // Any exception thrown above ends here. The alert shows 保存失败 followed by the exception
            // message, and SaveSystemValues is not reached if the exception came before it.
            Alert("保存失败！\n" + e.Message, this.Page);
        }
    }

    /// <summary>
    /// Returns one entry of the issESHOP5 connection string, such as "USER ID" or "PASSWORD", or an
    /// empty string when no entry matches. The configured value is stored encoded, and which
    /// decoding applies depends on whether eShopEN.ini exists in the site root.
    /// </summary>
    private string GetEShopConnectionValue(string name)
    {
        string eShopEN = "";
        // With the marker file present, the configured value is decrypted twice with
        // RsaHelper.DESDecrypt, inner call first, each pass with its own key. The result is then
        // deserialised from JSON as a single string.
        if (System.IO.File.Exists(HttpContext.Current.Server.MapPath("~/eShopEN.ini")))
        {
            //新方式解密
            eShopEN = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(JalviNo.CalteNo.Common.RsaHelper.DESDecrypt(ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString, "DES_KEY_PLACEHOLDER_1"), "DES_KEY_PLACEHOLDER_2"));
        }
        else
        {
            //老方式解密：Base64
            eShopEN = System.Text.ASCIIEncoding.ASCII.GetString(Convert.FromBase64String(ConfigurationManager.ConnectionStrings["issESHOP5"].ConnectionString));
        }

        // The decoded text is parsed as semicolon-separated key=value pairs, for example "Data
        // Source=db1;User ID=abc".
        if (!string.IsNullOrEmpty(eShopEN))
        {
            string[] eShopData = eShopEN.Split(';');
            for (int i = 0; i < eShopData.Count(); i++)
            {
                // Only the key is upper-cased, so callers must pass the name in upper case, as
                // "USER ID" and "PASSWORD" are. A space after a semicolon stays part of the next
                // key, so "; User ID=abc" would not match.
                if (eShopData[i].Split('=')[0].ToUpper() == name)
                {
                    // Returns the text between the first and second '=' of the first matching
                    // pair; later pairs with the same key are not examined.
                    return eShopData[i].Split('=')[1];
                }
            }
        }
        // Reached when no pair matched, or when decoding produced an empty string.
        return "";
    }

    /// <summary>
    /// Gives the start index of the display number inside one pos_sale_msg entry: the position just
    /// after the first '/', or 0 when there is no slash. For "a/5", IndexOf returns 1 and the
    /// method returns 2, so Substring(2) yields "5"; for "5" it returns 0 and the whole entry is
    /// used.
    /// </summary>
    private int GetPosSaleMsgSubStringIndex(string str)
    {
        // Empty or whitespace entries give 0. GetData calls this only for non-empty entries, so an
        // entry of a single space is shown as is.
        if (string.IsNullOrWhiteSpace(str))
        {
            return 0;
        }

        int index = str.IndexOf('/');
        if (index < 0)
        {
            index = 0;
        }
        else
        {
            // For an entry ending in a slash, such as "a/", the result equals the length, and
            // Substring returns an empty string without throwing.
            index = index + 1;
        }
        return index;
    }

    //促销中台方案
    private void InitAndroidCtrlsCheckStatus()
    {
        // Starts with the root switch off; GetData replaces it with the service value afterwards.
        rdoAndroidPromY.Checked = false;
        rdoAndroidPromN.Checked = !rdoAndroidPromY.Checked;

        // Chained assignment: the false on the right is assigned to every Enabled property in the
        // chain, which locks all four child pairs.
        rdoAndroidPromPlanY.Enabled = rdoAndroidPromPlanN.Enabled = rdoAndroidDiscountInPromY.Enabled = rdoAndroidDiscountInPromN.Enabled = rdoAndroidOnlyOneInSameRangeY.Enabled = rdoAndroidOnlyOneInSameRangeN.Enabled = rdoAndroidModifyQtyWhenSendY.Enabled = rdoAndroidModifyQtyWhenSendN.Enabled = false;
        // All four children start at N; their Y radios are not changed here.
        rdoAndroidPromPlanN.Checked = rdoAndroidDiscountInPromN.Checked = rdoAndroidOnlyOneInSameRangeN.Checked = rdoAndroidModifyQtyWhenSendN.Checked = true;
    }

    //促销中台方案
    private void ModifyAndroidCtrlsByRootSet()
    {
        // The children are editable exactly when the root Y is checked, using the same
        // chained-assignment form.
        rdoAndroidPromPlanY.Enabled = rdoAndroidPromPlanN.Enabled = rdoAndroidDiscountInPromY.Enabled = rdoAndroidDiscountInPromN.Enabled = rdoAndroidOnlyOneInSameRangeY.Enabled = rdoAndroidOnlyOneInSameRangeN.Enabled = rdoAndroidModifyQtyWhenSendY.Enabled = rdoAndroidModifyQtyWhenSendN.Enabled = rdoAndroidPromY.Checked;

        // Every call resets the four children to N, so switching the root on or off during a
        // postback discards any child choices made before the switch.
        rdoAndroidPromPlanN.Checked = rdoAndroidDiscountInPromN.Checked = rdoAndroidOnlyOneInSameRangeN.Checked = rdoAndroidModifyQtyWhenSendN.Checked = true;

        // With the root on, the plan pair is pre-set to Y, so enabling the root switches on only
        // that child by default.
        if (rdoAndroidPromY.Checked)
        {
            rdoAndroidPromPlanY.Checked = true;
            rdoAndroidPromPlanN.Checked = !rdoAndroidPromPlanY.Checked;
        }
    }

    /// <summary>
    /// Runs after Page_Load on a postback, so isSetChangeSalePrice is already set when SaveData
    /// reads it.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The fuzzy-search range must keep at least one of its six positions. With all six
        // unticked, the alert is shown and nothing is saved, so "0|0|0|0|0|0" is never written.
        if (!chkCardID.Checked && !chkCardNo.Checked && !chkMobile.Checked && !chkTel.Checked && !chkVipName.Checked && !chkVipZJM.Checked)
        {
            Alert("输入会员号允许模糊查询范围 至少需选择其中一项！", this.Page);
            return;
        }
        SaveData();
    }

    /// <summary>
    /// Change handler for the pos_rec_acctime pair, applying the same rules as GetData. With Y, the
    /// modify-time pair is forced to N and locked, and the print pair is unlocked. With the other
    /// radio the roles reverse, and print is forced to N.
    /// </summary>
    protected void RecAcctime_CheckedChanged(object sender, EventArgs e)
    {
        // A sender that is not a RadioButton, including null, changes nothing.
        RadioButton cb = sender as RadioButton;
        if (cb != null)
        {
            // The sender is compared with rdorRecAcctimeY; any other RadioButton sender takes the
            // else branch.
            if (cb.Equals(rdorRecAcctimeY))
            {
                rdoAccontTimeY.Enabled = false;
                rdoAccontTimeN.Enabled = false;
                rdoAccontTimeY.Checked = false;
                rdoAccontTimeN.Checked = true;
                rdoDZPrintY.Enabled = true;
                rdoDZPrintN.Enabled = true;
            }
            else
            {
                // The modify-time radios are only unlocked; their check state stays as it was.
                // Only the print pair is reset.
                rdoAccontTimeY.Enabled = true;
                rdoAccontTimeN.Enabled = true;
                rdoDZPrintY.Enabled = false;
                rdoDZPrintN.Enabled = false;
                rdoDZPrintY.Checked = false;
                rdoDZPrintN.Checked = true;
            }
        }
    }

    /// <summary>
    /// Unlocks the head-office box when cashiers become shared; its check state is kept.
    /// </summary>
    protected void rdPosCashierAllBranchUse_Y_CheckedChanged(object sender, EventArgs e)
    {
        chkIsHead.Enabled = true;
    }

    /// <summary>
    /// Rule on: the JalviNo option is ticked, KZ is unticked, and both are editable. Rule off: the
    /// JalviNo option is ticked, KZ is unticked, and both are locked. In both cases exactly one
    /// option is ticked.
    /// </summary>
    protected void SaleVipNoInput_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoSaleVipNoInputY.Checked)
        {
            // Chained assignment: the rule is on in this branch, so JalviNo is ticked and both
            // boxes are enabled, and the next line unticks KZ.
            ckbSaleVipAutoJalviNo.Checked = ckbSaleVipAutoJalviNo.Enabled = ckbSaleVipAutoKZ.Enabled = rdoSaleVipNoInputY.Checked;
            ckbSaleVipAutoKZ.Checked = !rdoSaleVipNoInputY.Checked;
        }
        else
        {
            ckbSaleVipAutoJalviNo.Checked = true; 
            // Chained right to left: false goes to both Enabled properties and to the Checked
            // property of KZ, which leaves JalviNo as the only ticked box, locked.
            ckbSaleVipAutoKZ.Checked = ckbSaleVipAutoJalviNo.Enabled = ckbSaleVipAutoKZ.Enabled = false;
        }
    }

    /// <summary>
    /// Keeps exactly one of the two mode boxes ticked. Ticking JalviNo clears KZ, and clearing
    /// JalviNo while KZ is also clear ticks JalviNo again. For example, with JalviNo on and KZ off,
    /// an attempt to untick JalviNo is undone, so the only way to change the mode is to tick KZ.
    /// </summary>
    protected void SaleVipAutoJalviNo_CheckedChanged(object sender, EventArgs e)
    {
        if (ckbSaleVipAutoJalviNo.Checked)
        {
            ckbSaleVipAutoKZ.Checked = false;
        }
        else
        {
            if (!ckbSaleVipAutoKZ.Checked)
            {
                ckbSaleVipAutoJalviNo.Checked = true;
            }
        }
    }

    /// <summary>
    /// The mirror of SaleVipAutoJalviNo_CheckedChanged: ticking KZ clears JalviNo, and KZ cannot be
    /// cleared while JalviNo is off.
    /// </summary>
    protected void SaleVipAutoKZ_CheckedChanged(object sender, EventArgs e)
    { 
        if (ckbSaleVipAutoKZ.Checked)
        {
            ckbSaleVipAutoJalviNo.Checked = false;
        }
        else
        {
            if (!ckbSaleVipAutoJalviNo.Checked)
            {
                ckbSaleVipAutoKZ.Checked = true;
            }
        }
    }

    /// <summary>
    /// Locks the head-office box without clearing its tick.
    /// </summary>
    protected void rdPosCashierAllBranchUse_N_CheckedChanged(object sender, EventArgs e)
    {
        chkIsHead.Enabled = false;
    }

    /// <summary>
    /// 单选框点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoSavPaySavReturnY_CheckedChanged(object sender, EventArgs e)
    {
        // Unlocks the message box when the stored-value return rule is switched on; the box keeps
        // its check state.
        chkNoMsg.Enabled = true;
    }
    /// <summary>
    /// 单选框点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoSavPaySavReturnN_CheckedChanged(object sender, EventArgs e)
    {
        // Switching the rule off also clears the box, so the next save writes "0" for chk_no_msg.
        chkNoMsg.Enabled = false;
        chkNoMsg.Checked = false;
    }


    /// <summary>
    /// 单选框点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoJCLimitDaysY_CheckedChanged(object sender, EventArgs e)
    {
        // Unlocks the day count without changing its text. If the box is empty, it must be filled
        // before saving with Y.
        JCLimitDays.Enabled = true;
    }

    /// <summary>
    /// 单选框点击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void rdoJCLimitDaysN_CheckedChanged(object sender, EventArgs e)
    {
        // Clearing the text means that switching back to Y later starts from an empty box; saving
        // with N writes "0" regardless of the text.
        JCLimitDays.Enabled = false;
        JCLimitDays.Text = "";
    }

    protected void rdPosKZPlatform_Pro_CheckedChanged(object sender, EventArgs e)
    {
        // The JalviNo member option exists only in platform mode, so switching to the professional
        // edition clears it.
        cbEnableSIXUNVIP.Enabled = false;
        cbEnableSIXUNVIP.Checked = false;
    }

    /// <summary>
    /// Choosing the platform mode unlocks and ticks the JalviNo member box, replacing its previous
    /// state.
    /// </summary>
    protected void rdPosKZPlatform_Plat_CheckedChanged(object sender, EventArgs e)
    {
        cbEnableSIXUNVIP.Enabled = true;
        cbEnableSIXUNVIP.Checked = true;
    }

    /// <summary>
    /// Reads rdoAndroidPromY.Checked rather than the sender, so it gives the same result whichever
    /// root radio raised the event.
    /// </summary>
    protected void rdoAndroidProm_CheckedChanged(object sender, EventArgs e)
    {
        ModifyAndroidCtrlsByRootSet();
    }

    /// <summary>
    /// Switching scan-to-pay-as-member off locks and clears the no-warning box, and SaveData then
    /// does not write pos_notips_unvip.
    /// </summary>
    protected void rdoPayCorrespond_N_CheckedChanged(object sender, EventArgs e)
    {
        cbNoTipsUnVip.Enabled = false;
        cbNoTipsUnVip.Checked = false;
    }

    /// <summary>
    /// Unlocks the box without ticking it and shows an alert naming the payment channels that
    /// support the feature. The alert appears on every switch to Y.
    /// </summary>
    protected void rdoPayCorrespond_Y_CheckedChanged(object sender, EventArgs e)
    {
        cbNoTipsUnVip.Enabled = true;
        Alert("此功能目前支持的收银通道有：通道名称 威富通，富友，随行付，乐刷，其它通道不支持。", this.Page);
    }

    /// <summary>
    /// Allowing zero-stock sales unlocks both item-type boxes without ticking them.
    /// </summary>
    protected void rdoStoteSale_Y_CheckedChanged(object sender, EventArgs e)
    {
        cbStandardItems.Enabled = true;
        cbBatchItems.Enabled = true;
    }

    /// <summary>
    /// Forbidding zero-stock sales clears and locks both boxes, and SaveData skips them while N is
    /// checked.
    /// </summary>
    protected void rdoStoteSale_N_CheckedChanged(object sender, EventArgs e)
    {
        cbStandardItems.Enabled = false;
        cbStandardItems.Checked = false;
        cbBatchItems.Enabled = false;
        cbBatchItems.Checked = false;
    }

    /// <summary>
    /// With automatic stored-value payment on, the automatic card options are forced to N and
    /// locked, and the tip pair is unlocked but reset to N. With it off, those options are unlocked
    /// but still reset to N, and the tip is reset to N and locked. Either way, earlier choices in
    /// these pairs are discarded. GetData calls this with null arguments when the stored value is
    /// on.
    /// </summary>
    protected void rdoSetUserPopSavPayWhenPay_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoSetUserPopSavPayWhenPay_Y.Checked)
        {
            rdoTotAutoUseSavCard_Y.Enabled = false;
            rdoTotAutoUseSavCard_Y.Checked = false;

            rdoTotAutoUseSavCard_N.Enabled = false;
            rdoTotAutoUseSavCard_N.Checked = true;

            rdoAutoCardY.Enabled = false;
            rdoAutoCardY.Checked = false;

            rdoAutoCardN.Enabled = false;
            rdoAutoCardN.Checked = true;

            rdoSetUserPopSavPayWhenPayTip_Y.Checked = false;
            rdoSetUserPopSavPayWhenPayTip_Y.Enabled = true;

            rdoSetUserPopSavPayWhenPayTip_N.Checked = true;
            rdoSetUserPopSavPayWhenPayTip_N.Enabled = true;
        }
        else
        {
            rdoTotAutoUseSavCard_Y.Enabled = true;
            rdoTotAutoUseSavCard_Y.Checked = false;

            rdoTotAutoUseSavCard_N.Enabled = true;
            rdoTotAutoUseSavCard_N.Checked = true;

            rdoAutoCardY.Enabled = true;
            rdoAutoCardY.Checked = false;

            rdoAutoCardN.Enabled = true;
            rdoAutoCardN.Checked = true;

            rdoSetUserPopSavPayWhenPayTip_Y.Checked = false;
            rdoSetUserPopSavPayWhenPayTip_Y.Enabled = false;

            rdoSetUserPopSavPayWhenPayTip_N.Checked = true;
            rdoSetUserPopSavPayWhenPayTip_N.Enabled = false;
        }
    }

    /// <summary>
    /// Parent of the coupon tip: either direction resets the tip to N, and only the Y state leaves
    /// it editable.
    /// </summary>
    protected void rdoSetUserPopCouponWhenPay_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoSetUserPopCouponWhenPay_Y.Checked)
        {
            rdoSetUserPopCouponWhenPayTip_Y.Checked = false;
            rdoSetUserPopCouponWhenPayTip_Y.Enabled = true;

            rdoSetUserPopCouponWhenPayTip_N.Checked = true;
            rdoSetUserPopCouponWhenPayTip_N.Enabled = true;
        }
        else
        {
            rdoSetUserPopCouponWhenPayTip_Y.Checked = false;
            rdoSetUserPopCouponWhenPayTip_Y.Enabled = false;

            rdoSetUserPopCouponWhenPayTip_N.Checked = true;
            rdoSetUserPopCouponWhenPayTip_N.Enabled = false;
        }
    }

    /// <summary>
    /// Choosing Y for mms_to_source_price clears the mms_to_source_price_all pair, so after a
    /// change at most one of the two Y radios is checked.
    /// </summary>
    protected void rdoMMSSourcePrice_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoMMSSourcePriceY.Checked)
        {
            rdoMMSSourcePriceALLY.Checked = false;
            rdoMMSSourcePriceALLN.Checked = true;
        }
    }

    /// <summary>
    /// Mirror of rdoMMSSourcePrice_CheckedChanged: choosing Y for mms_to_source_price_all clears
    /// the mms_to_source_price pair.
    /// </summary>
    protected void rdoMMSSourcePriceALL_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoMMSSourcePriceALLY.Checked)
        {
            rdoMMSSourcePriceY.Checked = false;
            rdoMMSSourcePriceN.Checked = true;
        }
    }
}
