<%@ Page Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" Inherits="ProCode_Weixin_YZSheetQuery" Title="有赞订单" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<%@ Register Src="~/Controls/UCOperDate.ascx" TagName="UCOperDate" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MPContent" runat="server">
    <h3>有赞订单</h3>
    <asp:Button ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="查询" />
    <div id="SheetDetailDiv">
    <tc3:GridViewEx ID="gvOrder" runat="server" OnBind="gvOrder_Bind" OnRowDataBound="gvOrder_RowDataBound" AutoGenerateColumns="False">
    <Columns>
        <tc3:HyperLinkFieldEx ColName="sheet_no" DataTextField="sheet_no" HeaderText="单号" />
        <tc3:BoundFieldEx ColName="voucher_no" DataField="voucher_no" HeaderText="有赞订单号" />
        <tc3:BoundFieldEx ColName="branch_name" DataField="branch_name" HeaderText="门店" />
        <tc3:BoundFieldEx ColName="buyer_nick" DataField="buyer_nick" HeaderText="买家昵称" />
        <tc3:BoundFieldEx ColName="receiver_name" DataField="receiver_name" HeaderText="收货人" />
        <tc3:BoundFieldEx ColName="receiver_mobile" DataField="receiver_mobile" HeaderText="收货人手机" />
        <tc3:BoundFieldEx ColName="receiver_address" DataField="receiver_address" HeaderText="收货地址" />
        <tc3:BoundFieldEx ColName="status" DataField="status" HeaderText="状态" />
        <tc3:BoundFieldEx ColName="pay_type" DataField="pay_type" HeaderText="支付方式" />
        <tc3:BoundFieldEx ColName="total_fee" DataField="total_fee" HeaderText="订单金额" />
        <tc3:BoundFieldEx ColName="post_fee" DataField="post_fee" HeaderText="邮费" />
        <tc3:BoundFieldEx ColName="discount_fee" DataField="discount_fee" HeaderText="优惠" />
        <tc3:BoundFieldEx ColName="payment" DataField="payment" HeaderText="实付金额" />
        <tc3:BoundFieldEx ColName="pay_time" DataField="pay_time" HeaderText="付款时间" />
        <tc3:BoundFieldEx ColName="oper_date" DataField="oper_date" HeaderText="下单时间" />
    </Columns>
    </tc3:GridViewEx>
    </div>
    <asp:HiddenField ID="hidMenuId" runat="server" />
    订单状态：<asp:RadioButtonList ID="rdoStatus" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Value="" Selected="True">全部</asp:ListItem>
        <asp:ListItem Value="WAIT_BUYER_PAY">待付款</asp:ListItem>
        <asp:ListItem Value="WAIT_SELLER_SEND_GOODS">待发货</asp:ListItem>
        <asp:ListItem Value="WAIT_BUYER_CONFIRM_GOODS">已发货</asp:ListItem>
        <asp:ListItem Value="TRADE_BUYER_SIGNED">已签收</asp:ListItem>
        <asp:ListItem Value="TRADE_CLOSED">已关闭</asp:ListItem>
    </asp:RadioButtonList>
    买家昵称：<asp:TextBox ID="txtBuyerNick" runat="server" />
    日期：<uc:UCOperDate ID="txtOperDate" runat="server" />
    收货人手机：<asp:TextBox ID="txtReceiverMobilel" runat="server" />
    收货人：<asp:TextBox ID="txtReceiverName" runat="server" />
    单号：<asp:TextBox ID="txtSheetNo" runat="server" />
    <asp:Button ID="btnSet" runat="server" OnClick="btnSet_Click" Text="设置" />
    <asp:Button ID="btnGetOrder" runat="server" OnClick="btnGetOrder_Click" Text="下载订单" />
    <asp:Button ID="hidBtn" runat="server" OnClick="hidBtn_Click" Text="hidBtn" Style="display: none" />
    <asp:Button ID="btnPrint" runat="server" OnClick="btnPrint_Click" Text="打印" />
</asp:Content>
