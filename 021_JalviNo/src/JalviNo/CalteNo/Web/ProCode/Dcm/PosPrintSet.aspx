<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_DCM_PosPrintSet" MasterPageFile="~/ProCode/SettingPage.master" %>
<asp:Content ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <asp:RadioButton ID="radWindowsPrinter" runat="server" GroupName="radPrinter" />
    <asp:RadioButton ID="radComPrinter" runat="server" GroupName="radPrinter" />
    <asp:DropDownList ID="ddlCom" runat="server" />
    <asp:TextBox ID="txtCutOrder" runat="server" />
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="btnSave" />
    <asp:Button ID="Button2" runat="server" Text="Button2" />
</asp:Content>
