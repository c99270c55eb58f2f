<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdo3" runat="server" />
    <asp:RadioButton ID="rdo3_2" runat="server" />
    <asp:RadioButton ID="rdo5" runat="server" />
    <asp:RadioButton ID="rdo5_2" runat="server" />
    <asp:RadioButton ID="rdoScorePwdY" runat="server" />
    <asp:RadioButton ID="rdoScorePwdN" runat="server" />
    <asp:RadioButton ID="rdoPayPwdY" runat="server" />
    <asp:RadioButton ID="rdoPayPwdN" runat="server" />
    <asp:RadioButton ID="rdo7" runat="server" />
    <asp:RadioButton ID="rdo7_2" runat="server" />
    <asp:RadioButton ID="rdo8" runat="server" />
    <asp:RadioButton ID="rdo8_2" runat="server" />
    <asp:TextBox ID="txtVipBrith" runat="server" />
    <asp:TextBox ID="txtPreProduction" runat="server" />
    <asp:TextBox ID="txtBabyBrith" runat="server" />
    <asp:TextBox ID="txtVipValidDay" runat="server" />
    <asp:TextBox ID="txtSaveValidDay" runat="server" />
    <asp:RadioButton ID="rdo9" runat="server" />
    <asp:RadioButton ID="rdo9_2" runat="server" />
    <asp:RadioButton ID="rdoSocialY" runat="server" />
    <asp:RadioButton ID="rdoSocialN" runat="server" />
    <asp:RadioButton ID="rdo10Y" runat="server" />
    <asp:RadioButton ID="rdo10N" runat="server" />
    <asp:RadioButton ID="rdoOtherBranchQtyY" runat="server" />
    <asp:RadioButton ID="rdoOtherBranchQtyN" runat="server" />
    <asp:RadioButton ID="rdoSetCardBranchY" runat="server" />
    <asp:RadioButton ID="rdoSetCardBranchN" runat="server" />
    <asp:RadioButton ID="rdoModifyBranchToWXY" runat="server" />
    <asp:RadioButton ID="rdoModifyBranchToWXN" runat="server" />
    <asp:RadioButton ID="rdoSetCardOperY" runat="server" />
    <asp:RadioButton ID="rdoSetCardOperN" runat="server" />
    <asp:RadioButton ID="rdoSetReferrerIdY" runat="server" />
    <asp:RadioButton ID="rdoSetReferrerIdN" runat="server" />
    <asp:TextBox ID="txtTSDays" runat="server" />
    <asp:RadioButton ID="rdoPosNoticeGiftY" runat="server" />
    <asp:RadioButton ID="rdoPosNoticeGiftN" runat="server" />
    <asp:DropDownList ID="ddlVipPrice" runat="server" />
    <asp:DropDownList ID="ddlVipType" runat="server" />
    <asp:TextBox ID="txtVipZK" runat="server" />
    <asp:RadioButton ID="rdoVipPayY" runat="server" />
    <asp:RadioButton ID="rdoVipPayN" runat="server" />
    <asp:TextBox ID="txtVipAcc" runat="server" />
    <asp:TextBox ID="txtVipRMB" runat="server" />
    <asp:TextBox ID="txtSavPay" runat="server" />
    <asp:TextBox ID="txtSavRMB" runat="server" />
    <table><tr id="IdeqTelShow" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoIdeqTelY" runat="server" />
    <asp:RadioButton ID="rdoIdeqTelN" runat="server" />
    <table><tr id="trQuickMakeCard" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoQuickMakeCardY" runat="server" />
    <asp:RadioButton ID="rdoQuickMakeCardN" runat="server" />
    <table><tr id="trAfterSuccessSavAlert" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoAftSuccessSavAlertY" runat="server" />
    <asp:RadioButton ID="rdoAftSuccessSavAlertN" runat="server" />
    <table><tr id="SpePrice" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoSpePriceY" runat="server" />
    <asp:RadioButton ID="rdoSpePriceN" runat="server" />
    <asp:RadioButton ID="rdoAutoVipSaleJCY" runat="server" />
    <asp:RadioButton ID="rdoAutoVipSaleJCN" runat="server" />
    <asp:RadioButton ID="rdoVipJiCiPwdY" runat="server" />
    <asp:RadioButton ID="rdoVipJiCiPwdN" runat="server" />
    <asp:RadioButton ID="rdoVipJiCiConPwdY" runat="server" />
    <asp:RadioButton ID="rdoVipJiCiConPwdN" runat="server" />
    <asp:RadioButton ID="rdoStoredDiscountY" runat="server" />
    <asp:RadioButton ID="rdoStoredDiscountN" runat="server" />
    <table><tr id="DegreeShow" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="yearDegreeY" runat="server" OnCheckedChanged="yearDegreeY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="yearDegreeN" runat="server" OnCheckedChanged="yearDegreeN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="yearDegreeNum" runat="server" />
    <asp:RadioButton ID="rdoScoreDhPwdY" runat="server" />
    <asp:RadioButton ID="rdoScoreDhPwdN" runat="server" />
    <asp:RadioButton ID="rdoNeedYfInfoInVipInfoY" runat="server" />
    <asp:RadioButton ID="rdoNeedYfInfoInVipInfoN" runat="server" />
    <asp:RadioButton ID="rdoVipTelNotNull_Y" runat="server" />
    <asp:RadioButton ID="rdoVipTelNotNull_N" runat="server" />
    <asp:RadioButton ID="rdoShowWxVip_Y" runat="server" />
    <asp:RadioButton ID="rdoShowWxVip_N" runat="server" />
    <asp:RadioButton ID="rdoShowOtherAreaMsgY" runat="server" />
    <asp:RadioButton ID="rdoShowOtherAreaMsgN" runat="server" />
    <table><tr id="tr1" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoJSFY" runat="server" />
    <asp:RadioButton ID="rdoJSFN" runat="server" />
    <asp:RadioButton ID="radoVipSaleRebate_Y" runat="server" />
    <asp:RadioButton ID="radoVipSaleRebate_N" runat="server" />
    <asp:RadioButton ID="rdoValidateM1Y" runat="server" />
    <asp:RadioButton ID="rdoValidateM1N" runat="server" />
    <asp:RadioButton ID="rdoVipDefaultBranchY" runat="server" />
    <asp:RadioButton ID="rdoVipDefaultBranchN" runat="server" />
    <asp:RadioButton ID="rboModifyVIPCheck_Y" runat="server" />
    <asp:RadioButton ID="rboModifyVIPCheck_N" runat="server" />
    <asp:CheckBox ID="chkVIP" runat="server" />
    <asp:RadioButton ID="rdoRegisterUseRealBranch_Y" runat="server" />
    <asp:RadioButton ID="rdoRegisterUseRealBranch_N" runat="server" />
    <asp:RadioButton ID="rdoPlusAutoUpgrade_Y" runat="server" OnCheckedChanged="rdoPlusAutoUpgrade_Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPlusAutoUpgrade_N" runat="server" />
    <asp:RadioButton ID="rdoPlusAutoDowngrade_Y" runat="server" />
    <asp:RadioButton ID="rdoPlusAutoDowngrade_N" runat="server" />
    <asp:RadioButton ID="rdoWxSetReferrer_Y" runat="server" />
    <asp:RadioButton ID="rdoWxSetReferrer_N" runat="server" />
    <asp:RadioButton ID="rdoVipWxdTips_Y" runat="server" />
    <asp:RadioButton ID="rdoVipWxdTips_N" runat="server" />
    <asp:RadioButton ID="rdoVipBirNotNull_Y" runat="server" />
    <asp:RadioButton ID="rdoVipBirNotNull_N" runat="server" />
    <table><tr id="trPlusDjFlag" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoPlusDjFlagY" runat="server" />
    <asp:RadioButton ID="rdoPlusDjFlagN" runat="server" />
    <table><tr id="trPlusJfFlag" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoPlusJfFlagY" runat="server" />
    <asp:RadioButton ID="rdoPlusJfFlagN" runat="server" />
    <asp:RadioButton ID="rdoPlusStopHasRightY" runat="server" />
    <asp:RadioButton ID="rdoPlusStopHasRightN" runat="server" />
    <table><tr id="trVipUseSpecSav" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoVipUseSpecSavY" runat="server" />
    <asp:RadioButton ID="rdoVipUseSpecSavN" runat="server" />
    <asp:RadioButton ID="rdoVipChooseSaleManY" runat="server" />
    <asp:RadioButton ID="rdoVipChooseSaleManN" runat="server" />
    <asp:RadioButton ID="rdoSetVipLevelAreaY" runat="server" OnCheckedChanged="rdoSetVipLevelAreaY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSetVipLevelAreaN" runat="server" />
    <asp:RadioButton ID="rdoSetVipBranchGroupY" runat="server" OnCheckedChanged="rdoSetVipBranchGroupY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSetVipBranchGroupN" runat="server" />
    <table><tr id="trBranchQuery" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoBranchQueryY" runat="server" />
    <asp:RadioButton ID="rdoBranchQueryN" runat="server" />
    <asp:RadioButton ID="rdoVipNo" runat="server" />
    <asp:RadioButton ID="rdoVipNo_2" runat="server" />
    <asp:RadioButton ID="rdoVipName" runat="server" />
    <asp:RadioButton ID="rdoVipName_2" runat="server" />
    <asp:RadioButton ID="rdoVipType" runat="server" />
    <asp:RadioButton ID="rdoVipType_2" runat="server" />
    <asp:RadioButton ID="rdoVipCurPoints" runat="server" />
    <asp:RadioButton ID="rdoVipCurPoints_2" runat="server" />
    <asp:RadioButton ID="rdoVipConsumePoints" runat="server" />
    <asp:RadioButton ID="rdoVipConsumePoints_2" runat="server" />
    <asp:RadioButton ID="rdoVipReprint" runat="server" />
    <asp:RadioButton ID="rdoVipReprint_2" runat="server" />
    <asp:RadioButton ID="rdoVipVipUseNum" runat="server" />
    <asp:RadioButton ID="rdoVipVipUseNum_2" runat="server" />
    <asp:RadioButton ID="rdoVipValiadDate" runat="server" />
    <asp:RadioButton ID="rdoVipValiadDate_2" runat="server" />
    <asp:RadioButton ID="rdoVipAddress" runat="server" />
    <asp:RadioButton ID="rdoVipAddress_2" runat="server" />
    <asp:RadioButton ID="rdoVipDetailAddress" runat="server" />
    <asp:RadioButton ID="rdoVipDetailAddress_2" runat="server" />
    <asp:RadioButton ID="rdoVipTel" runat="server" />
    <asp:RadioButton ID="rdoVipTel_2" runat="server" />
    <asp:RadioButton ID="rdoPosDepositPrintMobileY" runat="server" />
    <asp:RadioButton ID="rdoPosDepositPrintMobileN" runat="server" />
    <asp:RadioButton ID="rdoPosPrintVipMemo_Y" runat="server" />
    <asp:RadioButton ID="rdoPosPrintVipMemo_N" runat="server" />
    <asp:RadioButton ID="rdoPosPrintVipJC_Y" runat="server" />
    <asp:RadioButton ID="rdoPosPrintVipJC_N" runat="server" />
    <asp:RadioButton ID="rdoPosPrintVipQH_Y" runat="server" />
    <asp:RadioButton ID="rdoPosPrintVipQH_N" runat="server" />
    <asp:RadioButton ID="rdoPosPrintPickSumY" runat="server" />
    <asp:RadioButton ID="rdoPosPrintPickSumN" runat="server" />
    <asp:RadioButton ID="rdoPosPrintItemNoPickSumY" runat="server" />
    <asp:RadioButton ID="rdoPosPrintItemNoPickSumN" runat="server" />
    <asp:RadioButton ID="rdoPosPrintPlusPrice_Y" runat="server" />
    <asp:RadioButton ID="rdoPosPrintPlusPrice_N" runat="server" />
    <asp:RadioButton ID="rdoPosPrintPlusQRCode_Y" runat="server" OnCheckedChanged="rdoPosPrintPlusQRCode_Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPosPrintPlusQRCode_N" runat="server" />
    <asp:CheckBox ID="ckbPrintPlus" runat="server" />
    <asp:RadioButton ID="rdoPosPrintPresalePrice_Y" runat="server" />
    <asp:RadioButton ID="rdoPosPrintPresalePrice_N" runat="server" />
    <asp:RadioButton ID="rdoPro1Y" runat="server" OnCheckedChanged="rdoPro1Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro1N" runat="server" OnCheckedChanged="rdoPro1N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName1" runat="server" />
    <asp:RadioButton ID="rdoPro2Y" runat="server" OnCheckedChanged="rdoPro2Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro2N" runat="server" OnCheckedChanged="rdoPro2N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName2" runat="server" />
    <asp:RadioButton ID="rdoPro3Y" runat="server" OnCheckedChanged="rdoPro3Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro3N" runat="server" OnCheckedChanged="rdoPro3N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName3" runat="server" />
    <asp:RadioButton ID="rdoPro4Y" runat="server" OnCheckedChanged="rdoPro4Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro4N" runat="server" OnCheckedChanged="rdoPro4N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName4" runat="server" />
    <asp:RadioButton ID="rdoPro5Y" runat="server" OnCheckedChanged="rdoPro5Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro5N" runat="server" OnCheckedChanged="rdoPro5N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName5" runat="server" />
    <asp:RadioButton ID="rdoPro6Y" runat="server" OnCheckedChanged="rdoPro6Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro6N" runat="server" OnCheckedChanged="rdoPro6N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName6" runat="server" />
    <asp:RadioButton ID="rdoPro7Y" runat="server" OnCheckedChanged="rdoPro7Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro7N" runat="server" OnCheckedChanged="rdoPro7N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName7" runat="server" />
    <asp:RadioButton ID="rdoPro8Y" runat="server" OnCheckedChanged="rdoPro8Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro8N" runat="server" OnCheckedChanged="rdoPro8N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName8" runat="server" />
    <asp:RadioButton ID="rdoPro9Y" runat="server" OnCheckedChanged="rdoPro9Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro9N" runat="server" OnCheckedChanged="rdoPro9N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName9" runat="server" />
    <asp:RadioButton ID="rdoPro10Y" runat="server" OnCheckedChanged="rdoPro10Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoPro10N" runat="server" OnCheckedChanged="rdoPro10N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtTypeName10" runat="server" />
    <asp:RadioButton ID="rdoDate1Y" runat="server" OnCheckedChanged="rdoDate1Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoDate1N" runat="server" OnCheckedChanged="rdoDate1N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtDateName1" runat="server" />
    <asp:RadioButton ID="rdoDate2Y" runat="server" OnCheckedChanged="rdoDate2Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoDate2N" runat="server" OnCheckedChanged="rdoDate2N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtDateName2" runat="server" />
    <asp:RadioButton ID="rdoDate3Y" runat="server" OnCheckedChanged="rdoDate3Y_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoDate3N" runat="server" OnCheckedChanged="rdoDate3N_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtDateName3" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="btnClose" runat="server" Text="btnClose" />
</form>
</body>
</html>
