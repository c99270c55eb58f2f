<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Weixin_YZSheet" MasterPageFile="~/ProCode/RptPage.master" Title="有赞订单" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<asp:Content ContentPlaceHolderID="rptQuery" runat="server">
    <asp:CheckBox ID="chkis_no_express" runat="server" Text="无需物流" />
    物流公司：<asp:DropDownList ID="ddlout_stype" runat="server" />
    <div id="trout" runat="server"></div>
    门店：<asp:TextBox ID="txtBranch" runat="server" />
    日期：<asp:TextBox ID="txtDate" runat="server" />
    单号：<asp:TextBox ID="txtSheetNo" runat="server" />
    状态：<asp:TextBox ID="txtStatus" runat="server" />
    快递单号：<asp:TextBox ID="txtout_sid" runat="server" />
    支付方式：<asp:TextBox ID="txtpay_type" runat="server" />
    实付金额：<asp:TextBox ID="txtpayment" runat="server" />
    收货地址：<asp:TextBox ID="txtreceiver_address" runat="server" />
    收货人手机：<asp:TextBox ID="txtreceiver_mobile" runat="server" />
    收货人：<asp:TextBox ID="txtreceiver_name" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="rptDetail" runat="server">
    <tc3:GridViewEx ID="gvRpt" runat="server" OnBind="gvRpt_Bind" AutoGenerateColumns="False">
    <Columns>
        <tc3:BoundFieldEx ColName="item_no" DataField="item_no" HeaderText="商品编码" />
        <tc3:BoundFieldEx ColName="item_subno" DataField="item_subno" HeaderText="自编码" />
        <tc3:BoundFieldEx ColName="item_name" DataField="item_name" HeaderText="商品名称" />
        <tc3:BoundFieldEx ColName="unit_no" DataField="unit_no" HeaderText="单位" />
        <tc3:BoundFieldEx ColName="item_size" DataField="item_size" HeaderText="规格" />
        <tc3:BoundFieldEx ColName="orgi_price" DataField="orgi_price" HeaderText="原价" />
        <tc3:BoundFieldEx ColName="valid_price" DataField="valid_price" HeaderText="单价" />
        <tc3:BoundFieldEx ColName="real_qty" DataField="real_qty" HeaderText="数量" />
        <tc3:BoundFieldEx ColName="sub_amt" DataField="sub_amt" HeaderText="金额" />
        <tc3:BoundFieldEx ColName="discount_fee" DataField="discount_fee" HeaderText="优惠" />
        <tc3:BoundFieldEx ColName="payment" DataField="payment" HeaderText="实付" />
        <tc3:BoundFieldEx ColName="memo" DataField="memo" HeaderText="备注" />
    </Columns>
    </tc3:GridViewEx>
</asp:Content>
