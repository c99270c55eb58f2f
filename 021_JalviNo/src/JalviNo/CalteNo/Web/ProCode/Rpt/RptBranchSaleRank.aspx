<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Rpt_RptBranchSaleRank" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <asp:TextBox ID="txtDate" runat="server" />
    <uc:UCBranchNo ID="ucbranchNo" runat="server" />
    <uc:UCBaseCode ID="ucBrachArea" runat="server" />
    <asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" Text="btnCreate" />
    <asp:Label ID="lblnewdate" runat="server"></asp:Label>
    <asp:HiddenField ID="hidRowClickFlag" runat="server" />
    <asp:HiddenField ID="hidNo" runat="server" />
    <asp:HiddenField ID="hidSelectRowNum" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" OnRowDataBound="gvRpt_RowDataBound"></tc3:GridViewEx>
</asp:Content>
