<%@ Page Language="C#" AutoEventWireup="true" Title="小票打印设置" Inherits="ProCode_DCM_PosPrintSet" MasterPageFile="~/ProCode/SettingPage.master" %>
<asp:Content ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>小票打印设置</h3>
    <asp:RadioButton ID="radWindowsPrinter" runat="server" GroupName="radPrinter" />
    <asp:RadioButton ID="radComPrinter" runat="server" GroupName="radPrinter" />
    <asp:DropDownList ID="ddlCom" runat="server" />
    <asp:TextBox ID="txtCutOrder" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" />
</asp:Content>
