<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_RptVipInfoQuery" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <uc:UCBaseCode ID="txtBranch" runat="server" UCBaseType="Branch" />
    <asp:TextBox ID="txtCardId" runat="server" />
    <asp:TextBox ID="txtCardNo" runat="server" />
    <uc:UCBaseCode ID="txtCardType" runat="server" />
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <asp:TextBox ID="txtTel" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
