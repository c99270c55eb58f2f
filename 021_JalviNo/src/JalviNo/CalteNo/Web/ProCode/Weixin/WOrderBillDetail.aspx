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
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="real_qty" DataField="real_qty" HeaderText="数量" />
    </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnPosTypePrint" runat="server" OnClick="btnPosTypePrint_Click" Text="btnPosTypePrint" />
</asp:Content>
