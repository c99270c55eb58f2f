<%@ Page MasterPageFile="~/MasterPage.master" Title="会员礼品设置" Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_VipGiftGoodsSelect" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>会员礼品设置</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <div>商品编码：<asp:TextBox ID="txtPItemNo" runat="server" /></div>
    <div>自编码：<asp:TextBox ID="txtPSubno" runat="server" /></div>
    <asp:Button ID="btnPQuery" runat="server" OnClick="btnPQuery_Click" Text="查询" />
    <div>类别：<uc:UCBaseCode ID="ucPCls" runat="server" UCBaseType="ItemCls" /></div>
    <div>品牌：<uc:UCBaseCode ID="ucPBrand" runat="server" UCBaseType="TrandMark" /></div>
    <div id="SheetDetailDiv"><tc3:GridViewEx ID="gvItemCls" runat="server" OnBind="gvItemCls_Bind"></tc3:GridViewEx></div>
    <div>赠送有效开始日期：<asp:TextBox ID="txtPStartDate" runat="server" /></div>
    <div>赠送有效结束日期：<asp:TextBox ID="txtPEndDate" runat="server" /></div>
    <div>赠送数量：<asp:TextBox ID="txtPNum" runat="server" /></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="保存" />
    <asp:TextBox ID="hidSheet_No" runat="server" Style="display: none" />
    <asp:TextBox ID="hidItemNO" runat="server" Style="display: none" />
</asp:Content>
