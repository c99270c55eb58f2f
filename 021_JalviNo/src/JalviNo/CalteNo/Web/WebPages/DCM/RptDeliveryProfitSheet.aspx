<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptDeliveryProfitSheet.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptDeliveryProfitSheet" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
