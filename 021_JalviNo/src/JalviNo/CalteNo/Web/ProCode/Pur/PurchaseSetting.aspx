<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Pur_PurchaseSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:RadioButton ID="rdoSupNoY" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoY_CheckedChanged" AutoPostBack="True" />
    <asp:RadioButton ID="rdoSupNoN" runat="server" GroupName="rdoSupNo" OnCheckedChanged="rdoSupNoN_CheckedChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtSubNo" runat="server" />
    <asp:TextBox ID="txtSubNum" runat="server" />
    <asp:DropDownList ID="ddlPris" runat="server" OnSelectedIndexChanged="ddlPris_SelectedIndexChanged" AutoPostBack="True" />
    <div id="divSub1" runat="server"></div>
    <asp:TextBox ID="txtPreNum1" runat="server" />
    <div id="divSub2" runat="server"></div>
    <asp:TextBox ID="txtPreNum2" runat="server" />
    <asp:TextBox ID="txtSheetDate" runat="server" />
    <asp:TextBox ID="txtPayDate" runat="server" />
    <asp:RadioButton ID="rdoMainSupperY" runat="server" GroupName="rdoMainSupper" />
    <asp:RadioButton ID="rdoMainSupperN" runat="server" GroupName="rdoMainSupper" />
    <asp:RadioButton ID="rdoSheetPurY" runat="server" GroupName="rdoSheetPur" />
    <asp:RadioButton ID="rdoSheetPurN" runat="server" GroupName="rdoSheetPur" />
    <asp:RadioButton ID="rdoPIByPOQtyY" runat="server" GroupName="rdoPIByPOQty" />
    <asp:RadioButton ID="rdoPIByPOQtyN" runat="server" GroupName="rdoPIByPOQty" />
    <asp:RadioButton ID="rdoSheetExitY" runat="server" GroupName="rdoSheetExit" />
    <asp:RadioButton ID="rdoSheetExitN" runat="server" GroupName="rdoSheetExit" />
    <asp:RadioButton ID="rdoPrice1Y" runat="server" GroupName="rdoPrice1" />
    <asp:RadioButton ID="rdoPrice1N" runat="server" GroupName="rdoPrice1" />
    <asp:RadioButton ID="rdoPrice2Y" runat="server" GroupName="rdoPrice2" />
    <asp:RadioButton ID="rdoPrice2N" runat="server" GroupName="rdoPrice2" />
    <asp:RadioButton ID="rdoPODuplicateY" runat="server" GroupName="rdoPODuplicate" />
    <asp:RadioButton ID="rdoPODuplicateN" runat="server" GroupName="rdoPODuplicate" />
    <asp:RadioButton ID="rdoPurCostSaveY" runat="server" GroupName="rdoPurCostSave" />
    <asp:RadioButton ID="rdoPurCostSaveN" runat="server" GroupName="rdoPurCostSave" />
    <asp:RadioButton ID="rdoAtuoPayY" runat="server" GroupName="rdoAtuoPay" />
    <asp:RadioButton ID="rdoAtuoPayN" runat="server" GroupName="rdoAtuoPay" />
    <asp:RadioButton ID="rdoItemPriceY" runat="server" GroupName="rdoItemPrice" />
    <asp:RadioButton ID="rdoItemPriceN" runat="server" GroupName="rdoItemPrice" />
    <asp:RadioButton ID="rdoPurInpSaveY" runat="server" GroupName="rdoPurInpSave" />
    <asp:RadioButton ID="rdoPurInpSaveN" runat="server" GroupName="rdoPurInpSave" />
    <asp:RadioButton ID="rdoNum1Y" runat="server" GroupName="rdoNum1" />
    <asp:RadioButton ID="rdoNum1N" runat="server" GroupName="rdoNum1" />
    <asp:RadioButton ID="rdoInPrice0Y" runat="server" GroupName="rdoInPrice0" />
    <asp:RadioButton ID="rdoInPrice0N" runat="server" GroupName="rdoInPrice0" />
    <asp:RadioButton ID="rdoPrice0Y" runat="server" GroupName="rdoPrice0" />
    <asp:RadioButton ID="rdoPrice0N" runat="server" GroupName="rdoPrice0" />
    <asp:RadioButton ID="rdoPrice0BY" runat="server" GroupName="rdoPrice0B" />
    <asp:RadioButton ID="rdoPrice0BN" runat="server" GroupName="rdoPrice0B" />
    <asp:RadioButton ID="rdozidongSupY" runat="server" GroupName="rdozidongSup" />
    <asp:RadioButton ID="rdozidongSupN" runat="server" GroupName="rdozidongSup" />
    <asp:RadioButton ID="rdoInOnlyOneY" runat="server" GroupName="rdoInOnlyOne" />
    <asp:RadioButton ID="rdoInOnlyOneN" runat="server" GroupName="rdoInOnlyOne" />
    <asp:RadioButton ID="rdoInSheetY" runat="server" GroupName="rdoInSheet" />
    <asp:RadioButton ID="rdoInSheetN" runat="server" GroupName="rdoInSheet" />
    <asp:RadioButton ID="rdoSheetReturnY" runat="server" GroupName="rdoSheetReturn" />
    <asp:RadioButton ID="rdoSheetReturnN" runat="server" GroupName="rdoSheetReturn" />
    <asp:RadioButton ID="rdoPurInOutY" runat="server" GroupName="rdoPurInOut" />
    <asp:RadioButton ID="rdoPurInOutN" runat="server" GroupName="rdoPurInOut" />
    <asp:RadioButton ID="rdoAllowEditPMY" runat="server" GroupName="rdoAllowEditPM" />
    <asp:RadioButton ID="rdoAllowEditPMN" runat="server" GroupName="rdoAllowEditPM" />
    <asp:RadioButton ID="rdoGenSheetY" runat="server" GroupName="rdoGenSheet" />
    <asp:RadioButton ID="rdoGenSheetN" runat="server" GroupName="rdoGenSheet" />
    <asp:RadioButton ID="rdoOverNotInY" runat="server" GroupName="rdoOverNotIn" />
    <asp:RadioButton ID="rdoOverNotInN" runat="server" GroupName="rdoOverNotIn" />
    <asp:RadioButton ID="rdoPurTaxInputY" runat="server" GroupName="rdoPurTaxInput" />
    <asp:RadioButton ID="rdoPurTaxInputN" runat="server" GroupName="rdoPurTaxInput" />
    <asp:RadioButton ID="rdoPurGuideChangeStockY" runat="server" GroupName="rdoPurGuideChangeStock" />
    <asp:RadioButton ID="rdoPurGuideChangeStockN" runat="server" GroupName="rdoPurGuideChangeStock" />
    <asp:RadioButton ID="rdoCombineSplitUsePromotionY" runat="server" GroupName="rdoCombineSplitUsePromotion" />
    <asp:RadioButton ID="rdoCombineSplitUsePromotionN" runat="server" GroupName="rdoCombineSplitUsePromotion" />
    <asp:RadioButton ID="rdoSalesQtyByBranchY" runat="server" GroupName="rdoSalesQtyByBranch" />
    <asp:RadioButton ID="rdoSalesQtyByBranchN" runat="server" GroupName="rdoSalesQtyByBranch" />
    <asp:RadioButton ID="rdoCreateFundsWithPurZeroY" runat="server" GroupName="rdoCreateFundsWithPurZero" />
    <asp:RadioButton ID="rdoCreateFundsWithPurZeroN" runat="server" GroupName="rdoCreateFundsWithPurZero" />
    <asp:RadioButton ID="rdoImportInPriceY" runat="server" GroupName="rdoImportInPrice" />
    <asp:RadioButton ID="rdoImportInPriceN" runat="server" GroupName="rdoImportInPrice" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
