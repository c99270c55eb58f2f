<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptPromotionPlanQuery" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:TextBox ID="txtItemNo" runat="server" />
    <uc:UCBaseCode ID="ucClsNo" runat="server" />
    <uc:UCBaseCode ID="ucBrand" runat="server" />
    <uc:UCBaseCode ID="ucPlanRule" runat="server" />
    <uc:UCBaseCode ID="ucPlanRange" runat="server" />
    <asp:CheckBox ID="chkStop" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" OnRowDataBound="gvRpt_RowDataBound"></tc3:GridViewEx>
</asp:Content>
