<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RptDirectDeliveryQuery.aspx.cs" Inherits="JalviNo.CalteNo.Web.WebPages.DCM.RptDirectDeliveryQuery" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
</body>
</html>
