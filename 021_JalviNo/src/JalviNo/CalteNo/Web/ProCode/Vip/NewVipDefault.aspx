<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="新会员默认值" Inherits="ProCode_Vip_NewVipDefault" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>新会员默认值</h3>
    <asp:Button ID="btnSave" runat="server" Text="保存" />
    <uc:UCBaseCode ID="card_type" runat="server" />
    <asp:TextBox ID="pass" runat="server" />
    <uc:UCBaseCode ID="sale_id" runat="server" />
    <asp:TextBox ID="sav_end_date" runat="server" />
    <asp:TextBox ID="sav_start_date" runat="server" />
    <asp:TextBox ID="vip_creditamt" runat="server" />
    <asp:TextBox ID="vip_end_date" runat="server" />
    <asp:DropDownList ID="vip_sex" runat="server"><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList>
    <asp:TextBox ID="vip_start_date" runat="server" />
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="新增" />
</asp:Content>
