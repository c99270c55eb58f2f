<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="财务设置" Inherits="ProCode_Fim_FimSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>财务设置</h3>
    <div>允许自动结算：<asp:RadioButton ID="rdoAutoBalacneY" runat="server" GroupName="rdoAutoBalacne" Text="是" />
    <asp:RadioButton ID="rdoAutoBalacneN" runat="server" GroupName="rdoAutoBalacne" Text="否" /></div>
    <div>付款单立即生效：<asp:RadioButton ID="rdoPayAtonceY" runat="server" GroupName="rdoPayAtonce" Text="是" />
    <asp:RadioButton ID="rdoPayAtonceN" runat="server" GroupName="rdoPayAtonce" Text="否" /></div>
    <div id="divSub1" runat="server"></div>
    <div>结算天数：<asp:TextBox ID="txtBalDayNum" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" OnClientClick="CloseTabPage(); return false;" />
</asp:Content>
