<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChartCashierBill.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.ChartCashierBill" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
