<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_DCM_DeliverySetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoExchangeBrachY" runat="server" />
    <asp:RadioButton ID="rdoExchangeBrachN" runat="server" />
    <asp:RadioButton ID="rdoExchangeAreaY" runat="server" />
    <asp:RadioButton ID="rdoExchangeAreaN" runat="server" />
    <asp:RadioButton ID="rdoExchangeOneY" runat="server" OnCheckedChanged="rdoExchangeOneY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoExchangeOneN" runat="server" OnCheckedChanged="rdoExchangeOneN_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoTranOutBySheetY" runat="server" />
    <asp:RadioButton ID="rdoTranOutBySheetN" runat="server" />
    <asp:RadioButton ID="rdoExchange2Y" runat="server" />
    <asp:RadioButton ID="rdoExchange2N" runat="server" />
    <asp:RadioButton ID="rdoTranInBySheetY" runat="server" />
    <asp:RadioButton ID="rdoTranInBySheetN" runat="server" />
    <asp:RadioButton ID="rdoExchange1Y" runat="server" />
    <asp:RadioButton ID="rdoExchange1N" runat="server" />
    <asp:RadioButton ID="rdoDIPriceEqualDOPriceY" runat="server" />
    <asp:RadioButton ID="rdoDIPriceEqualDOPriceN" runat="server" />
    <asp:RadioButton ID="rdoDcmInOutY" runat="server" />
    <asp:RadioButton ID="rdoDcmInOutN" runat="server" />
    <asp:RadioButton ID="rdoAllowEditIMY" runat="server" />
    <asp:RadioButton ID="rdoAllowEditIMN" runat="server" />
    <table><tr id="tr_DcmFastInY" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoDcmFastInY" runat="server" />
    <asp:RadioButton ID="rdoDcmFastInN" runat="server" />
    <asp:CheckBox ID="chkFastInZB" runat="server" />
    <asp:CheckBox ID="chkFastInMD" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundIN_Y" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundIN_N" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundIN_Y1" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundIN_Y2" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundOut_Y" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundOut_N" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundOut_Y1" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundOut_Y2" runat="server" />
    <asp:RadioButton ID="rdoDySheetOneY" runat="server" />
    <asp:RadioButton ID="rdoDySheetOneN" runat="server" />
    <asp:RadioButton ID="rdoChangeDySheetPriceY" runat="server" />
    <asp:RadioButton ID="rdoChangeDySheetPriceN" runat="server" />
    <asp:TextBox ID="txtDYSheetDate" runat="server" />
    <asp:RadioButton ID="rdoNoPriceWarmingY" runat="server" />
    <asp:RadioButton ID="rdoNoPriceWarmingN" runat="server" />
    <asp:RadioButton ID="rdoMyStockDisplayY" runat="server" />
    <asp:RadioButton ID="rdoMyStockDisplayN" runat="server" />
    <asp:RadioButton ID="rdoOtherStockDisplayY" runat="server" />
    <asp:RadioButton ID="rdoOtherStockDisplayN" runat="server" />
    <asp:RadioButton ID="rdoSaleToTryByHQY" runat="server" />
    <asp:RadioButton ID="rdoSaleToTryByHQN" runat="server" />
    <asp:RadioButton ID="rdoDIDifferenceY" runat="server" />
    <asp:RadioButton ID="rdoDIDifferenceN" runat="server" />
    <asp:RadioButton ID="rdoDoCheckY" runat="server" OnCheckedChanged="rdoDoCheckY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoDoCheckN" runat="server" />
    <asp:CheckBox ID="cbxDOOnly" runat="server" />
    <asp:RadioButton ID="rdoDeliveryOnlyAreaBranchY" runat="server" />
    <asp:RadioButton ID="rdoDeliveryOnlyAreaBranchN" runat="server" />
    <table><tr id="trDeliveryOnlyAreaBranchMore" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxDY" runat="server" />
    <asp:CheckBox ID="cbxDO" runat="server" />
    <asp:CheckBox ID="cbxAP" runat="server" />
    <table><tr id="trDeliveryOnlyAreaBranchExcept" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxExcept" runat="server" />
    <table><tr id="tr1" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxZBExcept" runat="server" />
    <asp:RadioButton ID="rdoDYqtyY" runat="server" />
    <asp:RadioButton ID="rdoDYqtyN" runat="server" />
    <table><tr id="trNAllowStopBuyingItem" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoNotAllowStopBuyingItemY" runat="server" />
    <asp:RadioButton ID="rdoNotAllowStopBuyingItemN" runat="server" />
    <asp:RadioButton ID="rdoApplyByHeadY" runat="server" />
    <asp:RadioButton ID="rdoApplyByHeadN" runat="server" />
    <table><tr id="trExchangeBranchOnce" runat="server"><td></td></tr></table>
    <table><tr><td id="tdExchangeBranchOnce" runat="server"></td></tr></table>
    <asp:RadioButton ID="rdoExchangeBranchOnceY" runat="server" />
    <asp:RadioButton ID="rdoExchangeBranchOnceN" runat="server" />
    <asp:RadioButton ID="rdoDYOnlyHeadY" runat="server" />
    <asp:RadioButton ID="rdoDYOnlyHeadN" runat="server" />
    <asp:RadioButton ID="rdoDOOnlyHeadY" runat="server" />
    <asp:RadioButton ID="rdoDOOnlyHeadN" runat="server" />
    <asp:RadioButton ID="rddySheetBoundIn_Y" runat="server" />
    <asp:RadioButton ID="rddySheetBoundIn_N" runat="server" />
    <asp:RadioButton ID="rddySheetBoundIn_Y1" runat="server" />
    <asp:RadioButton ID="rddySheetBoundIn_Y2" runat="server" />
    <asp:RadioButton ID="rdoDcmBranchModeY" runat="server" />
    <asp:RadioButton ID="rdoDcmBranchModeN" runat="server" />
    <asp:RadioButton ID="rdoDcmBranchModeWareHouse" runat="server" />
    <asp:RadioButton ID="rdoPriceOutCostPirceY" runat="server" />
    <asp:RadioButton ID="rdoPriceOutCostPirceN" runat="server" />
    <asp:TextBox ID="txtPriceOutCount" runat="server" />
    <asp:RadioButton ID="rdoZeroCostPriceY" runat="server" />
    <asp:RadioButton ID="rdoZeroCostPriceN" runat="server" />
    <asp:RadioButton ID="rdoDOUsePIOnlyOne_Y" runat="server" />
    <asp:RadioButton ID="rdoDOUsePIOnlyOne_N" runat="server" />
    <asp:RadioButton ID="rdoDOUsePIUpdateStatus_Y" runat="server" />
    <asp:RadioButton ID="rdoDOUsePIUpdateStatus_N" runat="server" />
    <asp:RadioButton ID="rdoDOUseStockQty_Y" runat="server" />
    <asp:RadioButton ID="rdoDOUseStockQty_N" runat="server" />
    <table><tr id="trDOUseStockQty" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="chkZeroNoChange" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:TextBox ID="hidDescription" runat="server" />
    <asp:TextBox ID="hidModifyValue" runat="server" />
</form>
</body>
</html>
