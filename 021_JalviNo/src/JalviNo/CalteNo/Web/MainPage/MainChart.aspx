<%@ Page Language="C#" AutoEventWireup="true" Inherits="MainPage_MainChart" %>
<%@ Register Assembly="EVMETOR.WebControl" Namespace="EVMETOR.WebControl" TagPrefix="tc3" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <asp:HiddenField ID="hidflag" runat="server" />
    <asp:Chart ID="chart1" runat="server"><ChartAreas><asp:ChartArea Name="ChartArea1" /></ChartAreas></asp:Chart>
    <asp:ImageButton ID="ImgButtonGetData" runat="server" OnClick="ImgButtonGetData_OnClick" />
    <asp:Label ID="lbPurchaseMoney" runat="server"></asp:Label>
    <asp:Label ID="lbPayOutMoney" runat="server"></asp:Label>
    <asp:Label ID="lbSelfPayMoney" runat="server"></asp:Label>
    <asp:Label ID="lbPayInMoney" runat="server"></asp:Label>
    <asp:Label ID="lbstock" runat="server"></asp:Label>
    <asp:Label ID="lbInStock" runat="server"></asp:Label>
    <asp:Label ID="lbOutStock" runat="server"></asp:Label>
    <asp:ImageButton ID="ImgButtonSalesData" runat="server" OnClick="ImgButtonSalesData_OnClick" />
    <tc3:GridViewEx ID="gvSalesData" runat="server" OnBind="gvSalesData_Bind"></tc3:GridViewEx>
    <asp:Button ID="btnUpdate" runat="server" OnClick="btnUpdate_Click" Text="btnUpdate" />
</form>
</body>
</html>
