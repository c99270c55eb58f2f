<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_SheetSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoSheetAutoSaveY" runat="server" GroupName="rdoSheetAutoSave" />
    <asp:RadioButton ID="rdoSheetAutoSaveN" runat="server" GroupName="rdoSheetAutoSave" />
    <asp:RadioButton ID="rdoSheetApproveY" runat="server" GroupName="rdoSheetApprove" />
    <asp:RadioButton ID="rdoSheetApproveN" runat="server" GroupName="rdoSheetApprove" />
    <asp:RadioButton ID="rdoShowNonInventoryY" runat="server" GroupName="rdoShowNonInventory" />
    <asp:RadioButton ID="rdoShowNonInventoryN" runat="server" GroupName="rdoShowNonInventory" />
    <asp:RadioButton ID="rdoSheetTitleY" runat="server" GroupName="rdoSheetTitle" />
    <asp:RadioButton ID="rdoSheetTitleN" runat="server" GroupName="rdoSheetTitle" />
    <asp:RadioButton ID="rodSheetViewControlY" runat="server" GroupName="rodSheetViewControl" />
    <asp:RadioButton ID="rodSheetViewControlN" runat="server" GroupName="rodSheetViewControl" />
    <asp:RadioButton ID="rdoQtyAmtY" runat="server" GroupName="rdoQtyAmt" />
    <asp:RadioButton ID="rdoQtyAmtN" runat="server" GroupName="rdoQtyAmt" />
    <asp:RadioButton ID="rdoSheetNoShowLargeY" runat="server" GroupName="rdoSheetNoShowLarge" />
    <asp:RadioButton ID="rdoSheetNoShowLargeN" runat="server" GroupName="rdoSheetNoShowLarge" />
    <asp:RadioButton ID="rdoEditLargeQtyY" runat="server" GroupName="rdoEditLargeQty" />
    <asp:RadioButton ID="rdoEditLargeQtyN" runat="server" GroupName="rdoEditLargeQty" />
    <asp:TextBox ID="txtSheetPosPrintFontSize" runat="server" />
    <asp:RadioButton ID="rdoPOSPrintShowSendY" runat="server" GroupName="rdoPOSPrintShowSend" />
    <asp:RadioButton ID="rdoPOSPrintShowSendN" runat="server" GroupName="rdoPOSPrintShowSend" />
    <asp:TextBox ID="txtFreshNo" runat="server" />
    <asp:TextBox ID="txtFreshAmt" runat="server" />
    <asp:TextBox ID="txtFreshWgt" runat="server" />
    <asp:TextBox ID="txtFreshQty" runat="server" />
    <asp:RadioButton ID="rdoCodeFmtY" runat="server" GroupName="rdoCodeFmt" />
    <asp:RadioButton ID="rdoCodeFmtN" runat="server" GroupName="rdoCodeFmt" />
    <asp:TextBox ID="txtWgtLen" runat="server" />
    <asp:TextBox ID="txtWgtxsw" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="btnDefault" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
    <asp:TextBox ID="hidDescription" runat="server" />
    <asp:TextBox ID="hidModifyValue" runat="server" />
</asp:Content>
