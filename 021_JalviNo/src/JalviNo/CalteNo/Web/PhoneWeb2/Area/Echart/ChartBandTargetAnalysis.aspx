<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ChartBandTargetAnalysis.aspx.cs" Inherits="JalviNo.CalteNo.Web.PhoneWeb2.Area.Echart.ChartBandTargetAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
