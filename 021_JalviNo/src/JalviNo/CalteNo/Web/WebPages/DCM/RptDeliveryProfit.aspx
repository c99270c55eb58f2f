<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptDeliveryProfit.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptDeliveryProfit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
