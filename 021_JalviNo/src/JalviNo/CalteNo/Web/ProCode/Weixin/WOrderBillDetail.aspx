<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WOrderBillDetail" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <asp:TextBox ID="txtDate" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:TextBox ID="txtBranch" runat="server" />
    <asp:TextBox ID="txtStatus" runat="server" />
    <asp:TextBox ID="txtOrderMan" runat="server" />
    <asp:TextBox ID="txtOrderTel" runat="server" />
    <asp:TextBox ID="txtPayState" runat="server" />
    <asp:TextBox ID="txtAddress" runat="server" />
    <asp:Button ID="btnPosTypePrint" runat="server" OnClick="btnPosTypePrint_Click" Text="btnPosTypePrint" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
