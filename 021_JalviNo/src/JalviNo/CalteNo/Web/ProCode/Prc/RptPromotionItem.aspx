<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptPromotionItem" MasterPageFile="~/ProCode/RptPage.master" Title="促销商品查询" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    查询方式：<asp:RadioButtonList ID="rdbType" runat="server" OnSelectedIndexChanged="rdbType_SelectedIndexChanged" AutoPostBack="True">
        <asp:ListItem Value="1" Selected="True">方案按商品</asp:ListItem>
        <asp:ListItem Value="2">方案按类别</asp:ListItem>
        <asp:ListItem Value="3">方案按品牌</asp:ListItem>
        <asp:ListItem Value="4">方案全部</asp:ListItem>
        <asp:ListItem Value="5">方案按商品类别/品牌</asp:ListItem>
    </asp:RadioButtonList>
    促销单号：<asp:TextBox ID="txtSheetNo" runat="server" />
    门店：<uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    货号：<asp:TextBox ID="txtItemNo" runat="server" />
    类别：<uc:UCBaseCode ID="ucClsNo" runat="server" UCBaseType="ItemCls" />
    品牌：<uc:UCBaseCode ID="ucBrand" runat="server" UCBaseType="TrandMark" />
    <asp:ImageButton ID="imgBtnItem" runat="server" AlternateText="商品选择" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt1" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt2" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt3" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt4" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt5" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
