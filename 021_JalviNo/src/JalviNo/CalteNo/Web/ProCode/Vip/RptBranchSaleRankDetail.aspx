<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_RptBranchSaleRankDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>门店销售排名明细</title></head>
<body>
<form id="form1" runat="server">
    <h3>门店销售排名明细</h3>
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <div>门店：<asp:Label ID="lblbranch_no" runat="server"></asp:Label></div>
    <div>月份：<asp:Label ID="lblquery_month" runat="server"></asp:Label></div>
    <div>销售数量：<asp:Label ID="lblsale_qty" runat="server"></asp:Label></div>
    <div>销售金额：<asp:Label ID="lblsale_amt" runat="server"></asp:Label></div>
    <div>同比：<asp:Label ID="lblsamemonth_rat" runat="server"></asp:Label></div>
    <div>环比：<asp:Label ID="lblthismonth_rat" runat="server"></asp:Label></div>
    <div>毛利额：<asp:Label ID="lblavg_profit_amt" runat="server"></asp:Label></div>
    <div>客单价：<asp:Label ID="lblao_amt" runat="server"></asp:Label></div>
    <div>毛利：<asp:Label ID="lblprofitamt" runat="server"></asp:Label></div>
    <div>毛利率：<asp:Label ID="lblavgrate" runat="server"></asp:Label></div>
    <div>坪效：<asp:Label ID="lblsale_area_amt" runat="server"></asp:Label></div>
    <div>日均销量：<asp:Label ID="lblday_qty" runat="server"></asp:Label></div>
    <div>平均售价：<asp:Label ID="lblavg_sale_price" runat="server"></asp:Label></div>
    <asp:RadioButtonList ID="rblGroupby" runat="server" RepeatDirection="Horizontal" AutoPostBack="True" OnSelectedIndexChanged="rblGroupby_Changed"><asp:ListItem Value="0" Text="图表" Selected="True" /><asp:ListItem Value="1" Text="销售额前十商品" /><asp:ListItem Value="2" Text="毛利额前十商品" /></asp:RadioButtonList>
    <asp:Chart ID="Chart1" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <tc3:GridViewEx ID="gvRpt2" runat="server" OnBind="gvRpt_Bind2"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt3" runat="server" OnBind="gvRpt_Bind3"></tc3:GridViewEx>
</form>
</body>
</html>
