<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Fim_FLSheetQuery" MasterPageFile="~/ProCode/SheetQueryPage.master" %>
<%@ Register Src="~/Controls/UCBranchNo.ascx" TagName="UCBranchNo" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="CPHWhere" runat="server">
    <uc:UCBranchNo ID="txtBranchNo" runat="server" />
    <asp:RadioButtonList ID="rblStatus_flag" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="CPHMessage" runat="server">
</asp:Content>
