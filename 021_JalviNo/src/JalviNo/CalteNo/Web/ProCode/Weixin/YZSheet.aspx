<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZSheet" MasterPageFile="~/ProCode/RptPage.master" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <asp:CheckBox ID="chkis_no_express" runat="server" />
    <asp:DropDownList ID="ddlout_stype" runat="server" />
    <div id="trout" runat="server"></div>
    <asp:TextBox ID="txtBranch" runat="server" />
    <asp:TextBox ID="txtDate" runat="server" />
    <asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:TextBox ID="txtStatus" runat="server" />
    <asp:TextBox ID="txtout_sid" runat="server" />
    <asp:TextBox ID="txtpay_type" runat="server" />
    <asp:TextBox ID="txtpayment" runat="server" />
    <asp:TextBox ID="txtreceiver_address" runat="server" />
    <asp:TextBox ID="txtreceiver_mobile" runat="server" />
    <asp:TextBox ID="txtreceiver_name" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind"></tc3:GridViewEx>
</asp:Content>
