<%@ Page Language="C#" AutoEventWireup="true" Title="数据接口查询" Inherits="ProCode_Adm_DIInformationQuery" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <div>订单状态：<asp:DropDownList ID="ddlStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem></asp:DropDownList></div>
    <div>出货门店：<uc:UCBaseCode ID="txtBranchOut" runat="server" UCBaseType="Branch" /></div>
    <div>单号：<asp:TextBox ID="txtSheetNo" runat="server" /></div>
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
