<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChartCashierBillPaysAnalysis.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.ChartCashierBillPaysAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
