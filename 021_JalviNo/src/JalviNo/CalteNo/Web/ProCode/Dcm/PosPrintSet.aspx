<%@ Page Language="C#" AutoEventWireup="true" Title="小票打印设置" Inherits="ProCode_DCM_PosPrintSet" MasterPageFile="~/ProCode/SettingPage.master" %>
<asp:Content ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>小票打印设置</h3>
    <div>打印方式：<asp:RadioButton ID="radWindowsPrinter" runat="server" GroupName="radPrinter"  Text="Windows打印机" />
    <asp:RadioButton ID="radComPrinter" runat="server" GroupName="radPrinter"  Text="串口打印机" /></div>
    <div>串口：<asp:DropDownList ID="ddlCom" runat="server"><asp:ListItem Value="NONE">NONE</asp:ListItem><asp:ListItem Value="COM1">COM1</asp:ListItem><asp:ListItem Value="COM2">COM2</asp:ListItem><asp:ListItem Value="COM3">COM3</asp:ListItem><asp:ListItem Value="COM4">COM4</asp:ListItem></asp:DropDownList></div>
    <div>切纸指令：<asp:TextBox ID="txtCutOrder" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
