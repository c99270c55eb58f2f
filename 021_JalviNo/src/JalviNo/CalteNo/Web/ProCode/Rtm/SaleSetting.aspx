<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoSpePriceSingleY" runat="server" />
    <asp:RadioButton ID="rdoSpePriceSingleN" runat="server" />
    <asp:RadioButton ID="rdoSpePriceAllY" runat="server" />
    <asp:RadioButton ID="rdoSpePriceAllN" runat="server" />
    <asp:RadioButton ID="rdoSingleSpePriceY" runat="server" />
    <asp:RadioButton ID="rdoSingleSpePriceN" runat="server" />
    <asp:RadioButton ID="rdoPriceNewAllY" runat="server" />
    <asp:RadioButton ID="rdoPriceNewAllN" runat="server" />
    <asp:RadioButton ID="rdoDisNewAllY" runat="server" />
    <asp:RadioButton ID="rdoDisNewAllN" runat="server" />
    <asp:RadioButton ID="rdoAllPrcAlowMinY" runat="server" />
    <asp:RadioButton ID="rdoAllPrcAlowMinN" runat="server" />
    <asp:RadioButton ID="rdoAllDiscountMinY" runat="server" />
    <asp:RadioButton ID="rdoAllDiscountMinN" runat="server" />
    <asp:RadioButton ID="rdoVipDctItemY" runat="server" />
    <asp:RadioButton ID="rdoVipDctItemN" runat="server" />
    <table><tr id="tr2" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoDiscountByCuXiao_Y" runat="server" />
    <asp:RadioButton ID="rdoDiscountByCuXiao_N" runat="server" />
    <asp:RadioButton ID="rdoSingleAmtReduceY" runat="server" />
    <asp:RadioButton ID="rdoSingleAmtReduceN" runat="server" />
    <asp:RadioButton ID="rdoAllAmtReduceY" runat="server" />
    <asp:RadioButton ID="rdoAllAmtReduceN" runat="server" />
    <asp:RadioButton ID="rdoDisOnSourcePrcY" runat="server" />
    <asp:RadioButton ID="rdoDisOnSourcePrcN" runat="server" />
    <asp:RadioButton ID="rdoFullAmtOnSourceY" runat="server" />
    <asp:RadioButton ID="rdoFullAmtOnSourceN" runat="server" />
    <asp:RadioButton ID="rdoSpePriceJoinFullY" runat="server" />
    <asp:RadioButton ID="rdoSpePriceJoinFullN" runat="server" />
    <asp:RadioButton ID="rdoSaleJszY" runat="server" />
    <asp:RadioButton ID="rdoSaleJszN" runat="server" />
    <asp:RadioButton ID="radYCTJY" runat="server" />
    <asp:RadioButton ID="radYCTJN" runat="server" />
    <asp:RadioButton ID="radSelectMoreCXY" runat="server" />
    <asp:RadioButton ID="radSelectMoreCXN" runat="server" />
    <asp:RadioButton ID="radPromotionOddOnSaleOn" runat="server" />
    <asp:RadioButton ID="radPromotionOddOnSaleOff" runat="server" />
    <asp:RadioButton ID="radSendGWQeffectY" runat="server" />
    <asp:RadioButton ID="radSendGWQeffectN" runat="server" />
    <asp:RadioButton ID="rdoCheckPlusLimitY" runat="server" />
    <asp:RadioButton ID="rdoCheckPlusLimitN" runat="server" />
    <asp:RadioButton ID="rdoPosCalQtyY" runat="server" />
    <asp:RadioButton ID="rdoPosCalQtyN" runat="server" />
    <asp:RadioButton ID="radPosSaleNoAccY" runat="server" />
    <asp:RadioButton ID="radPosSaleNoAccN" runat="server" />
    <asp:RadioButton ID="radVipAccPayFlagY" runat="server" />
    <asp:RadioButton ID="radVipAccPayFlagN" runat="server" />
    <asp:RadioButton ID="radCertAccPayFlagY" runat="server" />
    <asp:RadioButton ID="radCertAccPayFlagN" runat="server" />
    <asp:RadioButton ID="radPromotionNoAccY" runat="server" />
    <asp:RadioButton ID="radPromotionNoAccN" runat="server" />
    <asp:RadioButton ID="rdoScorePayRetY" runat="server" />
    <asp:RadioButton ID="rdoScorePayRetN" runat="server" />
    <asp:RadioButton ID="rdoCjAccKeyY" runat="server" />
    <asp:RadioButton ID="rdoCjAccKeyN" runat="server" />
    <asp:RadioButton ID="rdoAccSpecSavY" runat="server" />
    <asp:RadioButton ID="rdoAccSpecSavN" runat="server" />
    <asp:RadioButton ID="rdoAcoPayY" runat="server" />
    <asp:RadioButton ID="rdoAcoPayN" runat="server" />
    <asp:RadioButton ID="rdoHQPosY" runat="server" />
    <asp:RadioButton ID="rdoHQPosN" runat="server" />
    <asp:DropDownList ID="ddlMoneyType" runat="server" />
    <asp:RadioButton ID="rdoStoteTipY" runat="server" />
    <asp:RadioButton ID="rdoStoteTipN" runat="server" />
    <asp:RadioButton ID="rdoStoteSaleY" runat="server" />
    <asp:RadioButton ID="rdoStoteSaleN" runat="server" />
    <asp:CheckBox ID="cbStandardItems" runat="server" />
    <asp:CheckBox ID="cbBatchItems" runat="server" />
    <asp:RadioButton ID="rdoPriceZeroY" runat="server" />
    <asp:RadioButton ID="rdoPriceZeroN" runat="server" />
    <asp:RadioButton ID="rdoRetPrcAlertY" runat="server" />
    <asp:RadioButton ID="rdoRetPrcAlertN" runat="server" />
    <asp:RadioButton ID="rdoSaleManInputY" runat="server" />
    <asp:RadioButton ID="rdoSaleManInputN" runat="server" />
    <asp:RadioButton ID="rdoTendSaleManInputY" runat="server" />
    <asp:RadioButton ID="rdoTendSaleManInputN" runat="server" />
    <asp:RadioButton ID="rdoWOrderPromoteSaleIdY" runat="server" />
    <asp:RadioButton ID="rdoWOrderPromoteSaleIdN" runat="server" />
    <asp:RadioButton ID="rdoWOrderSaleManInputY" runat="server" />
    <asp:RadioButton ID="rdoWOrderSaleManInputN" runat="server" />
    <asp:RadioButton ID="rdoWXNotAllBranchY" runat="server" />
    <asp:RadioButton ID="rdoWXNotAllBranchN" runat="server" />
    <asp:RadioButton ID="rdoOnlineOrderBranchY" runat="server" />
    <asp:RadioButton ID="rdoOnlineOrderBranchN" runat="server" />
    <asp:RadioButton ID="rdoQuickSheetY" runat="server" />
    <asp:RadioButton ID="rdoQuickSheetN" runat="server" />
    <asp:RadioButton ID="rdoMoreSaleManY" runat="server" />
    <asp:RadioButton ID="rdoMoreSaleManN" runat="server" />
    <asp:RadioButton ID="rdoExitSheetY" runat="server" />
    <asp:RadioButton ID="rdoExitSheetN" runat="server" />
    <asp:RadioButton ID="rdoAllExitY" runat="server" />
    <asp:RadioButton ID="rdoAllExitN" runat="server" />
    <asp:RadioButton ID="rdoExitOnlyY" runat="server" />
    <asp:RadioButton ID="rdoExitOnlyN" runat="server" />
    <asp:RadioButton ID="rdoSaleManStopY" runat="server" />
    <asp:RadioButton ID="rdoSaleManStopN" runat="server" />
    <asp:RadioButton ID="rdoReturnWashY" runat="server" />
    <asp:RadioButton ID="rdoReturnWashN" runat="server" />
    <asp:RadioButton ID="rdoBackitemCrossY" runat="server" />
    <asp:RadioButton ID="rdoBackitemCrossN" runat="server" />
    <asp:RadioButton ID="rdorRecAcctimeY" runat="server" />
    <asp:RadioButton ID="rdorRecAcctimeN" runat="server" />
    <asp:RadioButton ID="rdoDZPrintY" runat="server" />
    <asp:RadioButton ID="rdoDZPrintN" runat="server" />
    <asp:RadioButton ID="rdoAccontTimeY" runat="server" />
    <asp:RadioButton ID="rdoAccontTimeN" runat="server" />
    <asp:RadioButton ID="rdoPOSCashierBillY" runat="server" />
    <asp:RadioButton ID="rdoPOSCashierBillN" runat="server" />
    <asp:CheckBox ID="cbCashierBillRMB" runat="server" />
    <asp:RadioButton ID="rdoRmbPayAllY" runat="server" />
    <asp:RadioButton ID="rdoRmbPayAllN" runat="server" />
    <asp:RadioButton ID="rdoTotRollBackY" runat="server" />
    <asp:RadioButton ID="rdoTotRollBackN" runat="server" />
    <asp:RadioButton ID="rdoVipNoInputY" runat="server" />
    <asp:RadioButton ID="rdoVipNoInputN" runat="server" />
    <asp:RadioButton ID="rdoSaleVipNoInputY" runat="server" />
    <asp:RadioButton ID="rdoSaleVipNoInputN" runat="server" />
    <asp:CheckBox ID="ckbSaleVipAutoJalviNo" runat="server" />
    <asp:CheckBox ID="ckbSaleVipAutoKZ" runat="server" />
    <asp:RadioButton ID="rdoVipNoY" runat="server" />
    <asp:RadioButton ID="rdoVipNoN" runat="server" />
    <asp:RadioButton ID="rdoChuzhiNoY" runat="server" />
    <asp:RadioButton ID="rdoChuzhiNoN" runat="server" />
    <asp:RadioButton ID="rdoVipMsgGZY" runat="server" />
    <asp:RadioButton ID="rdoVipMsgGZN" runat="server" />
    <asp:RadioButton ID="rdoVipJZFirstY" runat="server" />
    <asp:RadioButton ID="rdoVipJZFirstN" runat="server" />
    <asp:RadioButton ID="rdoIsLikeY" runat="server" />
    <asp:RadioButton ID="rdoIsLikeN" runat="server" />
    <asp:CheckBox ID="chkCardID" runat="server" />
    <asp:CheckBox ID="chkCardNo" runat="server" />
    <asp:CheckBox ID="chkMobile" runat="server" />
    <asp:CheckBox ID="chkTel" runat="server" />
    <asp:CheckBox ID="chkVipName" runat="server" />
    <asp:CheckBox ID="chkVipZJM" runat="server" />
    <asp:CheckBox ID="chkCard_Id" runat="server" />
    <asp:TextBox ID="txtnum1" runat="server" />
    <asp:CheckBox ID="chkVip_Name" runat="server" />
    <asp:TextBox ID="txtnum2" runat="server" />
    <asp:CheckBox ID="chkLevel" runat="server" />
    <asp:TextBox ID="txtnum3" runat="server" />
    <asp:CheckBox ID="chkPhone" runat="server" />
    <asp:TextBox ID="txtnum4" runat="server" />
    <asp:CheckBox ID="chkBirthday" runat="server" />
    <asp:TextBox ID="txtnum5" runat="server" />
    <asp:CheckBox ID="chkScore" runat="server" />
    <asp:TextBox ID="txtnum6" runat="server" />
    <asp:CheckBox ID="chkUsedate" runat="server" />
    <asp:TextBox ID="txtnum7" runat="server" />
    <asp:CheckBox ID="chkMemo" runat="server" />
    <asp:TextBox ID="txtnum8" runat="server" />
    <asp:CheckBox ID="chkBranch_No" runat="server" />
    <asp:TextBox ID="txtnum9" runat="server" />
    <asp:CheckBox ID="chkSaleMan" runat="server" />
    <asp:TextBox ID="txtnum10" runat="server" />
    <asp:RadioButton ID="rdoVipSavSameY" runat="server" />
    <asp:RadioButton ID="rdoVipSavSameN" runat="server" />
    <asp:RadioButton ID="rdoPosChgSavY" runat="server" />
    <asp:RadioButton ID="rdoPosChgSavN" runat="server" />
    <asp:RadioButton ID="rdoShpPayChgN" runat="server" />
    <asp:RadioButton ID="rdoShpPayChgY" runat="server" />
    <asp:RadioButton ID="rdoReturnGiftCertY" runat="server" />
    <asp:RadioButton ID="rdoReturnGiftCertN" runat="server" />
    <asp:RadioButton ID="rdoGiftPartReturnY" runat="server" />
    <asp:RadioButton ID="rdoGiftPartReturnN" runat="server" />
    <asp:RadioButton ID="rdosPosApproveY" runat="server" />
    <asp:RadioButton ID="rdosPosApproveN" runat="server" />
    <asp:RadioButton ID="rdReturnBySheetY" runat="server" />
    <asp:RadioButton ID="rdReturnBySheetN" runat="server" />
    <asp:RadioButton ID="rdosZJMY" runat="server" />
    <asp:RadioButton ID="rdosZJMN" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPay_Y" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPay_N" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPayTip_Y" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPayTip_N" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPay_Y" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPay_N" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPayTip_Y" runat="server" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPayTip_N" runat="server" />
    <asp:RadioButton ID="rdoTotAutoUseSavCard_Y" runat="server" />
    <asp:RadioButton ID="rdoTotAutoUseSavCard_N" runat="server" />
    <asp:RadioButton ID="rdoAutoCardY" runat="server" />
    <asp:RadioButton ID="rdoAutoCardN" runat="server" />
    <asp:RadioButton ID="rdoSaleKeyY" runat="server" />
    <asp:RadioButton ID="rdoSaleKeyN" runat="server" />
    <asp:RadioButton ID="rdoScalQtyModifyY" runat="server" />
    <asp:RadioButton ID="rdoScalQtyModifyN" runat="server" />
    <asp:RadioButton ID="rdoVipPosSalemanY" runat="server" />
    <asp:RadioButton ID="rdoVipPosSalemanN" runat="server" />
    <asp:RadioButton ID="rdoVipBindSaleManY" runat="server" />
    <asp:RadioButton ID="rdoVipBindSaleManN" runat="server" />
    <asp:RadioButton ID="rdoSavPaySavReturnY" runat="server" OnCheckedChanged="rdoSavPaySavReturnY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSavPaySavReturnN" runat="server" OnCheckedChanged="rdoSavPaySavReturnN_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkNoMsg" runat="server" />
    <asp:RadioButton ID="rdoReturnAmtTips_Y" runat="server" />
    <asp:RadioButton ID="rdoReturnAmtTips_N" runat="server" />
    <asp:RadioButton ID="rhoOblyVIPUseJCY" runat="server" />
    <asp:RadioButton ID="rhoOblyVIPUseJCN" runat="server" />
    <asp:RadioButton ID="rhoOnlyBranchUseJCY" runat="server" />
    <asp:RadioButton ID="rhoOnlyBranchUseJCN" runat="server" />
    <table><tr id="JCLimitDaysShow" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoJCLimitDaysY" runat="server" OnCheckedChanged="rdoJCLimitDaysY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoJCLimitDaysN" runat="server" OnCheckedChanged="rdoJCLimitDaysN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="JCLimitDays" runat="server" />
    <asp:RadioButton ID="rdoJMZBJCQHY" runat="server" />
    <asp:RadioButton ID="rdoJMZBJCQHN" runat="server" />
    <asp:RadioButton ID="rdoluggegeY" runat="server" />
    <asp:RadioButton ID="rdoluggegeN" runat="server" />
    <asp:RadioButton ID="rdoFibJmdQHY" runat="server" />
    <asp:RadioButton ID="rdoFibJmdQHN" runat="server" />
    <asp:RadioButton ID="rdoDetainGoodsY" runat="server" />
    <asp:RadioButton ID="rdoDetainGoodsN" runat="server" />
    <asp:RadioButton ID="rdoJCNoPointY" runat="server" />
    <asp:RadioButton ID="rdoJCNoPointN" runat="server" />
    <asp:RadioButton ID="rdoYFHYQKY" runat="server" />
    <asp:RadioButton ID="rdoYFHYQKN" runat="server" />
    <asp:RadioButton ID="rdoBBSRQKY" runat="server" />
    <asp:RadioButton ID="rdoBBSRQKN" runat="server" />
    <asp:TextBox ID="txtYCQTXSJ" runat="server" />
    <asp:RadioButton ID="rdoCustOrderSavPayReturnSavY" runat="server" />
    <asp:RadioButton ID="rdoCustOrderSavPayReturnSavN" runat="server" />
    <asp:RadioButton ID="rdoDJQServalUseY" runat="server" />
    <asp:RadioButton ID="rdoDJQServalUseN" runat="server" />
    <asp:RadioButton ID="rdoCKSQY" runat="server" />
    <asp:RadioButton ID="rdoCKSQN" runat="server" />
    <asp:TextBox ID="txtPosChgAmt" runat="server" />
    <asp:Label ID="lbPosChgNoLimitAmt" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoPosVipScanCodeY" runat="server" />
    <asp:RadioButton ID="rdoPosVipScanCodeN" runat="server" />
    <asp:RadioButton ID="rdoPromptOfInsufficientBalY" runat="server" />
    <asp:RadioButton ID="rdoPromptOfInsufficientBalN" runat="server" />
    <asp:RadioButton ID="rdOnlyMembersDebtsY" runat="server" />
    <asp:RadioButton ID="rdOnlyMembersDebtsN" runat="server" />
    <asp:RadioButton ID="rdNoJCEnterY" runat="server" />
    <asp:RadioButton ID="rdNoJCEnterN" runat="server" />
    <asp:RadioButton ID="rdJCTechEnterY" runat="server" />
    <asp:RadioButton ID="rdJCTechEnterN" runat="server" />
    <asp:RadioButton ID="rdoCombsplitItemnoJCY" runat="server" />
    <asp:RadioButton ID="rdoCombsplitItemnoJCN" runat="server" />
    <asp:RadioButton ID="rdOpenDrawerByPayWayY" runat="server" />
    <asp:RadioButton ID="rdOpenDrawerByPayWayN" runat="server" />
    <asp:RadioButton ID="rdPosCashierAllBranchUse_Y" runat="server" OnCheckedChanged="rdPosCashierAllBranchUse_Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdPosCashierAllBranchUse_N" runat="server" OnCheckedChanged="rdPosCashierAllBranchUse_N_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkIsHead" runat="server" />
    <asp:RadioButton ID="rdoQROpenApprove_Y" runat="server" />
    <asp:RadioButton ID="rdoQROpenApprove_N" runat="server" />
    <asp:RadioButton ID="rdoGWQSelect_Y" runat="server" />
    <asp:RadioButton ID="rdoGWQSelect_N" runat="server" />
    <asp:RadioButton ID="rdoDefaultAmount_Y" runat="server" />
    <asp:RadioButton ID="rdoDefaultAmount_N" runat="server" />
    <asp:RadioButton ID="rdoBankPayRequireCardNo_Y" runat="server" />
    <asp:RadioButton ID="rdoBankPayRequireCardNo_N" runat="server" />
    <asp:RadioButton ID="RadioSendBranchY" runat="server" />
    <asp:RadioButton ID="RadioSendBranchN" runat="server" />
    <table><tr id="trOutGoods" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoOutGoods_Y" runat="server" />
    <asp:RadioButton ID="rdoOutGoods_N" runat="server" />
    <table><tr id="trCodeSearchLike" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoCodeSearchLike_Y" runat="server" />
    <asp:RadioButton ID="rdoCodeSearchLike_N" runat="server" />
    <table><tr id="trAlertRMBPay" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoAlertRMBPay_Y" runat="server" />
    <asp:RadioButton ID="rdoAlertRMBPay_N" runat="server" />
    <asp:RadioButton ID="rdoQHPwdY" runat="server" />
    <asp:RadioButton ID="rdoQHPwdN" runat="server" />
    <table><tr id="trQHCheckMode" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoQHCheckMode_Y" runat="server" />
    <asp:RadioButton ID="rdoQHCheckMode_N" runat="server" />
    <asp:TextBox ID="txtQHCodeValidTime" runat="server" />
    <asp:RadioButton ID="rdoQHCodeModel1" runat="server" />
    <asp:RadioButton ID="rdoQHCodeModel2" runat="server" />
    <asp:RadioButton ID="rdoQHCodeModel3" runat="server" />
    <table><tr id="trQHCheckModifyMobile" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoQHCheckModifyMobile_Y" runat="server" />
    <asp:RadioButton ID="rdoQHCheckModifyMobile_N" runat="server" />
    <asp:RadioButton ID="rdoLookCodeY" runat="server" />
    <asp:RadioButton ID="rdoLookCodeN" runat="server" />
    <asp:RadioButton ID="rdoAutoFillCodeY" runat="server" />
    <asp:RadioButton ID="rdoAutoFillCodeN" runat="server" />
    <asp:RadioButton ID="rdoOnlySearchLastOrder_Y" runat="server" />
    <asp:RadioButton ID="rdoOnlySearchLastOrder_N" runat="server" />
    <asp:RadioButton ID="rdoBanInputBatchSale_Y" runat="server" />
    <asp:RadioButton ID="rdoBanInputBatchSale_N" runat="server" />
    <asp:RadioButton ID="rdoRMBPayY" runat="server" />
    <asp:RadioButton ID="rdoRMBPayN" runat="server" />
    <asp:RadioButton ID="rdoPayCorrespond_Y" runat="server" OnCheckedChanged="rdoPayCorrespond_Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPayCorrespond_N" runat="server" OnCheckedChanged="rdoPayCorrespond_N_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbNoTipsUnVip" runat="server" />
    <asp:RadioButton ID="rdoNoUserGiftGroup_Y" runat="server" />
    <asp:RadioButton ID="rdoNoUserGiftGroup_N" runat="server" />
    <asp:RadioButton ID="rdoGiftOnlyUseOne_Y" runat="server" />
    <asp:RadioButton ID="rdoGiftOnlyUseOne_N" runat="server" />
    <asp:TextBox ID="TxtOnlineGfitNum" runat="server" />
    <asp:RadioButton ID="rdoToBeCancel_Y" runat="server" />
    <asp:RadioButton ID="rdoToBeCancel_N" runat="server" />
    <asp:RadioButton ID="rdoGiftQueryNoLimit_Y" runat="server" />
    <asp:RadioButton ID="rdoGiftQueryNoLimit_N" runat="server" />
    <asp:RadioButton ID="rdoVipSaleQueryAllY" runat="server" />
    <asp:RadioButton ID="rdoVipSaleQueryAllN" runat="server" />
    <asp:RadioButton ID="rdoAsyncTotY" runat="server" />
    <asp:RadioButton ID="rdoAsyncTotN" runat="server" />
    <asp:RadioButton ID="rdoCommonVipInputY" runat="server" />
    <asp:RadioButton ID="rdoCommonVipInputN" runat="server" />
    <asp:RadioButton ID="rdoICVipInputY" runat="server" />
    <asp:RadioButton ID="rdoICVipInputN" runat="server" />
    <asp:RadioButton ID="rdoReturnNotModSaleManY" runat="server" />
    <asp:RadioButton ID="rdoReturnNotModSaleManN" runat="server" />
    <asp:RadioButton ID="rdoFlowNoPrintNewTypeY" runat="server" />
    <asp:RadioButton ID="rdoFlowNoPrintNewTypeN" runat="server" />
    <asp:RadioButton ID="rdoPlusWelcomeTipsY" runat="server" />
    <asp:RadioButton ID="rdoPlusWelcomeTipsN" runat="server" />
    <asp:RadioButton ID="rdoPlusAuthenticationY" runat="server" />
    <asp:RadioButton ID="rdoPlusAuthenticationN" runat="server" />
    <asp:RadioButton ID="rdoSavPayUseSendBranchNoY" runat="server" />
    <asp:RadioButton ID="rdoSavPayUseSendBranchNoN" runat="server" />
    <asp:RadioButton ID="rdoSpecSendGiftFiterBrandY" runat="server" />
    <asp:RadioButton ID="rdoSpecSendGiftFiterBrandN" runat="server" />
    <asp:RadioButton ID="rdoPosReturnBySheetRmbTipY" runat="server" />
    <asp:RadioButton ID="rdoPosReturnBySheetRmbTipN" runat="server" />
    <asp:RadioButton ID="rdoPosSalePartItemNoStockCfY" runat="server" />
    <asp:RadioButton ID="rdoPosSalePartItemNoStockCfN" runat="server" />
    <asp:RadioButton ID="rdoCertPayNotSendY" runat="server" />
    <asp:RadioButton ID="rdoCertPayNotSendN" runat="server" />
    <asp:RadioButton ID="rdoMMSSourcePriceY" runat="server" />
    <asp:RadioButton ID="rdoMMSSourcePriceN" runat="server" />
    <asp:RadioButton ID="rdoMMSSourcePriceALLY" runat="server" />
    <asp:RadioButton ID="rdoMMSSourcePriceALLN" runat="server" />
    <asp:RadioButton ID="rdPosKZVipOffline_Y" runat="server" />
    <asp:RadioButton ID="rdPosKZVipOffline_N" runat="server" />
    <asp:RadioButton ID="rdPosKZVipStHid_Y" runat="server" />
    <asp:RadioButton ID="rdPosKZVipStHid_N" runat="server" />
    <asp:RadioButton ID="rdPosKZPlatform_Pro" runat="server" OnCheckedChanged="rdPosKZPlatform_Pro_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdPosKZPlatform_Plat" runat="server" OnCheckedChanged="rdPosKZPlatform_Plat_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbEnableSIXUNVIP" runat="server" />
    <asp:CheckBox ID="cbEnableKZYTH" runat="server" />
    <table><tr id="trAutomaticGetbill" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoAutomaticGetbill_Y" runat="server" />
    <asp:RadioButton ID="rdoAutomaticGetbill_N" runat="server" />
    <asp:TextBox ID="txtJKAmtDown" runat="server" />
    <asp:RadioButton ID="rdoJKAmtDownN" runat="server" />
    <asp:RadioButton ID="rdoJKAmtDownY" runat="server" />
    <asp:RadioButton ID="rdoJKAmtDownY1" runat="server" />
    <asp:TextBox ID="txtJKAmtUp" runat="server" />
    <asp:RadioButton ID="rdoJKAmtUpN" runat="server" />
    <asp:RadioButton ID="rdoJKAmtUpY" runat="server" />
    <asp:RadioButton ID="rdoJKAmtUpY1" runat="server" />
    <asp:RadioButton ID="rdoJKAmtFsY" runat="server" />
    <asp:RadioButton ID="rdoJKAmtFsN" runat="server" />
    <input type="radio" id="ChangSalePriceY" runat="server" />
    <input type="radio" id="ChangSalePriceN" runat="server" />
    <input type="radio" id="TakeGoodsY" runat="server" />
    <input type="radio" id="TakeGoodsN" runat="server" />
    <input type="text" id="txtServerName" runat="server" />
    <input type="text" id="txtServerPort" runat="server" />
    <input type="text" id="txtServerLoginName" runat="server" />
    <input type="text" id="txtServerLoginPassword" runat="server" />
    <input type="text" id="txtDbName" runat="server" />
    <asp:RadioButton ID="rdoAndroidPromY" runat="server" />
    <asp:RadioButton ID="rdoAndroidPromN" runat="server" />
    <asp:RadioButton ID="rdoAndroidPromPlanY" runat="server" />
    <asp:RadioButton ID="rdoAndroidPromPlanN" runat="server" />
    <asp:RadioButton ID="rdoAndroidDiscountInPromY" runat="server" />
    <asp:RadioButton ID="rdoAndroidDiscountInPromN" runat="server" />
    <asp:RadioButton ID="rdoAndroidOnlyOneInSameRangeY" runat="server" />
    <asp:RadioButton ID="rdoAndroidOnlyOneInSameRangeN" runat="server" />
    <asp:RadioButton ID="rdoAndroidModifyQtyWhenSendY" runat="server" />
    <asp:RadioButton ID="rdoAndroidModifyQtyWhenSendN" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
