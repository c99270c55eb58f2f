<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProCode_Vip_RptBranchSaleRankDetail" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManagerMarkup" runat="server" />
    <asp:Label ID="lblbranch_no" runat="server"></asp:Label>
    <asp:Label ID="lblquery_month" runat="server"></asp:Label>
    <asp:Label ID="lblsale_qty" runat="server"></asp:Label>
    <asp:Label ID="lblsale_amt" runat="server"></asp:Label>
    <asp:Label ID="lblsamemonth_rat" runat="server"></asp:Label>
    <asp:Label ID="lblthismonth_rat" runat="server"></asp:Label>
    <asp:Label ID="lblavg_profit_amt" runat="server"></asp:Label>
    <asp:Label ID="lblao_amt" runat="server"></asp:Label>
    <asp:Label ID="lblprofitamt" runat="server"></asp:Label>
    <asp:Label ID="lblavgrate" runat="server"></asp:Label>
    <asp:Label ID="lblsale_area_amt" runat="server"></asp:Label>
    <asp:Label ID="lblday_qty" runat="server"></asp:Label>
    <asp:Label ID="lblavg_sale_price" runat="server"></asp:Label>
    <asp:RadioButtonList ID="rblGroupby" runat="server" />
    <asp:Chart ID="Chart1" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <tc3:GridViewEx ID="gvRpt2" runat="server"></tc3:GridViewEx>
    <tc3:GridViewEx ID="gvRpt3" runat="server"></tc3:GridViewEx>
</form>
</body>
</html>
