<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Inherits="ProCode_Adm_AppearanceSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:RadioButton ID="rdoSysColorY" runat="server" GroupName="rdoSysColor" />
    <asp:RadioButton ID="rdoSysColorN" runat="server" GroupName="rdoSysColor" />
    <div id="sysCol" runat="server"></div>
    <input type="hidden" id="colorHide" runat="server" />
    <asp:RadioButton ID="rdoSheetNotPrintColorY" runat="server" GroupName="rdoSheetNotPrintColor" />
    <asp:RadioButton ID="rdoSheetNotPrintColorN" runat="server" GroupName="rdoSheetNotPrintColor" />
    <input type="text" id="txtSheetNotPrintColor" runat="server" />
    <asp:RadioButton ID="rdoSheetRowSelectedStyleY" runat="server" GroupName="rdoSheetRowSelectedStyle" />
    <asp:RadioButton ID="rdoSheetRowSelectedStyleN" runat="server" GroupName="rdoSheetRowSelectedStyle" />
    <input type="text" id="txtSheetRowSelectedStyle" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
