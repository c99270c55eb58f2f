<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Rtm_SaleSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:RadioButton ID="rdoSpePriceSingleY" runat="server" GroupName="rdoSpePriceSingle" />
    <asp:RadioButton ID="rdoSpePriceSingleN" runat="server" GroupName="rdoSpePriceSingle" />
    <asp:RadioButton ID="rdoSpePriceAllY" runat="server" GroupName="rdoSpePriceAll" />
    <asp:RadioButton ID="rdoSpePriceAllN" runat="server" GroupName="rdoSpePriceAll" />
    <asp:RadioButton ID="rdoSingleSpePriceY" runat="server" GroupName="rdoSingleSpePrice" />
    <asp:RadioButton ID="rdoSingleSpePriceN" runat="server" GroupName="rdoSingleSpePrice" />
    <asp:RadioButton ID="rdoPriceNewAllY" runat="server" GroupName="rdoPriceNewAll" />
    <asp:RadioButton ID="rdoPriceNewAllN" runat="server" GroupName="rdoPriceNewAll" />
    <asp:RadioButton ID="rdoDisNewAllY" runat="server" GroupName="rdoDisNewAll" />
    <asp:RadioButton ID="rdoDisNewAllN" runat="server" GroupName="rdoDisNewAll" />
    <asp:RadioButton ID="rdoAllPrcAlowMinY" runat="server" GroupName="rdoAllPrcAlowMin" />
    <asp:RadioButton ID="rdoAllPrcAlowMinN" runat="server" GroupName="rdoAllPrcAlowMin" />
    <asp:RadioButton ID="rdoAllDiscountMinY" runat="server" GroupName="rdoAllDiscountMin" />
    <asp:RadioButton ID="rdoAllDiscountMinN" runat="server" GroupName="rdoAllDiscountMin" />
    <asp:RadioButton ID="rdoVipDctItemY" runat="server" GroupName="rdoVipDctItem" />
    <asp:RadioButton ID="rdoVipDctItemN" runat="server" GroupName="rdoVipDctItem" />
    <table><tr id="tr2" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoDiscountByCuXiao_Y" runat="server" GroupName="rdoDiscountByCuXiao_" />
    <asp:RadioButton ID="rdoDiscountByCuXiao_N" runat="server" GroupName="rdoDiscountByCuXiao_" />
    <asp:RadioButton ID="rdoSingleAmtReduceY" runat="server" GroupName="rdoSingleAmtReduce" />
    <asp:RadioButton ID="rdoSingleAmtReduceN" runat="server" GroupName="rdoSingleAmtReduce" />
    <asp:RadioButton ID="rdoAllAmtReduceY" runat="server" GroupName="rdoAllAmtReduce" />
    <asp:RadioButton ID="rdoAllAmtReduceN" runat="server" GroupName="rdoAllAmtReduce" />
    <asp:RadioButton ID="rdoDisOnSourcePrcY" runat="server" GroupName="rdoDisOnSourcePrc" />
    <asp:RadioButton ID="rdoDisOnSourcePrcN" runat="server" GroupName="rdoDisOnSourcePrc" />
    <asp:RadioButton ID="rdoFullAmtOnSourceY" runat="server" GroupName="rdoFullAmtOnSource" />
    <asp:RadioButton ID="rdoFullAmtOnSourceN" runat="server" GroupName="rdoFullAmtOnSource" />
    <asp:RadioButton ID="rdoSpePriceJoinFullY" runat="server" GroupName="rdoSpePriceJoinFull" />
    <asp:RadioButton ID="rdoSpePriceJoinFullN" runat="server" GroupName="rdoSpePriceJoinFull" />
    <asp:RadioButton ID="rdoSaleJszY" runat="server" GroupName="rdoSaleJsz" />
    <asp:RadioButton ID="rdoSaleJszN" runat="server" GroupName="rdoSaleJsz" />
    <asp:RadioButton ID="radYCTJY" runat="server" GroupName="radYCTJ" />
    <asp:RadioButton ID="radYCTJN" runat="server" GroupName="radYCTJ" />
    <asp:RadioButton ID="radSelectMoreCXY" runat="server" GroupName="radSelectMoreCX" />
    <asp:RadioButton ID="radSelectMoreCXN" runat="server" GroupName="radSelectMoreCX" />
    <asp:RadioButton ID="radPromotionOddOnSaleOn" runat="server" GroupName="radPromotionOddOnSale" />
    <asp:RadioButton ID="radPromotionOddOnSaleOff" runat="server" GroupName="radPromotionOddOnSale" />
    <asp:RadioButton ID="radSendGWQeffectY" runat="server" GroupName="radSendGWQeffect" />
    <asp:RadioButton ID="radSendGWQeffectN" runat="server" GroupName="radSendGWQeffect" />
    <asp:RadioButton ID="rdoCheckPlusLimitY" runat="server" GroupName="rdoCheckPlusLimit" />
    <asp:RadioButton ID="rdoCheckPlusLimitN" runat="server" GroupName="rdoCheckPlusLimit" />
    <asp:RadioButton ID="rdoPosCalQtyY" runat="server" GroupName="rdoPosCalQty" />
    <asp:RadioButton ID="rdoPosCalQtyN" runat="server" GroupName="rdoPosCalQty" />
    <asp:RadioButton ID="radPosSaleNoAccY" runat="server" GroupName="radPosSaleNoAcc" />
    <asp:RadioButton ID="radPosSaleNoAccN" runat="server" GroupName="radPosSaleNoAcc" />
    <asp:RadioButton ID="radVipAccPayFlagY" runat="server" GroupName="radVipAccPayFlag" />
    <asp:RadioButton ID="radVipAccPayFlagN" runat="server" GroupName="radVipAccPayFlag" />
    <asp:RadioButton ID="radCertAccPayFlagY" runat="server" GroupName="radCertAccPayFlag" />
    <asp:RadioButton ID="radCertAccPayFlagN" runat="server" GroupName="radCertAccPayFlag" />
    <asp:RadioButton ID="radPromotionNoAccY" runat="server" GroupName="radPromotionNoAcc" />
    <asp:RadioButton ID="radPromotionNoAccN" runat="server" GroupName="radPromotionNoAcc" />
    <asp:RadioButton ID="rdoScorePayRetY" runat="server" GroupName="rdoScorePayRet" />
    <asp:RadioButton ID="rdoScorePayRetN" runat="server" GroupName="rdoScorePayRet" />
    <asp:RadioButton ID="rdoCjAccKeyY" runat="server" GroupName="rdoCjAccKey" />
    <asp:RadioButton ID="rdoCjAccKeyN" runat="server" GroupName="rdoCjAccKey" />
    <asp:RadioButton ID="rdoAccSpecSavY" runat="server" GroupName="rdoAccSpecSav" />
    <asp:RadioButton ID="rdoAccSpecSavN" runat="server" GroupName="rdoAccSpecSav" />
    <asp:RadioButton ID="rdoAcoPayY" runat="server" GroupName="rdoAcoPay" />
    <asp:RadioButton ID="rdoAcoPayN" runat="server" GroupName="rdoAcoPay" />
    <asp:RadioButton ID="rdoHQPosY" runat="server" GroupName="rdoHQPos" />
    <asp:RadioButton ID="rdoHQPosN" runat="server" GroupName="rdoHQPos" />
    <asp:DropDownList ID="ddlMoneyType" runat="server" />
    <asp:RadioButton ID="rdoStoteTipY" runat="server" GroupName="rdoStoteTip" />
    <asp:RadioButton ID="rdoStoteTipN" runat="server" GroupName="rdoStoteTip" />
    <asp:RadioButton ID="rdoStoteSaleY" runat="server" GroupName="rdoStoteSale" />
    <asp:RadioButton ID="rdoStoteSaleN" runat="server" GroupName="rdoStoteSale" />
    <asp:CheckBox ID="cbStandardItems" runat="server" />
    <asp:CheckBox ID="cbBatchItems" runat="server" />
    <asp:RadioButton ID="rdoPriceZeroY" runat="server" GroupName="rdoPriceZero" />
    <asp:RadioButton ID="rdoPriceZeroN" runat="server" GroupName="rdoPriceZero" />
    <asp:RadioButton ID="rdoRetPrcAlertY" runat="server" GroupName="rdoRetPrcAlert" />
    <asp:RadioButton ID="rdoRetPrcAlertN" runat="server" GroupName="rdoRetPrcAlert" />
    <asp:RadioButton ID="rdoSaleManInputY" runat="server" GroupName="rdoSaleManInput" />
    <asp:RadioButton ID="rdoSaleManInputN" runat="server" GroupName="rdoSaleManInput" />
    <asp:RadioButton ID="rdoTendSaleManInputY" runat="server" GroupName="rdoTendSaleManInput" />
    <asp:RadioButton ID="rdoTendSaleManInputN" runat="server" GroupName="rdoTendSaleManInput" />
    <asp:RadioButton ID="rdoWOrderPromoteSaleIdY" runat="server" GroupName="rdoWOrderPromoteSaleId" />
    <asp:RadioButton ID="rdoWOrderPromoteSaleIdN" runat="server" GroupName="rdoWOrderPromoteSaleId" />
    <asp:RadioButton ID="rdoWOrderSaleManInputY" runat="server" GroupName="rdoWOrderSaleManInput" />
    <asp:RadioButton ID="rdoWOrderSaleManInputN" runat="server" GroupName="rdoWOrderSaleManInput" />
    <asp:RadioButton ID="rdoWXNotAllBranchY" runat="server" GroupName="rdoWXNotAllBranch" />
    <asp:RadioButton ID="rdoWXNotAllBranchN" runat="server" GroupName="rdoWXNotAllBranch" />
    <asp:RadioButton ID="rdoOnlineOrderBranchY" runat="server" GroupName="rdoOnlineOrderBranch" />
    <asp:RadioButton ID="rdoOnlineOrderBranchN" runat="server" GroupName="rdoOnlineOrderBranch" />
    <asp:RadioButton ID="rdoQuickSheetY" runat="server" GroupName="rdoQuickSheet" />
    <asp:RadioButton ID="rdoQuickSheetN" runat="server" GroupName="rdoQuickSheet" />
    <asp:RadioButton ID="rdoMoreSaleManY" runat="server" GroupName="rdoMoreSaleMan" />
    <asp:RadioButton ID="rdoMoreSaleManN" runat="server" GroupName="rdoMoreSaleMan" />
    <asp:RadioButton ID="rdoExitSheetY" runat="server" GroupName="rdoExitSheet" />
    <asp:RadioButton ID="rdoExitSheetN" runat="server" GroupName="rdoExitSheet" />
    <asp:RadioButton ID="rdoAllExitY" runat="server" GroupName="rdoAllExit" />
    <asp:RadioButton ID="rdoAllExitN" runat="server" GroupName="rdoAllExit" />
    <asp:RadioButton ID="rdoExitOnlyY" runat="server" GroupName="rdoExitOnly" />
    <asp:RadioButton ID="rdoExitOnlyN" runat="server" GroupName="rdoExitOnly" />
    <asp:RadioButton ID="rdoSaleManStopY" runat="server" GroupName="rdoSaleManStop" />
    <asp:RadioButton ID="rdoSaleManStopN" runat="server" GroupName="rdoSaleManStop" />
    <asp:RadioButton ID="rdoReturnWashY" runat="server" GroupName="rdoReturnWash" />
    <asp:RadioButton ID="rdoReturnWashN" runat="server" GroupName="rdoReturnWash" />
    <asp:RadioButton ID="rdoBackitemCrossY" runat="server" GroupName="rdoBackitemCross" />
    <asp:RadioButton ID="rdoBackitemCrossN" runat="server" GroupName="rdoBackitemCross" />
    <asp:RadioButton ID="rdorRecAcctimeY" runat="server" GroupName="rdorRecAcctime" />
    <asp:RadioButton ID="rdorRecAcctimeN" runat="server" GroupName="rdorRecAcctime" />
    <asp:RadioButton ID="rdoDZPrintY" runat="server" GroupName="rdoDZPrint" />
    <asp:RadioButton ID="rdoDZPrintN" runat="server" GroupName="rdoDZPrint" />
    <asp:RadioButton ID="rdoAccontTimeY" runat="server" GroupName="rdoAccontTime" />
    <asp:RadioButton ID="rdoAccontTimeN" runat="server" GroupName="rdoAccontTime" />
    <asp:RadioButton ID="rdoPOSCashierBillY" runat="server" GroupName="rdoPOSCashierBill" />
    <asp:RadioButton ID="rdoPOSCashierBillN" runat="server" GroupName="rdoPOSCashierBill" />
    <asp:CheckBox ID="cbCashierBillRMB" runat="server" />
    <asp:RadioButton ID="rdoRmbPayAllY" runat="server" GroupName="rdoRmbPayAll" />
    <asp:RadioButton ID="rdoRmbPayAllN" runat="server" GroupName="rdoRmbPayAll" />
    <asp:RadioButton ID="rdoTotRollBackY" runat="server" GroupName="rdoTotRollBack" />
    <asp:RadioButton ID="rdoTotRollBackN" runat="server" GroupName="rdoTotRollBack" />
    <asp:RadioButton ID="rdoVipNoInputY" runat="server" GroupName="rdoVipNoInput" />
    <asp:RadioButton ID="rdoVipNoInputN" runat="server" GroupName="rdoVipNoInput" />
    <asp:RadioButton ID="rdoSaleVipNoInputY" runat="server" GroupName="rdoSaleVipNoInput" />
    <asp:RadioButton ID="rdoSaleVipNoInputN" runat="server" GroupName="rdoSaleVipNoInput" />
    <asp:CheckBox ID="ckbSaleVipAutoJalviNo" runat="server" />
    <asp:CheckBox ID="ckbSaleVipAutoKZ" runat="server" />
    <asp:RadioButton ID="rdoVipNoY" runat="server" GroupName="rdoVipNo" />
    <asp:RadioButton ID="rdoVipNoN" runat="server" GroupName="rdoVipNo" />
    <asp:RadioButton ID="rdoChuzhiNoY" runat="server" GroupName="rdoChuzhiNo" />
    <asp:RadioButton ID="rdoChuzhiNoN" runat="server" GroupName="rdoChuzhiNo" />
    <asp:RadioButton ID="rdoVipMsgGZY" runat="server" GroupName="rdoVipMsgGZ" />
    <asp:RadioButton ID="rdoVipMsgGZN" runat="server" GroupName="rdoVipMsgGZ" />
    <asp:RadioButton ID="rdoVipJZFirstY" runat="server" GroupName="rdoVipJZFirst" />
    <asp:RadioButton ID="rdoVipJZFirstN" runat="server" GroupName="rdoVipJZFirst" />
    <asp:RadioButton ID="rdoIsLikeY" runat="server" GroupName="rdoIsLike" />
    <asp:RadioButton ID="rdoIsLikeN" runat="server" GroupName="rdoIsLike" />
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
    <asp:RadioButton ID="rdoVipSavSameY" runat="server" GroupName="rdoVipSavSame" />
    <asp:RadioButton ID="rdoVipSavSameN" runat="server" GroupName="rdoVipSavSame" />
    <asp:RadioButton ID="rdoPosChgSavY" runat="server" GroupName="rdoPosChgSav" />
    <asp:RadioButton ID="rdoPosChgSavN" runat="server" GroupName="rdoPosChgSav" />
    <asp:RadioButton ID="rdoShpPayChgN" runat="server" GroupName="rdoShpPayChg" />
    <asp:RadioButton ID="rdoShpPayChgY" runat="server" GroupName="rdoShpPayChg" />
    <asp:RadioButton ID="rdoReturnGiftCertY" runat="server" GroupName="rdoReturnGiftCert" />
    <asp:RadioButton ID="rdoReturnGiftCertN" runat="server" GroupName="rdoReturnGiftCert" />
    <asp:RadioButton ID="rdoGiftPartReturnY" runat="server" GroupName="rdoGiftPartReturn" />
    <asp:RadioButton ID="rdoGiftPartReturnN" runat="server" GroupName="rdoGiftPartReturn" />
    <asp:RadioButton ID="rdosPosApproveY" runat="server" GroupName="rdosPosApprove" />
    <asp:RadioButton ID="rdosPosApproveN" runat="server" GroupName="rdosPosApprove" />
    <asp:RadioButton ID="rdReturnBySheetY" runat="server" GroupName="rdReturnBySheet" />
    <asp:RadioButton ID="rdReturnBySheetN" runat="server" GroupName="rdReturnBySheet" />
    <asp:RadioButton ID="rdosZJMY" runat="server" GroupName="rdosZJM" />
    <asp:RadioButton ID="rdosZJMN" runat="server" GroupName="rdosZJM" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPay_Y" runat="server" GroupName="rdoSetUserPopCouponWhenPay_" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPay_N" runat="server" GroupName="rdoSetUserPopCouponWhenPay_" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPayTip_Y" runat="server" GroupName="rdoSetUserPopCouponWhenPayTip_" />
    <asp:RadioButton ID="rdoSetUserPopCouponWhenPayTip_N" runat="server" GroupName="rdoSetUserPopCouponWhenPayTip_" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPay_Y" runat="server" GroupName="rdoSetUserPopSavPayWhenPay_" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPay_N" runat="server" GroupName="rdoSetUserPopSavPayWhenPay_" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPayTip_Y" runat="server" GroupName="rdoSetUserPopSavPayWhenPayTip_" />
    <asp:RadioButton ID="rdoSetUserPopSavPayWhenPayTip_N" runat="server" GroupName="rdoSetUserPopSavPayWhenPayTip_" />
    <asp:RadioButton ID="rdoTotAutoUseSavCard_Y" runat="server" GroupName="rdoTotAutoUseSavCard_" />
    <asp:RadioButton ID="rdoTotAutoUseSavCard_N" runat="server" GroupName="rdoTotAutoUseSavCard_" />
    <asp:RadioButton ID="rdoAutoCardY" runat="server" GroupName="rdoAutoCard" />
    <asp:RadioButton ID="rdoAutoCardN" runat="server" GroupName="rdoAutoCard" />
    <asp:RadioButton ID="rdoSaleKeyY" runat="server" GroupName="rdoSaleKey" />
    <asp:RadioButton ID="rdoSaleKeyN" runat="server" GroupName="rdoSaleKey" />
    <asp:RadioButton ID="rdoScalQtyModifyY" runat="server" GroupName="rdoScalQtyModify" />
    <asp:RadioButton ID="rdoScalQtyModifyN" runat="server" GroupName="rdoScalQtyModify" />
    <asp:RadioButton ID="rdoVipPosSalemanY" runat="server" GroupName="rdoVipPosSaleman" />
    <asp:RadioButton ID="rdoVipPosSalemanN" runat="server" GroupName="rdoVipPosSaleman" />
    <asp:RadioButton ID="rdoVipBindSaleManY" runat="server" GroupName="rdoVipBindSaleMan" />
    <asp:RadioButton ID="rdoVipBindSaleManN" runat="server" GroupName="rdoVipBindSaleMan" />
    <asp:RadioButton ID="rdoSavPaySavReturnY" runat="server" GroupName="rdoSavPaySavReturn" OnCheckedChanged="rdoSavPaySavReturnY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSavPaySavReturnN" runat="server" GroupName="rdoSavPaySavReturn" OnCheckedChanged="rdoSavPaySavReturnN_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkNoMsg" runat="server" />
    <asp:RadioButton ID="rdoReturnAmtTips_Y" runat="server" GroupName="rdoReturnAmtTips_" />
    <asp:RadioButton ID="rdoReturnAmtTips_N" runat="server" GroupName="rdoReturnAmtTips_" />
    <asp:RadioButton ID="rhoOblyVIPUseJCY" runat="server" GroupName="rhoOblyVIPUseJC" />
    <asp:RadioButton ID="rhoOblyVIPUseJCN" runat="server" GroupName="rhoOblyVIPUseJC" />
    <asp:RadioButton ID="rhoOnlyBranchUseJCY" runat="server" GroupName="rhoOnlyBranchUseJC" />
    <asp:RadioButton ID="rhoOnlyBranchUseJCN" runat="server" GroupName="rhoOnlyBranchUseJC" />
    <table><tr id="JCLimitDaysShow" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoJCLimitDaysY" runat="server" GroupName="rdoJCLimitDays" OnCheckedChanged="rdoJCLimitDaysY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoJCLimitDaysN" runat="server" GroupName="rdoJCLimitDays" OnCheckedChanged="rdoJCLimitDaysN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="JCLimitDays" runat="server" />
    <asp:RadioButton ID="rdoJMZBJCQHY" runat="server" GroupName="rdoJMZBJCQH" />
    <asp:RadioButton ID="rdoJMZBJCQHN" runat="server" GroupName="rdoJMZBJCQH" />
    <asp:RadioButton ID="rdoluggegeY" runat="server" GroupName="rdoluggege" />
    <asp:RadioButton ID="rdoluggegeN" runat="server" GroupName="rdoluggege" />
    <asp:RadioButton ID="rdoFibJmdQHY" runat="server" GroupName="rdoFibJmdQH" />
    <asp:RadioButton ID="rdoFibJmdQHN" runat="server" GroupName="rdoFibJmdQH" />
    <asp:RadioButton ID="rdoDetainGoodsY" runat="server" GroupName="rdoDetainGoods" />
    <asp:RadioButton ID="rdoDetainGoodsN" runat="server" GroupName="rdoDetainGoods" />
    <asp:RadioButton ID="rdoJCNoPointY" runat="server" GroupName="rdoJCNoPoint" />
    <asp:RadioButton ID="rdoJCNoPointN" runat="server" GroupName="rdoJCNoPoint" />
    <asp:RadioButton ID="rdoYFHYQKY" runat="server" GroupName="rdoYFHYQK" />
    <asp:RadioButton ID="rdoYFHYQKN" runat="server" GroupName="rdoYFHYQK" />
    <asp:RadioButton ID="rdoBBSRQKY" runat="server" GroupName="rdoBBSRQK" />
    <asp:RadioButton ID="rdoBBSRQKN" runat="server" GroupName="rdoBBSRQK" />
    <asp:TextBox ID="txtYCQTXSJ" runat="server" />
    <asp:RadioButton ID="rdoCustOrderSavPayReturnSavY" runat="server" GroupName="rdoCustOrderSavPayReturnSav" />
    <asp:RadioButton ID="rdoCustOrderSavPayReturnSavN" runat="server" GroupName="rdoCustOrderSavPayReturnSav" />
    <asp:RadioButton ID="rdoDJQServalUseY" runat="server" GroupName="rdoDJQServalUse" />
    <asp:RadioButton ID="rdoDJQServalUseN" runat="server" GroupName="rdoDJQServalUse" />
    <asp:RadioButton ID="rdoCKSQY" runat="server" GroupName="rdoCKSQ" />
    <asp:RadioButton ID="rdoCKSQN" runat="server" GroupName="rdoCKSQ" />
    <asp:TextBox ID="txtPosChgAmt" runat="server" />
    <asp:Label ID="lbPosChgNoLimitAmt" runat="server"></asp:Label>
    <asp:RadioButton ID="rdoPosVipScanCodeY" runat="server" GroupName="rdoPosVipScanCode" />
    <asp:RadioButton ID="rdoPosVipScanCodeN" runat="server" GroupName="rdoPosVipScanCode" />
    <asp:RadioButton ID="rdoPromptOfInsufficientBalY" runat="server" GroupName="rdoPromptOfInsufficientBal" />
    <asp:RadioButton ID="rdoPromptOfInsufficientBalN" runat="server" GroupName="rdoPromptOfInsufficientBal" />
    <asp:RadioButton ID="rdOnlyMembersDebtsY" runat="server" GroupName="rdOnlyMembersDebts" />
    <asp:RadioButton ID="rdOnlyMembersDebtsN" runat="server" GroupName="rdOnlyMembersDebts" />
    <asp:RadioButton ID="rdNoJCEnterY" runat="server" GroupName="rdNoJCEnter" />
    <asp:RadioButton ID="rdNoJCEnterN" runat="server" GroupName="rdNoJCEnter" />
    <asp:RadioButton ID="rdJCTechEnterY" runat="server" GroupName="rdJCTechEnter" />
    <asp:RadioButton ID="rdJCTechEnterN" runat="server" GroupName="rdJCTechEnter" />
    <asp:RadioButton ID="rdoCombsplitItemnoJCY" runat="server" GroupName="rdoCombsplitItemnoJC" />
    <asp:RadioButton ID="rdoCombsplitItemnoJCN" runat="server" GroupName="rdoCombsplitItemnoJC" />
    <asp:RadioButton ID="rdOpenDrawerByPayWayY" runat="server" GroupName="rdOpenDrawerByPayWay" />
    <asp:RadioButton ID="rdOpenDrawerByPayWayN" runat="server" GroupName="rdOpenDrawerByPayWay" />
    <asp:RadioButton ID="rdPosCashierAllBranchUse_Y" runat="server" GroupName="rdPosCashierAllBranchUse_" OnCheckedChanged="rdPosCashierAllBranchUse_Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdPosCashierAllBranchUse_N" runat="server" GroupName="rdPosCashierAllBranchUse_" OnCheckedChanged="rdPosCashierAllBranchUse_N_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="chkIsHead" runat="server" />
    <asp:RadioButton ID="rdoQROpenApprove_Y" runat="server" GroupName="rdoQROpenApprove_" />
    <asp:RadioButton ID="rdoQROpenApprove_N" runat="server" GroupName="rdoQROpenApprove_" />
    <asp:RadioButton ID="rdoGWQSelect_Y" runat="server" GroupName="rdoGWQSelect_" />
    <asp:RadioButton ID="rdoGWQSelect_N" runat="server" GroupName="rdoGWQSelect_" />
    <asp:RadioButton ID="rdoDefaultAmount_Y" runat="server" GroupName="rdoDefaultAmount_" />
    <asp:RadioButton ID="rdoDefaultAmount_N" runat="server" GroupName="rdoDefaultAmount_" />
    <asp:RadioButton ID="rdoBankPayRequireCardNo_Y" runat="server" GroupName="rdoBankPayRequireCardNo_" />
    <asp:RadioButton ID="rdoBankPayRequireCardNo_N" runat="server" GroupName="rdoBankPayRequireCardNo_" />
    <asp:RadioButton ID="RadioSendBranchY" runat="server" GroupName="RadioSendBranch" />
    <asp:RadioButton ID="RadioSendBranchN" runat="server" GroupName="RadioSendBranch" />
    <table><tr id="trOutGoods" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoOutGoods_Y" runat="server" GroupName="rdoOutGoods_" />
    <asp:RadioButton ID="rdoOutGoods_N" runat="server" GroupName="rdoOutGoods_" />
    <table><tr id="trCodeSearchLike" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoCodeSearchLike_Y" runat="server" GroupName="rdoCodeSearchLike_" />
    <asp:RadioButton ID="rdoCodeSearchLike_N" runat="server" GroupName="rdoCodeSearchLike_" />
    <table><tr id="trAlertRMBPay" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoAlertRMBPay_Y" runat="server" GroupName="rdoAlertRMBPay_" />
    <asp:RadioButton ID="rdoAlertRMBPay_N" runat="server" GroupName="rdoAlertRMBPay_" />
    <asp:RadioButton ID="rdoQHPwdY" runat="server" GroupName="rdoQHPwd" />
    <asp:RadioButton ID="rdoQHPwdN" runat="server" GroupName="rdoQHPwd" />
    <table><tr id="trQHCheckMode" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoQHCheckMode_Y" runat="server" GroupName="rdoQHCheckMode_" />
    <asp:RadioButton ID="rdoQHCheckMode_N" runat="server" GroupName="rdoQHCheckMode_" />
    <asp:TextBox ID="txtQHCodeValidTime" runat="server" />
    <asp:RadioButton ID="rdoQHCodeModel1" runat="server" GroupName="rdoQHCodeModel" />
    <asp:RadioButton ID="rdoQHCodeModel2" runat="server" GroupName="rdoQHCodeModel" />
    <asp:RadioButton ID="rdoQHCodeModel3" runat="server" GroupName="rdoQHCodeModel" />
    <table><tr id="trQHCheckModifyMobile" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoQHCheckModifyMobile_Y" runat="server" GroupName="rdoQHCheckModifyMobile_" />
    <asp:RadioButton ID="rdoQHCheckModifyMobile_N" runat="server" GroupName="rdoQHCheckModifyMobile_" />
    <asp:RadioButton ID="rdoLookCodeY" runat="server" GroupName="rdoLookCode" />
    <asp:RadioButton ID="rdoLookCodeN" runat="server" GroupName="rdoLookCode" />
    <asp:RadioButton ID="rdoAutoFillCodeY" runat="server" GroupName="rdoAutoFillCode" />
    <asp:RadioButton ID="rdoAutoFillCodeN" runat="server" GroupName="rdoAutoFillCode" />
    <asp:RadioButton ID="rdoOnlySearchLastOrder_Y" runat="server" GroupName="rdoOnlySearchLastOrder_" />
    <asp:RadioButton ID="rdoOnlySearchLastOrder_N" runat="server" GroupName="rdoOnlySearchLastOrder_" />
    <asp:RadioButton ID="rdoBanInputBatchSale_Y" runat="server" GroupName="rdoBanInputBatchSale_" />
    <asp:RadioButton ID="rdoBanInputBatchSale_N" runat="server" GroupName="rdoBanInputBatchSale_" />
    <asp:RadioButton ID="rdoRMBPayY" runat="server" GroupName="rdoRMBPay" />
    <asp:RadioButton ID="rdoRMBPayN" runat="server" GroupName="rdoRMBPay" />
    <asp:RadioButton ID="rdoPayCorrespond_Y" runat="server" GroupName="rdoPayCorrespond_" OnCheckedChanged="rdoPayCorrespond_Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPayCorrespond_N" runat="server" GroupName="rdoPayCorrespond_" OnCheckedChanged="rdoPayCorrespond_N_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbNoTipsUnVip" runat="server" />
    <asp:RadioButton ID="rdoNoUserGiftGroup_Y" runat="server" GroupName="rdoNoUserGiftGroup_" />
    <asp:RadioButton ID="rdoNoUserGiftGroup_N" runat="server" GroupName="rdoNoUserGiftGroup_" />
    <asp:RadioButton ID="rdoGiftOnlyUseOne_Y" runat="server" GroupName="rdoGiftOnlyUseOne_" />
    <asp:RadioButton ID="rdoGiftOnlyUseOne_N" runat="server" GroupName="rdoGiftOnlyUseOne_" />
    <asp:TextBox ID="TxtOnlineGfitNum" runat="server" />
    <asp:RadioButton ID="rdoToBeCancel_Y" runat="server" GroupName="rdoToBeCancel_" />
    <asp:RadioButton ID="rdoToBeCancel_N" runat="server" GroupName="rdoToBeCancel_" />
    <asp:RadioButton ID="rdoGiftQueryNoLimit_Y" runat="server" GroupName="rdoGiftQueryNoLimit_" />
    <asp:RadioButton ID="rdoGiftQueryNoLimit_N" runat="server" GroupName="rdoGiftQueryNoLimit_" />
    <asp:RadioButton ID="rdoVipSaleQueryAllY" runat="server" GroupName="rdoVipSaleQueryAll" />
    <asp:RadioButton ID="rdoVipSaleQueryAllN" runat="server" GroupName="rdoVipSaleQueryAll" />
    <asp:RadioButton ID="rdoAsyncTotY" runat="server" GroupName="rdoAsyncTot" />
    <asp:RadioButton ID="rdoAsyncTotN" runat="server" GroupName="rdoAsyncTot" />
    <asp:RadioButton ID="rdoCommonVipInputY" runat="server" GroupName="rdoCommonVipInput" />
    <asp:RadioButton ID="rdoCommonVipInputN" runat="server" GroupName="rdoCommonVipInput" />
    <asp:RadioButton ID="rdoICVipInputY" runat="server" GroupName="rdoICVipInput" />
    <asp:RadioButton ID="rdoICVipInputN" runat="server" GroupName="rdoICVipInput" />
    <asp:RadioButton ID="rdoReturnNotModSaleManY" runat="server" GroupName="rdoReturnNotModSaleMan" />
    <asp:RadioButton ID="rdoReturnNotModSaleManN" runat="server" GroupName="rdoReturnNotModSaleMan" />
    <asp:RadioButton ID="rdoFlowNoPrintNewTypeY" runat="server" GroupName="rdoFlowNoPrintNewType" />
    <asp:RadioButton ID="rdoFlowNoPrintNewTypeN" runat="server" GroupName="rdoFlowNoPrintNewType" />
    <asp:RadioButton ID="rdoPlusWelcomeTipsY" runat="server" GroupName="rdoPlusWelcomeTips" />
    <asp:RadioButton ID="rdoPlusWelcomeTipsN" runat="server" GroupName="rdoPlusWelcomeTips" />
    <asp:RadioButton ID="rdoPlusAuthenticationY" runat="server" GroupName="rdoPlusAuthentication" />
    <asp:RadioButton ID="rdoPlusAuthenticationN" runat="server" GroupName="rdoPlusAuthentication" />
    <asp:RadioButton ID="rdoSavPayUseSendBranchNoY" runat="server" GroupName="rdoSavPayUseSendBranchNo" />
    <asp:RadioButton ID="rdoSavPayUseSendBranchNoN" runat="server" GroupName="rdoSavPayUseSendBranchNo" />
    <asp:RadioButton ID="rdoSpecSendGiftFiterBrandY" runat="server" GroupName="rdoSpecSendGiftFiterBrand" />
    <asp:RadioButton ID="rdoSpecSendGiftFiterBrandN" runat="server" GroupName="rdoSpecSendGiftFiterBrand" />
    <asp:RadioButton ID="rdoPosReturnBySheetRmbTipY" runat="server" GroupName="rdoPosReturnBySheetRmbTip" />
    <asp:RadioButton ID="rdoPosReturnBySheetRmbTipN" runat="server" GroupName="rdoPosReturnBySheetRmbTip" />
    <asp:RadioButton ID="rdoPosSalePartItemNoStockCfY" runat="server" GroupName="rdoPosSalePartItemNoStockCf" />
    <asp:RadioButton ID="rdoPosSalePartItemNoStockCfN" runat="server" GroupName="rdoPosSalePartItemNoStockCf" />
    <asp:RadioButton ID="rdoCertPayNotSendY" runat="server" GroupName="rdoCertPayNotSend" />
    <asp:RadioButton ID="rdoCertPayNotSendN" runat="server" GroupName="rdoCertPayNotSend" />
    <asp:RadioButton ID="rdoMMSSourcePriceY" runat="server" GroupName="rdoMMSSourcePrice" />
    <asp:RadioButton ID="rdoMMSSourcePriceN" runat="server" GroupName="rdoMMSSourcePrice" />
    <asp:RadioButton ID="rdoMMSSourcePriceALLY" runat="server" GroupName="rdoMMSSourcePriceALL" />
    <asp:RadioButton ID="rdoMMSSourcePriceALLN" runat="server" GroupName="rdoMMSSourcePriceALL" />
    <asp:RadioButton ID="rdPosKZVipOffline_Y" runat="server" GroupName="rdPosKZVipOffline_" />
    <asp:RadioButton ID="rdPosKZVipOffline_N" runat="server" GroupName="rdPosKZVipOffline_" />
    <asp:RadioButton ID="rdPosKZVipStHid_Y" runat="server" GroupName="rdPosKZVipStHid_" />
    <asp:RadioButton ID="rdPosKZVipStHid_N" runat="server" GroupName="rdPosKZVipStHid_" />
    <asp:RadioButton ID="rdPosKZPlatform_Pro" runat="server" GroupName="rdPosKZPlatform" OnCheckedChanged="rdPosKZPlatform_Pro_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdPosKZPlatform_Plat" runat="server" GroupName="rdPosKZPlatform" OnCheckedChanged="rdPosKZPlatform_Plat_CheckedChanged" AutoPostBack="True" />
    <asp:CheckBox ID="cbEnableSIXUNVIP" runat="server" />
    <asp:CheckBox ID="cbEnableKZYTH" runat="server" />
    <table><tr id="trAutomaticGetbill" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoAutomaticGetbill_Y" runat="server" GroupName="rdoAutomaticGetbill_" />
    <asp:RadioButton ID="rdoAutomaticGetbill_N" runat="server" GroupName="rdoAutomaticGetbill_" />
    <asp:TextBox ID="txtJKAmtDown" runat="server" />
    <asp:RadioButton ID="rdoJKAmtDownN" runat="server" GroupName="rdoJKAmtDown" />
    <asp:RadioButton ID="rdoJKAmtDownY" runat="server" GroupName="rdoJKAmtDown" />
    <asp:RadioButton ID="rdoJKAmtDownY1" runat="server" GroupName="rdoJKAmtDown" />
    <asp:TextBox ID="txtJKAmtUp" runat="server" />
    <asp:RadioButton ID="rdoJKAmtUpN" runat="server" GroupName="rdoJKAmtUp" />
    <asp:RadioButton ID="rdoJKAmtUpY" runat="server" GroupName="rdoJKAmtUp" />
    <asp:RadioButton ID="rdoJKAmtUpY1" runat="server" GroupName="rdoJKAmtUp" />
    <asp:RadioButton ID="rdoJKAmtFsY" runat="server" GroupName="rdoJKAmtFs" />
    <asp:RadioButton ID="rdoJKAmtFsN" runat="server" GroupName="rdoJKAmtFs" />
    <input type="radio" id="ChangSalePriceY" runat="server" name="ChangSalePrice" />
    <input type="radio" id="ChangSalePriceN" runat="server" name="ChangSalePrice" />
    <input type="radio" id="TakeGoodsY" runat="server" name="TakeGoods" />
    <input type="radio" id="TakeGoodsN" runat="server" name="TakeGoods" />
    <input type="text" id="txtServerName" runat="server" />
    <input type="text" id="txtServerPort" runat="server" />
    <input type="text" id="txtServerLoginName" runat="server" />
    <input type="text" id="txtServerLoginPassword" runat="server" />
    <input type="text" id="txtDbName" runat="server" />
    <asp:RadioButton ID="rdoAndroidPromY" runat="server" GroupName="rdoAndroidProm" />
    <asp:RadioButton ID="rdoAndroidPromN" runat="server" GroupName="rdoAndroidProm" />
    <asp:RadioButton ID="rdoAndroidPromPlanY" runat="server" GroupName="rdoAndroidPromPlan" />
    <asp:RadioButton ID="rdoAndroidPromPlanN" runat="server" GroupName="rdoAndroidPromPlan" />
    <asp:RadioButton ID="rdoAndroidDiscountInPromY" runat="server" GroupName="rdoAndroidDiscountInProm" />
    <asp:RadioButton ID="rdoAndroidDiscountInPromN" runat="server" GroupName="rdoAndroidDiscountInProm" />
    <asp:RadioButton ID="rdoAndroidOnlyOneInSameRangeY" runat="server" GroupName="rdoAndroidOnlyOneInSameRange" />
    <asp:RadioButton ID="rdoAndroidOnlyOneInSameRangeN" runat="server" GroupName="rdoAndroidOnlyOneInSameRange" />
    <asp:RadioButton ID="rdoAndroidModifyQtyWhenSendY" runat="server" GroupName="rdoAndroidModifyQtyWhenSend" />
    <asp:RadioButton ID="rdoAndroidModifyQtyWhenSendN" runat="server" GroupName="rdoAndroidModifyQtyWhenSend" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
