<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="短信设置" Inherits="ProCode_Sms_MessageSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>短信设置</h3>
    <div>短信供应商：<asp:DropDownList ID="DpSupcustName" runat="server" OnSelectedIndexChanged="DpSupcustName_SelectedIndexChanged" AutoPostBack="True"><asp:ListItem>吉信通</asp:ListItem><asp:ListItem>久宁短信</asp:ListItem><asp:ListItem>三三得玖</asp:ListItem><asp:ListItem>快易通</asp:ListItem><asp:ListItem>NONE</asp:ListItem></asp:DropDownList></div>
    <div>接口地址：<asp:TextBox ID="txtUrl" runat="server" /></div>
    <div>用户名：<asp:TextBox ID="txtLonger" runat="server" /></div>
    <div>密码：<asp:TextBox ID="txtPwd" runat="server" /></div>
    <div>短信签名：<asp:TextBox ID="txtEnd" runat="server" /></div>
    <table><tr id="trID" runat="server"><td></td></tr></table>
    <div>ID：<asp:TextBox ID="txtID" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
