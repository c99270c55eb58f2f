<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_DCM_DeliverySetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoExchangeBrachY" runat="server" GroupName="rdoExchangeBrach" />
    <asp:RadioButton ID="rdoExchangeBrachN" runat="server" GroupName="rdoExchangeBrach" />
    <asp:RadioButton ID="rdoExchangeAreaY" runat="server" GroupName="rdoExchangeArea" />
    <asp:RadioButton ID="rdoExchangeAreaN" runat="server" GroupName="rdoExchangeArea" />
    <asp:RadioButton ID="rdoExchangeOneY" runat="server" GroupName="rdoExchangeOne" OnCheckedChanged="rdoExchangeOneY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoExchangeOneN" runat="server" GroupName="rdoExchangeOne" OnCheckedChanged="rdoExchangeOneN_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoTranOutBySheetY" runat="server" GroupName="rdoTranOutBySheet" />
    <asp:RadioButton ID="rdoTranOutBySheetN" runat="server" GroupName="rdoTranOutBySheet" />
    <asp:RadioButton ID="rdoExchange2Y" runat="server" GroupName="rdoExchange2" />
    <asp:RadioButton ID="rdoExchange2N" runat="server" GroupName="rdoExchange2" />
    <asp:RadioButton ID="rdoTranInBySheetY" runat="server" GroupName="rdoTranInBySheet" />
    <asp:RadioButton ID="rdoTranInBySheetN" runat="server" GroupName="rdoTranInBySheet" />
    <asp:RadioButton ID="rdoExchange1Y" runat="server" GroupName="rdoExchange1" />
    <asp:RadioButton ID="rdoExchange1N" runat="server" GroupName="rdoExchange1" />
    <asp:RadioButton ID="rdoDIPriceEqualDOPriceY" runat="server" GroupName="rdoDIPriceEqualDOPrice" />
    <asp:RadioButton ID="rdoDIPriceEqualDOPriceN" runat="server" GroupName="rdoDIPriceEqualDOPrice" />
    <asp:RadioButton ID="rdoDcmInOutY" runat="server" GroupName="rdoDcmInOut" />
    <asp:RadioButton ID="rdoDcmInOutN" runat="server" GroupName="rdoDcmInOut" />
    <asp:RadioButton ID="rdoAllowEditIMY" runat="server" GroupName="rdoAllowEditIM" />
    <asp:RadioButton ID="rdoAllowEditIMN" runat="server" GroupName="rdoAllowEditIM" />
    <table><tr id="tr_DcmFastInY" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoDcmFastInY" runat="server" GroupName="rdoDcmFastIn" />
    <asp:RadioButton ID="rdoDcmFastInN" runat="server" GroupName="rdoDcmFastIn" />
    <asp:CheckBox ID="chkFastInZB" runat="server" />
    <asp:CheckBox ID="chkFastInMD" runat="server" />
    <asp:RadioButton ID="rdoStockageBoundIN_Y" runat="server" GroupName="rdoStockageBoundIN_" />
    <asp:RadioButton ID="rdoStockageBoundIN_N" runat="server" GroupName="rdoStockageBoundIN_" />
    <asp:RadioButton ID="rdoStockageBoundIN_Y1" runat="server" GroupName="rdoStockageBoundIN_Y" />
    <asp:RadioButton ID="rdoStockageBoundIN_Y2" runat="server" GroupName="rdoStockageBoundIN_Y" />
    <asp:RadioButton ID="rdoStockageBoundOut_Y" runat="server" GroupName="rdoStockageBoundOut_" />
    <asp:RadioButton ID="rdoStockageBoundOut_N" runat="server" GroupName="rdoStockageBoundOut_" />
    <asp:RadioButton ID="rdoStockageBoundOut_Y1" runat="server" GroupName="rdoStockageBoundOut_Y" />
    <asp:RadioButton ID="rdoStockageBoundOut_Y2" runat="server" GroupName="rdoStockageBoundOut_Y" />
    <asp:RadioButton ID="rdoDySheetOneY" runat="server" GroupName="rdoDySheetOne" />
    <asp:RadioButton ID="rdoDySheetOneN" runat="server" GroupName="rdoDySheetOne" />
    <asp:RadioButton ID="rdoChangeDySheetPriceY" runat="server" GroupName="rdoChangeDySheetPrice" />
    <asp:RadioButton ID="rdoChangeDySheetPriceN" runat="server" GroupName="rdoChangeDySheetPrice" />
    <asp:TextBox ID="txtDYSheetDate" runat="server" />
    <asp:RadioButton ID="rdoNoPriceWarmingY" runat="server" GroupName="rdoNoPriceWarming" />
    <asp:RadioButton ID="rdoNoPriceWarmingN" runat="server" GroupName="rdoNoPriceWarming" />
    <asp:RadioButton ID="rdoMyStockDisplayY" runat="server" GroupName="rdoMyStockDisplay" />
    <asp:RadioButton ID="rdoMyStockDisplayN" runat="server" GroupName="rdoMyStockDisplay" />
    <asp:RadioButton ID="rdoOtherStockDisplayY" runat="server" GroupName="rdoOtherStockDisplay" />
    <asp:RadioButton ID="rdoOtherStockDisplayN" runat="server" GroupName="rdoOtherStockDisplay" />
    <asp:RadioButton ID="rdoSaleToTryByHQY" runat="server" GroupName="rdoSaleToTryByHQ" />
    <asp:RadioButton ID="rdoSaleToTryByHQN" runat="server" GroupName="rdoSaleToTryByHQ" />
    <asp:RadioButton ID="rdoDIDifferenceY" runat="server" GroupName="rdoDIDifference" />
    <asp:RadioButton ID="rdoDIDifferenceN" runat="server" GroupName="rdoDIDifference" />
    <asp:RadioButton ID="rdoDoCheckY" runat="server" GroupName="rdoDoCheck" OnCheckedChanged="rdoDoCheckY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoDoCheckN" runat="server" GroupName="rdoDoCheck" />
    <asp:CheckBox ID="cbxDOOnly" runat="server" />
    <asp:RadioButton ID="rdoDeliveryOnlyAreaBranchY" runat="server" GroupName="rdoDeliveryOnlyAreaBranch" />
    <asp:RadioButton ID="rdoDeliveryOnlyAreaBranchN" runat="server" GroupName="rdoDeliveryOnlyAreaBranch" />
    <table><tr id="trDeliveryOnlyAreaBranchMore" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxDY" runat="server" />
    <asp:CheckBox ID="cbxDO" runat="server" />
    <asp:CheckBox ID="cbxAP" runat="server" />
    <table><tr id="trDeliveryOnlyAreaBranchExcept" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxExcept" runat="server" />
    <table><tr id="tr1" runat="server"><td></td></tr></table>
    <asp:CheckBox ID="cbxZBExcept" runat="server" />
    <asp:RadioButton ID="rdoDYqtyY" runat="server" GroupName="rdoDYqty" />
    <asp:RadioButton ID="rdoDYqtyN" runat="server" GroupName="rdoDYqty" />
    <table><tr id="trNAllowStopBuyingItem" runat="server"><td></td></tr></table>
    <asp:RadioButton ID="rdoNotAllowStopBuyingItemY" runat="server" GroupName="rdoNotAllowStopBuyingItem" />
    <asp:RadioButton ID="rdoNotAllowStopBuyingItemN" runat="server" GroupName="rdoNotAllowStopBuyingItem" />
    <asp:RadioButton ID="rdoApplyByHeadY" runat="server" GroupName="rdoApplyByHead" />
    <asp:RadioButton ID="rdoApplyByHeadN" runat="server" GroupName="rdoApplyByHead" />
    <table><tr id="trExchangeBranchOnce" runat="server"><td></td></tr></table>
    <table><tr><td id="tdExchangeBranchOnce" runat="server"></td></tr></table>
    <asp:RadioButton ID="rdoExchangeBranchOnceY" runat="server" GroupName="rdoExchangeBranchOnce" />
    <asp:RadioButton ID="rdoExchangeBranchOnceN" runat="server" GroupName="rdoExchangeBranchOnce" />
    <asp:RadioButton ID="rdoDYOnlyHeadY" runat="server" GroupName="rdoDYOnlyHead" />
    <asp:RadioButton ID="rdoDYOnlyHeadN" runat="server" GroupName="rdoDYOnlyHead" />
    <asp:RadioButton ID="rdoDOOnlyHeadY" runat="server" GroupName="rdoDOOnlyHead" />
    <asp:RadioButton ID="rdoDOOnlyHeadN" runat="server" GroupName="rdoDOOnlyHead" />
    <asp:RadioButton ID="rddySheetBoundIn_Y" runat="server" GroupName="rddySheetBoundIn_" />
    <asp:RadioButton ID="rddySheetBoundIn_N" runat="server" GroupName="rddySheetBoundIn_" />
    <asp:RadioButton ID="rddySheetBoundIn_Y1" runat="server" GroupName="rddySheetBoundIn_Y" />
    <asp:RadioButton ID="rddySheetBoundIn_Y2" runat="server" GroupName="rddySheetBoundIn_Y" />
    <asp:RadioButton ID="rdoDcmBranchModeY" runat="server" GroupName="rdoDcmBranchMode" />
    <asp:RadioButton ID="rdoDcmBranchModeN" runat="server" GroupName="rdoDcmBranchMode" />
    <asp:RadioButton ID="rdoDcmBranchModeWareHouse" runat="server" GroupName="rdoDcmBranchMode" />
    <asp:RadioButton ID="rdoPriceOutCostPirceY" runat="server" GroupName="rdoPriceOutCostPirce" />
    <asp:RadioButton ID="rdoPriceOutCostPirceN" runat="server" GroupName="rdoPriceOutCostPirce" />
    <asp:TextBox ID="txtPriceOutCount" runat="server" />
    <asp:RadioButton ID="rdoZeroCostPriceY" runat="server" GroupName="rdoZeroCostPrice" />
    <asp:RadioButton ID="rdoZeroCostPriceN" runat="server" GroupName="rdoZeroCostPrice" />
    <asp:RadioButton ID="rdoDOUsePIOnlyOne_Y" runat="server" GroupName="rdoDOUsePIOnlyOne_" />
    <asp:RadioButton ID="rdoDOUsePIOnlyOne_N" runat="server" GroupName="rdoDOUsePIOnlyOne_" />
    <asp:RadioButton ID="rdoDOUsePIUpdateStatus_Y" runat="server" GroupName="rdoDOUsePIUpdateStatus_" />
    <asp:RadioButton ID="rdoDOUsePIUpdateStatus_N" runat="server" GroupName="rdoDOUsePIUpdateStatus_" />
    <asp:RadioButton ID="rdoDOUseStockQty_Y" runat="server" GroupName="rdoDOUseStockQty_" />
    <asp:RadioButton ID="rdoDOUseStockQty_N" runat="server" GroupName="rdoDOUseStockQty_" />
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
