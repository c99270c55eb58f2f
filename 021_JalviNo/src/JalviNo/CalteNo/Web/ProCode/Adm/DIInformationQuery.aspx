<%@ Page Language="C#" AutoEventWireup="true" Title="数据接口查询" Inherits="ProCode_Adm_DIInformationQuery" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <h3>数据接口查询</h3>
    <asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList>
    <uc:UCBaseCode ID="txtBranchOut" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
