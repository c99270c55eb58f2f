<%@ Page Language="C#" AutoEventWireup="true" Title="返利单" Inherits="ProCode_Fim_FLSheetQuery" MasterPageFile="~/ProCode/SheetQueryPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="CPHWhere" runat="server">
    <h3>返利单</h3>
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:RadioButtonList ID="rblStatus_flag" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="CPHMessage" runat="server">
    <tc3:GridViewEx ID="gvSheetQuery" runat="server"></tc3:GridViewEx>
</asp:Content>
