<%@ Page Language="C#" MasterPageFile="~/ProCode/SettingPage.master" AutoEventWireup="true" Title="新会员默认值" Inherits="ProCode_Vip_NewVipDefault" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CPHSettingDetail" runat="server">
    <h3>新会员默认值</h3>
    <asp:Button ID="btnSave" runat="server" Text="保存" Style="display: none" />
    <div>会员等级：<uc:UCBaseCode ID="card_type" runat="server" UCBaseType="VipType" /></div>
    <div>密码：<asp:TextBox ID="pass" runat="server" /></div>
    <div>营业员：<uc:UCBaseCode ID="sale_id" runat="server" UCBaseType="Saleman" /></div>
    <div>储值结束日期：<asp:TextBox ID="sav_end_date" runat="server" /></div>
    <div>储值开始日期：<asp:TextBox ID="sav_start_date" runat="server" /></div>
    <div>保留金额：<asp:TextBox ID="vip_creditamt" runat="server" /></div>
    <div>会员结束日期：<asp:TextBox ID="vip_end_date" runat="server" /></div>
    <div>性别：<asp:DropDownList ID="vip_sex" runat="server"><asp:ListItem Value="男" Text="男" /><asp:ListItem Value="女" Text="女" /></asp:DropDownList></div>
    <div>会员开始日期：<asp:TextBox ID="vip_start_date" runat="server" /></div>
    <asp:Button ID="btnInsert" runat="server" OnClick="btnInsert_Click" Text="保存" />
</asp:Content>
