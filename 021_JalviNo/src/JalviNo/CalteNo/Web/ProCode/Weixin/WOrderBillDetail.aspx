<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_WOrderBillDetail" MasterPageFile="~/ProCode/RptPage.master" Title="微信订单" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    日期：<asp:TextBox ID="txtDate" runat="server" />
    单号：<asp:TextBox ID="txtSheetNo" runat="server" />
    门店：<asp:TextBox ID="txtBranch" runat="server" />
    状态：<asp:TextBox ID="txtStatus" runat="server" />
    订货人：<asp:TextBox ID="txtOrderMan" runat="server" />
    联系电话：<asp:TextBox ID="txtOrderTel" runat="server" />
    支付方式：<asp:TextBox ID="txtPayState" runat="server" />
    送货地址：<asp:TextBox ID="txtAddress" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="货号" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="品名" />
        <tc3:BoundFieldEx ColName="real_qty" DataField="real_qty" HeaderText="数量" />
    </Columns>
    </tc3:GridViewEx>
    <asp:Button ID="btnPosTypePrint" runat="server" OnClick="btnPosTypePrint_Click" Text="btnPosTypePrint" Style="display: none" />
</asp:Content>
