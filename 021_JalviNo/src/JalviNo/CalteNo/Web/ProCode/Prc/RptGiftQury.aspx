<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Prc_RptGiftQury" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCBaseCode.ascx" TagName="UCBaseCode" TagPrefix="uc" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <uc:UCOperDate ID="txtOperDate" runat="server" />
    <asp:TextBox ID="txtGiftNo" runat="server" />
    <uc:UCBaseCode ID="txtOperMan" runat="server" />
    <asp:DropDownList ID="rblStatus" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
