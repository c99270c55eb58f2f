<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="外观设置" Inherits="ProCode_Adm_AppearanceSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>外观设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>保存日志：<asp:RadioButton ID="rdoSysColorY" runat="server" GroupName="rdoSysColor" Text="是" />
    <asp:RadioButton ID="rdoSysColorN" runat="server" GroupName="rdoSysColor" Text="否" /></div>
    <div id="sysCol" runat="server"></div>
    <input type="hidden" id="colorHide" runat="server" />
    <div>保存日志：<asp:RadioButton ID="rdoSheetNotPrintColorY" runat="server" GroupName="rdoSheetNotPrintColor" Text="是" />
    <asp:RadioButton ID="rdoSheetNotPrintColorN" runat="server" GroupName="rdoSheetNotPrintColor" Text="否" /></div>
    <input type="text" id="txtSheetNotPrintColor" runat="server" />
    <div>保存日志：<asp:RadioButton ID="rdoSheetRowSelectedStyleY" runat="server" GroupName="rdoSheetRowSelectedStyle" Text="是" />
    <asp:RadioButton ID="rdoSheetRowSelectedStyleN" runat="server" GroupName="rdoSheetRowSelectedStyle" Text="否" /></div>
    <input type="text" id="txtSheetRowSelectedStyle" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" />
</asp:Content>
