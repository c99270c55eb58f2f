<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="一卡通设置" Inherits="ProCode_Adm_OneCardSetting" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>一卡通设置</h3>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>一卡通编号：<asp:TextBox ID="txtICId" runat="server" /></div>
    <div>一卡通用户：<asp:TextBox ID="txtICUser" runat="server" /></div>
    <asp:TextBox ID="txtICPwd" runat="server" />
    <div>一卡通状态：<asp:DropDownList ID="txtICStatus" runat="server"><asp:ListItem Value="1">启用</asp:ListItem><asp:ListItem Value="0">停用</asp:ListItem></asp:DropDownList></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:Button ID="btnDefault" runat="server" OnClick="btnDefault_Click" Text="还原默认" />
    <asp:Button ID="Button2" runat="server" Text="返回" />
    <asp:TextBox ID="hidDescription" runat="server" Style="display: none" />
    <asp:TextBox ID="hidModifyValue" runat="server" Style="display: none" />
</asp:Content>
