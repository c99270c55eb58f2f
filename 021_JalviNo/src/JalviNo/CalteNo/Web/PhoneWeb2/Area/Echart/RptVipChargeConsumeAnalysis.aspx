<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptVipChargeConsumeAnalysis.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.RptVipChargeConsumeAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
