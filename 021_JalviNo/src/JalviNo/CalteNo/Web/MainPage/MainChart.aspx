<%@ Page Language="C#" AutoEventWireup="true" Inherits="MainPage_MainChart" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>经营概况</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h3>经营概况</h3>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="hidflag" runat="server" />
    <asp:Chart ID="chart1" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:ImageButton ID="ImgButtonGetData" runat="server" OnClick="ImgButtonGetData_OnClick" AlternateText="刷新" />
    <table>
    <tr><td>应付款：</td><td><asp:Label ID="lbPurchaseMoney" runat="server"></asp:Label></td></tr>
    <tr><td>欠加盟商款：</td><td><asp:Label ID="lbPayOutMoney" runat="server"></asp:Label></td></tr>
    <tr><td>应收款：</td><td><asp:Label ID="lbSelfPayMoney" runat="server"></asp:Label></td></tr>
    <tr><td>加盟商欠款：</td><td><asp:Label ID="lbPayInMoney" runat="server"></asp:Label></td></tr>
    <tr><td>总库存：</td><td><asp:Label ID="lbstock" runat="server"></asp:Label></td></tr>
    <tr><td>总进货：</td><td><asp:Label ID="lbInStock" runat="server"></asp:Label></td></tr>
    <tr><td>总销售：</td><td><asp:Label ID="lbOutStock" runat="server"></asp:Label></td></tr>
    </table>
    <h3>门店销售</h3>
    <asp:ImageButton ID="ImgButtonSalesData" runat="server" OnClick="ImgButtonSalesData_OnClick" AlternateText="刷新" />
    <tc3:GridViewEx ID="gvSalesData" runat="server" OnBind="gvSalesData_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" Text="刷新" Style="display: none" />
    <script type="text/javascript">
        /* Draws the month's daily sales chart once a refresh has bound its figures: btnUpdate binds the chart
           (BindKlineByDay). */
        function GetMainChart() {
            var btn = document.getElementById('btnUpdate');
            if (btn) btn.click();
        }
    </script>
</form>
</body>
</html>
