<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Pur_PurchaseSetting" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:RadioButton ID="rdoSupNoY" runat="server" OnCheckedChanged="rdoSupNoY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSupNoN" runat="server" OnCheckedChanged="rdoSupNoN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtSubNo" runat="server" />
    <asp:TextBox ID="txtSubNum" runat="server" />
    <asp:DropDownList ID="ddlPris" runat="server" OnSelectedIndexChanged="ddlPris_SelectedIndexChanged" AutoPostBack="True" />
    <div id="divSub1" runat="server"></div>
    <asp:TextBox ID="txtPreNum1" runat="server" />
    <div id="divSub2" runat="server"></div>
    <asp:TextBox ID="txtPreNum2" runat="server" />
    <asp:TextBox ID="txtSheetDate" runat="server" />
    <asp:TextBox ID="txtPayDate" runat="server" />
    <asp:RadioButton ID="rdoMainSupperY" runat="server" />
    <asp:RadioButton ID="rdoMainSupperN" runat="server" />
    <asp:RadioButton ID="rdoSheetPurY" runat="server" />
    <asp:RadioButton ID="rdoSheetPurN" runat="server" />
    <asp:RadioButton ID="rdoPIByPOQtyY" runat="server" />
    <asp:RadioButton ID="rdoPIByPOQtyN" runat="server" />
    <asp:RadioButton ID="rdoSheetExitY" runat="server" />
    <asp:RadioButton ID="rdoSheetExitN" runat="server" />
    <asp:RadioButton ID="rdoPrice1Y" runat="server" />
    <asp:RadioButton ID="rdoPrice1N" runat="server" />
    <asp:RadioButton ID="rdoPrice2Y" runat="server" />
    <asp:RadioButton ID="rdoPrice2N" runat="server" />
    <asp:RadioButton ID="rdoPODuplicateY" runat="server" />
    <asp:RadioButton ID="rdoPODuplicateN" runat="server" />
    <asp:RadioButton ID="rdoPurCostSaveY" runat="server" />
    <asp:RadioButton ID="rdoPurCostSaveN" runat="server" />
    <asp:RadioButton ID="rdoAtuoPayY" runat="server" />
    <asp:RadioButton ID="rdoAtuoPayN" runat="server" />
    <asp:RadioButton ID="rdoItemPriceY" runat="server" />
    <asp:RadioButton ID="rdoItemPriceN" runat="server" />
    <asp:RadioButton ID="rdoPurInpSaveY" runat="server" />
    <asp:RadioButton ID="rdoPurInpSaveN" runat="server" />
    <asp:RadioButton ID="rdoNum1Y" runat="server" />
    <asp:RadioButton ID="rdoNum1N" runat="server" />
    <asp:RadioButton ID="rdoInPrice0Y" runat="server" />
    <asp:RadioButton ID="rdoInPrice0N" runat="server" />
    <asp:RadioButton ID="rdoPrice0Y" runat="server" />
    <asp:RadioButton ID="rdoPrice0N" runat="server" />
    <asp:RadioButton ID="rdoPrice0BY" runat="server" />
    <asp:RadioButton ID="rdoPrice0BN" runat="server" />
    <asp:RadioButton ID="rdozidongSupY" runat="server" />
    <asp:RadioButton ID="rdozidongSupN" runat="server" />
    <asp:RadioButton ID="rdoInOnlyOneY" runat="server" />
    <asp:RadioButton ID="rdoInOnlyOneN" runat="server" />
    <asp:RadioButton ID="rdoInSheetY" runat="server" />
    <asp:RadioButton ID="rdoInSheetN" runat="server" />
    <asp:RadioButton ID="rdoSheetReturnY" runat="server" />
    <asp:RadioButton ID="rdoSheetReturnN" runat="server" />
    <asp:RadioButton ID="rdoPurInOutY" runat="server" />
    <asp:RadioButton ID="rdoPurInOutN" runat="server" />
    <asp:RadioButton ID="rdoAllowEditPMY" runat="server" />
    <asp:RadioButton ID="rdoAllowEditPMN" runat="server" />
    <asp:RadioButton ID="rdoGenSheetY" runat="server" />
    <asp:RadioButton ID="rdoGenSheetN" runat="server" />
    <asp:RadioButton ID="rdoOverNotInY" runat="server" />
    <asp:RadioButton ID="rdoOverNotInN" runat="server" />
    <asp:RadioButton ID="rdoPurTaxInputY" runat="server" />
    <asp:RadioButton ID="rdoPurTaxInputN" runat="server" />
    <asp:RadioButton ID="rdoPurGuideChangeStockY" runat="server" />
    <asp:RadioButton ID="rdoPurGuideChangeStockN" runat="server" />
    <asp:RadioButton ID="rdoCombineSplitUsePromotionY" runat="server" />
    <asp:RadioButton ID="rdoCombineSplitUsePromotionN" runat="server" />
    <asp:RadioButton ID="rdoSalesQtyByBranchY" runat="server" />
    <asp:RadioButton ID="rdoSalesQtyByBranchN" runat="server" />
    <asp:RadioButton ID="rdoCreateFundsWithPurZeroY" runat="server" />
    <asp:RadioButton ID="rdoCreateFundsWithPurZeroN" runat="server" />
    <asp:RadioButton ID="rdoImportInPriceY" runat="server" />
    <asp:RadioButton ID="rdoImportInPriceN" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</form>
</body>
</html>
