<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptPromotionItem" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <asp:RadioButtonList ID="rdbType" runat="server" OnSelectedIndexChanged="rdbType_SelectedIndexChanged" AutoPostBack="True" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <uc:UCBaseCode ID="txtBranch" runat="server" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <uc:UCBaseCode ID="ucClsNo" runat="server" />
    <uc:UCBaseCode ID="ucBrand" runat="server" />
    <asp:ImageButton ID="imgBtnItem" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt1" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt2" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt3" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt4" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt5" runat="server"></tc3:GridViewEx>
</asp:Content>
